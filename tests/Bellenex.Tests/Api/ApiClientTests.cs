/*
 * Calls ApiClient's Users, RemoteConfigs and Requests operation groups over HTTP against an
 * ApiServer started for each test instance. xUnit creates a new instance for every test, so each
 * test gets its own server and client, and Dispose closes the client before the server. Some tests
 * read seeded data, such as the user and the feedback config. Others chain calls that change
 * server state and then read it back. The last two tests show how HTTP errors and null parameter
 * objects surface to the caller.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using GALVANIX.VirtualAssistant.Api;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Microsoft.Rest;
using VirtualAssistantApi;
using Xunit;

namespace Bellenex.Tests.Api
{
    /// <summary>
    /// The client's operation groups against the web API stand-in.
    /// </summary>
    public class ApiClientTests : IDisposable
    {
        /// <summary>
        /// This fixed assistant id goes into every parameter object. The seeded user signs in under
        /// it.
        /// </summary>
        private static readonly Guid AssistantId = new Guid("3f2a9c84-5d1e-4b7a-9e26-0c8d1f4b6a53");
        private readonly ApiServer _server = ApiServer.Start();
        private readonly ApiClient _client;

        public ApiClientTests()
        {
            // The client points at the server's base URL. One test later swaps BaseUri to reach a
            // path that does not exist.
            _client = new ApiClient(new Uri(_server.BaseUrl));
        }

        public void Dispose()
        {
            _client.Dispose();
            _server.Dispose();
        }

        /// <summary>
        /// Always uses the same email, so only the password varies between calls. It returns the
        /// whole result, so callers can check IsSuccess or read Value.
        /// </summary>
        private Task<UserServiceResult> SignIn(string password)
        {
            return _client.Users.AuthenticateAsync(new AuthenticateParameters { AssistantId = AssistantId, Email = "jane.doe@example.com", Passkey = password });
        }

        [Fact]
        public async Task Users_AuthenticateChecksThePasswordThatChangePasswordReplaces()
        {
            var user = (await SignIn("Secret123!")).Value;
            Assert.True(user.IsAuthorized);
            Assert.Equal("Jane", user.FirstName);

            // Changes the password with the old one as proof. The two sign-ins that follow show
            // that the server now rejects the old password and accepts the new one.
            var changed = await _client.Users.ChangePasswordAsync(new ChangePasswordParameters { AssistantId = AssistantId, UserId = user.UserId, OldPassword = "Secret123!", NewPassword = "Changed456?" });

            Assert.True(changed.Value);
            Assert.False((await SignIn("Secret123!")).IsSuccess);
            Assert.True((await SignIn("Changed456?")).IsSuccess);
        }

        [Fact]
        public async Task RemoteConfigs_GetConfigGivesTheFeedbackSwitch()
        {
            var configs = await _client.RemoteConfigs.GetConfigAsync(new GetConfigParameters { AssistantId = AssistantId });

            // Single throws unless there is exactly one AppFeedbackEnabled entry and it holds
            // exactly one value. The value is Boolean-typed, yet it is carried as the text "true".
            var feedback = configs.Values.Single(config => config.Key == "AppFeedbackEnabled").Values.Single();
            Assert.Equal(RemoteConfigType.Boolean, feedback.Type);
            Assert.Equal("true", feedback.Value);
        }

        [Fact]
        public async Task Requests_CreatedRequestIsCountedAndKeepsItsMessages()
        {
            var userId = (await SignIn("Secret123!")).Value.UserId;
            // Creates a request for the seeded user and adds one message to it. Both calls go
            // through the same RequestId.
            var created = await _client.Requests.CreateRequestAsync(new CreateRequestParameters { AssistantId = AssistantId, UserId = userId, Subject = "Taxi", Description = "To the airport" });
            await _client.Requests.AddMessageAsync(new AddMessageParameters { AssistantId = AssistantId, RequestId = created.Value.RequestId, Message = "At 6 am" });

            var page = await _client.Requests.GetPagedRequestsAsync(new GetRequestsParameters { AssistantId = AssistantId, UserId = userId, PageIndex = 0, PageSize = 1 });
            var messages = await _client.Requests.GetMessagesAsync(new GetMessagesParameters { AssistantId = AssistantId, RequestId = created.Value.RequestId });

            // MaxCount counts all of the user's requests, not just the page. Here that is the new
            // request plus one already present, so 2, while PageSize 1 leaves one value in the
            // page.
            Assert.Equal(2, page.MaxCount);
            Assert.Single(page.Values);
            Assert.Equal("At 6 am", messages.Values.Single().Text);
            // A message added through AddMessage comes back flagged as going from the user to the
            // agent.
            Assert.True(messages.Values.Single().FromUserToAgent);
        }

        [Fact]
        public async Task AStatusOtherThan200IsThrownWithTheResponse()
        {
            // Appending a path that the server does not serve turns the next call into a 404. The
            // client throws it as HttpOperationException<object>, with the response attached and a
            // null Body.
            _client.BaseUri = new Uri(_server.BaseUrl + "/missing");

            var error = await Assert.ThrowsAsync<HttpOperationException<object>>(() => _client.Requests.GetRequestAsync(new GetRequestParameters { AssistantId = AssistantId }));

            Assert.Equal(HttpStatusCode.NotFound, error.Response.StatusCode);
            Assert.Null(error.Body);
        }

        [Fact]
        public async Task NullParametersAreRefusedBeforeAnyCall()
        {
            // Passing null instead of a parameter object throws ArgumentNullException. This holds
            // for both a Requests call and a Users call.
            await Assert.ThrowsAsync<ArgumentNullException>(() => _client.Requests.GetRequestsAsync(null));
            await Assert.ThrowsAsync<ArgumentNullException>(() => _client.Users.AuthenticateAsync(null));
        }
    }
}
