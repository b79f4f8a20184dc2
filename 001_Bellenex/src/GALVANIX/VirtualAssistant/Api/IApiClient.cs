/*
 * Describes a REST client split into three operation groups, RemoteConfigs, Requests and Users,
 * reached through read-only properties of one disposable client that also holds the base URI and
 * credentials. Every operation takes one parameters object plus an optional cancellation token and
 * returns an HttpOperationResponse from Microsoft.Rest, which pairs the HTTP exchange with a typed
 * body. Each body type in the document fills itself from JSON through its DeserializeJson method.
 */
using Bellenex.Contracts.Models;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Microsoft.Rest;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GALVANIX.VirtualAssistant.Api
{
	public interface IApiClient : IDisposable
	{
		/// <summary>
		/// Base address for the client's calls, settable after construction.
		/// </summary>
		Uri BaseUri { get; set; }
		/// <summary>
		/// Microsoft.Rest credentials for the client; settable, unlike the three group properties,
		/// which are read-only.
		/// </summary>
		ServiceClientCredentials Credentials { get; set; }
		IRemoteConfigs RemoteConfigs { get; }
		IRequests Requests { get; }
		IUsers Users { get; }
	}

	/// <summary>
	/// Remote configuration lookups; both take GetConfigParameters but differ in what the body
	/// holds.
	/// </summary>
	public interface IRemoteConfigs
	{
		/// <summary>
		/// Body is a RemoteConfigSetServiceResult: the shared outcome fields plus a list of
		/// RemoteConfig entries.
		/// </summary>
		Task<HttpOperationResponse<RemoteConfigSetServiceResult>> GetConfigWithOperationResponseAsync(GetConfigParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		/// <summary>
		/// Body is a RemoteConfigServiceResult, holding one RemoteConfig in Value; it does not
		/// derive from BaseServiceResult, so it cannot be handled as one.
		/// </summary>
		Task<HttpOperationResponse<RemoteConfigServiceResult>> GetConfigDateWithOperationResponseAsync(GetConfigParameters parameters, CancellationToken cancellationToken = default(CancellationToken));
	}

	/// <summary>
	/// Operations on requests and their messages, attachments, feedback and notifications; the body
	/// types match the results IDataServiceRequest returns for the same operations.
	/// </summary>
	public interface IRequests
	{
		Task<HttpOperationResponse<MessageServiceResult>> AddMessageWithOperationResponseAsync(AddMessageParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<RequestServiceResult>> CreateRequestWithOperationResponseAsync(CreateRequestParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<BooleanServiceResult>> DeleteRequestWithOperationResponseAsync(DeleteRequestParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		/// <summary>
		/// The one attachment call; its body carries an ExtendedObjectAttachment in Value.
		/// </summary>
		Task<HttpOperationResponse<AttachmentServiceResult>> GetAttachmentWithOperationResponseAsync(GetAttachmentParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<MessageSetServiceResult>> GetMessagesWithOperationResponseAsync(GetMessagesParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		/// <summary>
		/// Paged form of GetRequests with the same parameters type; its body adds the nullable
		/// MaxCount beside Values.
		/// </summary>
		Task<HttpOperationResponse<PagedRequestSetServiceResult>> GetPagedRequestsWithOperationResponseAsync(GetRequestsParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<RequestServiceResult>> GetRequestWithOperationResponseAsync(GetRequestParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<RequestSetServiceResult>> GetRequestsWithOperationResponseAsync(GetRequestsParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		/// <summary>
		/// Reads notifications as a list; the update call below takes its own parameters and
		/// answers with a BooleanServiceResult.
		/// </summary>
		Task<HttpOperationResponse<NotificationSetServiceResult>> GetRequestsNotificationsWithOperationResponseAsync(GetNotificationsParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<BooleanServiceResult>> RequestFeedbackWithOperationResponseAsync(RequestFeedbackParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<BooleanServiceResult>> UpdateRequestsNotificationsWithOperationResponseAsync(UpdateNotificationsParameters parameters, CancellationToken cancellationToken = default(CancellationToken));
	}

	/// <summary>
	/// Account operations. Authenticate, RegisterUser and UpdateUser return a User inside
	/// UserServiceResult, SendResetLink returns only outcome fields, and the other six return a
	/// BooleanServiceResult.
	/// </summary>
	public interface IUsers
	{
		Task<HttpOperationResponse<BooleanServiceResult>> AddAuthenticationWithOperationResponseAsync(AddAuthenticationParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<UserServiceResult>> AuthenticateWithOperationResponseAsync(AuthenticateParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<BooleanServiceResult>> ChangePasswordWithOperationResponseAsync(ChangePasswordParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<BooleanServiceResult>> CheckContactWithOperationResponseAsync(CheckContactParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<BooleanServiceResult>> CheckContactCodeWithOperationResponseAsync(CheckContactCodeParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<BooleanServiceResult>> CheckEmailAvailabilityWithOperationResponseAsync(CheckEmailAvailabilityParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<UserServiceResult>> RegisterUserWithOperationResponseAsync(RegisterUserParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		/// <summary>
		/// BaseServiceResult body: IsSuccess and the error fields, with no Value.
		/// </summary>
		Task<HttpOperationResponse<BaseServiceResult>> SendResetLinkWithOperationResponseAsync(SendResetLinkParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<BooleanServiceResult>> SetDeviceWithOperationResponseAsync(SetDeviceParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<UserServiceResult>> UpdateUserWithOperationResponseAsync(UpdateUserParameters parameters, CancellationToken cancellationToken = default(CancellationToken));
	}
}
