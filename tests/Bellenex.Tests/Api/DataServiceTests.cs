/*
 * Resolves IDataServiceRequest from the service locator inside a launched session, so the test
 * uses the implementation that the app itself registered. Each call goes through AppSession.Run,
 * which hands back the call's result. The online test chains create, message, paging, feedback and
 * a lookup of an unknown id, and expects no alert. The offline test removes the network and
 * expects a null result together with a connection alert.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidStandIn;
using Bellenex.Contracts.DataServices;
using CommonServiceLocator;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Xunit;

namespace Bellenex.Tests.Api
{
    /// <summary>
    /// The app's data services, as the program registers them, against the web API stand-in.
    /// </summary>
    public class DataServiceTests
    {
        /// <summary>
        /// Taken from the app's own settings, so the calls match what the running app sends.
        /// </summary>
        private static readonly Guid AssistantId = Bellenex.XForm.App.Settings.AssistantId;
        /// <summary>
        /// This is the id of the account that SignInTests signs in with.
        /// </summary>
        private static readonly Guid UserId = new Guid("6b1e2f47-3c8a-4d95-a0e7-52f9c4d81b36");

        [Fact]
        public void Online_RequestsAreCreatedPagedAndAnswered()
        {
            using (new AppSession().Launch())
            {
                // Resolved only after Launch, from the registrations made by the launched app.
                var service = ServiceLocator.Current.GetInstance<IDataServiceRequest>();

                var created = AppSession.Run(() => service.CreateRequest(new CreateRequestParameters { AssistantId = AssistantId, UserId = UserId, Subject = "Taxi" }));
                var message = AppSession.Run(() => service.AddMessage(new AddMessageParameters { AssistantId = AssistantId, RequestId = created.Value.RequestId, Message = "At 6 am" }));
                // With two requests and PageSize 1, PageIndex 1 is the second page. It holds one
                // value, while MaxCount stays 2.
                var paged = AppSession.Run(() => service.GetPagedRequests(new GetRequestsParameters { AssistantId = AssistantId, UserId = UserId, PageIndex = 1, PageSize = 1 }));
                var feedback = AppSession.Run(() => service.SetRequestFeedback(new RequestFeedbackParameters { AssistantId = AssistantId, UserId = UserId, RequestId = created.Value.RequestId, FeedbackNote = 4 }));
                // A random id matches no request, so the call yields a result with IsSuccess false
                // rather than an exception. The final assertion also shows that no alert is raised
                // for it.
                var unknown = AppSession.Run(() => service.GetRequest(new GetRequestParameters { AssistantId = AssistantId, RequestId = Guid.NewGuid() }));

                Assert.Equal("Taxi", created.Value.Object);
                Assert.True(message.IsSuccess);
                Assert.Equal(2, paged.MaxCount);
                Assert.Single(paged.Values);
                Assert.True(feedback.Value);
                Assert.False(unknown.IsSuccess);
                Assert.Empty(Phone.Alerts);
            }
        }

        [Fact]
        public void Offline_TheUserIsToldAndTheResultIsNull()
        {
            using (new AppSession().Launch())
            {
                // Setting the network to null makes the service skip the call. It returns null and
                // shows the connection alert that is checked below.
                Phone.NetworkConnected = null;
                var service = ServiceLocator.Current.GetInstance<IDataServiceRequest>();

                var result = AppSession.Run(() => service.GetRequests(new GetRequestsParameters { AssistantId = AssistantId, UserId = UserId }));

                Assert.Null(result);
                Assert.Equal("Problème de connexion", Phone.Alerts.Single().Title);
            }
        }
    }
}
