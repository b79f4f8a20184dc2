/*
 * Maps each request operation to a POST on ApiUrl plus /api/Requests/ plus the server's operation
 * name, through BaseRealDataService.GetWebServiceResult. Several server names differ from the
 * method names: SetRequestFeedback posts to RequestFeedback, and GetNotifications and
 * UpdateNotifications post to GetRequestsNotifications and UpdateRequestsNotifications.
 * GetRequests and GetPagedRequests take the same GetRequestsParameters and differ only in
 * operation and result type.
 */
using System.Threading.Tasks;
using Bellenex.Contracts.DataServices;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;

namespace Bellenex.XForm.DataServices
{
    /// <summary>
    /// Request operations of the web API; each result is null offline or on an error status.
    /// </summary>
    public class RealDataServiceRequest : BaseRealDataService, IDataServiceRequest
    {
        /// <summary>
        /// ApiUrl is concatenated as given, with none of the trailing-slash trimming that
        /// Requests.SendAsync applies to its base URI.
        /// </summary>
        private static string Url(string operation) => App.Settings.ApiUrl + "/api/Requests/" + operation;

        public Task<MessageServiceResult> AddMessage(AddMessageParameters parameter)
        {
            return GetWebServiceResult<MessageServiceResult>(Url("AddMessage"), parameter);
        }

        public Task<RequestServiceResult> CreateRequest(CreateRequestParameters parameter)
        {
            return GetWebServiceResult<RequestServiceResult>(Url("CreateRequest"), parameter);
        }

        public Task<BooleanServiceResult> DeleteRequest(DeleteRequestParameters parameter)
        {
            return GetWebServiceResult<BooleanServiceResult>(Url("DeleteRequest"), parameter);
        }

        public Task<MessageSetServiceResult> GetMessages(GetMessagesParameters parameter)
        {
            return GetWebServiceResult<MessageSetServiceResult>(Url("GetMessages"), parameter);
        }

        public Task<RequestServiceResult> GetRequest(GetRequestParameters parameter)
        {
            return GetWebServiceResult<RequestServiceResult>(Url("GetRequest"), parameter);
        }

        public Task<RequestSetServiceResult> GetRequests(GetRequestsParameters parameter)
        {
            return GetWebServiceResult<RequestSetServiceResult>(Url("GetRequests"), parameter);
        }

        public Task<PagedRequestSetServiceResult> GetPagedRequests(GetRequestsParameters parameter)
        {
            return GetWebServiceResult<PagedRequestSetServiceResult>(Url("GetPagedRequests"), parameter);
        }

        public Task<BooleanServiceResult> SetRequestFeedback(RequestFeedbackParameters parameter)
        {
            // The server operation is RequestFeedback; renaming this method must not change the
            // string.
            return GetWebServiceResult<BooleanServiceResult>(Url("RequestFeedback"), parameter);
        }

        public Task<NotificationSetServiceResult> GetNotifications(GetNotificationsParameters parameters)
        {
            // Notifications live under the Requests path with Requests in their operation name.
            return GetWebServiceResult<NotificationSetServiceResult>(Url("GetRequestsNotifications"), parameters);
        }

        public Task<BooleanServiceResult> UpdateNotifications(UpdateNotificationsParameters parameters)
        {
            return GetWebServiceResult<BooleanServiceResult>(Url("UpdateRequestsNotifications"), parameters);
        }
    }
}
