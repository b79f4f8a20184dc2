/*
 * Declares the app-level calls on requests, their messages, feedback and notifications. Each takes
 * one parameters object and returns a task of a result that inherits IsSuccess and the error
 * fields from BaseServiceResult. The parameter and result types match those of the IRequests
 * operations in IApiClient.
 */
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;
using System.Threading.Tasks;

namespace Bellenex.Contracts.DataServices
{
	public interface IDataServiceRequest
	{
		Task<MessageServiceResult> AddMessage(AddMessageParameters parameter);
		Task<RequestServiceResult> CreateRequest(CreateRequestParameters parameter);
		Task<BooleanServiceResult> DeleteRequest(DeleteRequestParameters parameter);
		Task<MessageSetServiceResult> GetMessages(GetMessagesParameters parameter);
		Task<RequestServiceResult> GetRequest(GetRequestParameters parameter);
		Task<RequestSetServiceResult> GetRequests(GetRequestsParameters parameter);
		Task<PagedRequestSetServiceResult> GetPagedRequests(GetRequestsParameters parameter);
		Task<BooleanServiceResult> SetRequestFeedback(RequestFeedbackParameters parameter);
		Task<NotificationSetServiceResult> GetNotifications(GetNotificationsParameters parameters);
		Task<BooleanServiceResult> UpdateNotifications(UpdateNotificationsParameters parameters);
	}
}
