namespace GALVANIX.VirtualAssistant.Api
{
    using Microsoft.Rest;
    using Models;
    using Parameters;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Extension methods for Requests.
    /// </summary>
    public static class RequestsExtensions
    {
            /// <summary>
            /// Send message in a discussion
            /// </summary>
            /// <remarks>
            /// Send message in a discussion
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static MessageServiceResult AddMessage(this IRequests operations, AddMessageParameters parameters)
        {
            // The blocking wrappers all follow one pattern. The async call is started on the
            // thread pool through TaskScheduler.Default rather than on the caller's context.
            // Blocking on it from a UI thread therefore does not wait on a continuation that needs
            // that same thread. Together with ConfigureAwait(false) in the async method, this
            // keeps the wait from deadlocking. Keep both parts if this is changed.
            return Task.Factory.StartNew(s => ((IRequests)s).AddMessageAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Send message in a discussion
            /// </summary>
            /// <remarks>
            /// Send message in a discussion
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<MessageServiceResult> AddMessageAsync(this IRequests operations, AddMessageParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) lets the rest of this method resume on any thread. The
            // blocking wrapper relies on that, because its caller's thread may be waiting on this
            // very task.
            Microsoft.Rest.HttpOperationResponse<MessageServiceResult> _result = await operations.AddMessageWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            // Only the deserialized body is returned. Status code, headers and the raw response
            // are dropped here. Callers that need them must call the WithOperationResponse method
            // directly.
            return _result.Body;
        }

            /// <summary>
            /// Creates a new request from the current user.
            /// </summary>
            /// <remarks>
            /// Creates a new request from the current user.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static RequestServiceResult CreateRequest(this IRequests operations, CreateRequestParameters parameters)
        {
            // Unwrap turns the Task<Task<T>> from StartNew into a Task<T> that finishes with the
            // inner call, not just when the call starts. GetAwaiter().GetResult() then rethrows
            // the original exception rather than an AggregateException. Without Unwrap, the wait
            // would return a task instead of the result.
            return Task.Factory.StartNew(s => ((IRequests)s).CreateRequestAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Creates a new request from the current user.
            /// </summary>
            /// <remarks>
            /// Creates a new request from the current user.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<RequestServiceResult> CreateRequestAsync(this IRequests operations, CreateRequestParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A failed or cancelled call ends here as an exception from the operation method. No
            // result object is returned for it, so nothing below runs on failure.
            Microsoft.Rest.HttpOperationResponse<RequestServiceResult> _result = await operations.CreateRequestWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            // The body is returned exactly as the operation deserialized it. Any success flag
            // inside the result is left for the caller to check.
            return _result.Body;
        }

            /// <summary>
            /// Deletes a request identified by its id.
            /// </summary>
            /// <remarks>
            /// Deletes a request identified by its id.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static BooleanServiceResult DeleteRequest(this IRequests operations, DeleteRequestParameters parameters)
        {
            // The blocking form passes CancellationToken.None both to StartNew and, through the
            // default argument, to the async call. A blocking delete therefore cannot be
            // cancelled. Use the async form to cancel it.
            return Task.Factory.StartNew(s => ((IRequests)s).DeleteRequestAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Deletes a request identified by its id.
            /// </summary>
            /// <remarks>
            /// Deletes a request identified by its id.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<BooleanServiceResult> DeleteRequestAsync(this IRequests operations, DeleteRequestParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is handed straight to the operation. Cancelling it ends the HTTP call with
            // an exception rather than a result.
            Microsoft.Rest.HttpOperationResponse<BooleanServiceResult> _result = await operations.DeleteRequestWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            // The returned boolean result reports what the service answered. A transport failure
            // does not show up here as false; it surfaces as an exception from the awaited call.
            return _result.Body;
        }

            /// <summary>
            /// Gets an attachment of a request discussion.
            /// </summary>
            /// <remarks>
            /// Gets an attachment of a request discussion.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static AttachmentServiceResult GetAttachment(this IRequests operations, GetAttachmentParameters parameters)
        {
            // The operations instance is passed as StartNew's state and cast back inside the
            // lambda, so the lambda captures only parameters. The cast holds because the state is
            // always the IRequests this method was called on.
            return Task.Factory.StartNew(s => ((IRequests)s).GetAttachmentAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Gets an attachment of a request discussion.
            /// </summary>
            /// <remarks>
            /// Gets an attachment of a request discussion.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<AttachmentServiceResult> GetAttachmentAsync(this IRequests operations, GetAttachmentParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The attachment comes back inside the result body. Nothing here streams or buffers it
            // apart from what the operation itself does.
            Microsoft.Rest.HttpOperationResponse<AttachmentServiceResult> _result = await operations.GetAttachmentWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            return _result.Body;
        }

            /// <summary>
            /// Gets  messages for a request discussion.
            /// </summary>
            /// <remarks>
            /// Gets  messages for a request discussion.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static MessageSetServiceResult GetMessages(this IRequests operations, GetMessagesParameters parameters)
        {
            // This blocks the calling thread until the whole message set has arrived. On a UI
            // thread the interface stays frozen for the length of the request.
            return Task.Factory.StartNew(s => ((IRequests)s).GetMessagesAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Gets  messages for a request discussion.
            /// </summary>
            /// <remarks>
            /// Gets  messages for a request discussion.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<MessageSetServiceResult> GetMessagesAsync(this IRequests operations, GetMessagesParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The parameters object goes to the operation unchanged. Any checks on it are done
            // there, not in this wrapper.
            Microsoft.Rest.HttpOperationResponse<MessageSetServiceResult> _result = await operations.GetMessagesWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            return _result.Body;
        }

            /// <summary>
            /// Gets paginized and sortable list of requests by owner.
            /// </summary>
            /// <remarks>
            /// Gets paginized and sortable list of requests by owner.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static PagedRequestSetServiceResult GetPagedRequests(this IRequests operations, GetRequestsParameters parameters)
        {
            // Paged and unpaged listing take the same GetRequestsParameters type but call
            // different operations. Calling the wrong wrapper changes the result type and not just
            // the page size.
            return Task.Factory.StartNew(s => ((IRequests)s).GetPagedRequestsAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Gets paginized and sortable list of requests by owner.
            /// </summary>
            /// <remarks>
            /// Gets paginized and sortable list of requests by owner.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<PagedRequestSetServiceResult> GetPagedRequestsAsync(this IRequests operations, GetRequestsParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the body is passed on. Paging details are available only to the extent the
            // PagedRequestSetServiceResult carries them.
            Microsoft.Rest.HttpOperationResponse<PagedRequestSetServiceResult> _result = await operations.GetPagedRequestsWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            return _result.Body;
        }

            /// <summary>
            /// Gets a request.
            /// </summary>
            /// <remarks>
            /// Gets a request.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static RequestServiceResult GetRequest(this IRequests operations, GetRequestParameters parameters)
        {
            // This follows the same blocking pattern as the other wrappers. An exception from the
            // service is thrown directly to the caller of GetRequest.
            return Task.Factory.StartNew(s => ((IRequests)s).GetRequestAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Gets a request.
            /// </summary>
            /// <remarks>
            /// Gets a request.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<RequestServiceResult> GetRequestAsync(this IRequests operations, GetRequestParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The result body may be whatever the operation deserialized for this response. It is
            // returned without further checks.
            Microsoft.Rest.HttpOperationResponse<RequestServiceResult> _result = await operations.GetRequestWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            return _result.Body;
        }

            /// <summary>
            /// List Requests
            /// </summary>
            /// <remarks>
            /// List requests for owner
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static RequestSetServiceResult GetRequests(this IRequests operations, GetRequestsParameters parameters)
        {
            // This is the unpaged counterpart of GetPagedRequests. It calls GetRequestsAsync, not
            // the paged method, even though both take the same parameters type.
            return Task.Factory.StartNew(s => ((IRequests)s).GetRequestsAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// List Requests
            /// </summary>
            /// <remarks>
            /// List requests for owner
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<RequestSetServiceResult> GetRequestsAsync(this IRequests operations, GetRequestsParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The list comes back as a RequestSetServiceResult body. It has no paging wrapper,
            // unlike the paged variant.
            Microsoft.Rest.HttpOperationResponse<RequestSetServiceResult> _result = await operations.GetRequestsWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            return _result.Body;
        }

            /// <summary>
            /// Gets a request notifications.
            /// </summary>
            /// <remarks>
            /// Gets a request notifications in sorted order.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static NotificationSetServiceResult GetRequestsNotifications(this IRequests operations, GetNotificationsParameters parameters)
        {
            // The blocking notification read uses the same thread-pool hop. This keeps callers on
            // a UI context from deadlocking while they wait.
            return Task.Factory.StartNew(s => ((IRequests)s).GetRequestsNotificationsAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Gets a request notifications.
            /// </summary>
            /// <remarks>
            /// Gets a request notifications in sorted order.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<NotificationSetServiceResult> GetRequestsNotificationsAsync(this IRequests operations, GetNotificationsParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Any ordering of the notifications comes from the operation's response. This method
            // neither sorts nor filters the result.
            Microsoft.Rest.HttpOperationResponse<NotificationSetServiceResult> _result = await operations.GetRequestsNotificationsWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            return _result.Body;
        }

            /// <summary>
            /// Feedback for a request.
            /// </summary>
            /// <remarks>
            /// Add/change feedback for a request.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static BooleanServiceResult RequestFeedback(this IRequests operations, RequestFeedbackParameters parameters)
        {
            // Feedback uses the same wrapper shape. Only the boolean result body comes back, and
            // errors arrive as exceptions.
            return Task.Factory.StartNew(s => ((IRequests)s).RequestFeedbackAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Feedback for a request.
            /// </summary>
            /// <remarks>
            /// Add/change feedback for a request.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<BooleanServiceResult> RequestFeedbackAsync(this IRequests operations, RequestFeedbackParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Cancellation through this token applies to the HTTP call. It is not a promise that
            // the service has not already stored the feedback.
            Microsoft.Rest.HttpOperationResponse<BooleanServiceResult> _result = await operations.RequestFeedbackWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);

            return _result.Body;
        }

            /// <summary>
            /// Updates request notifications.
            /// </summary>
            /// <remarks>
            /// Updates request notifications.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
        public static BooleanServiceResult UpdateRequestsNotifications(this IRequests operations, UpdateNotificationsParameters parameters)
        {
            // The update runs on the thread pool and blocks until the service responds. No
            // cancellation is possible through this overload.
            return Task.Factory.StartNew(s => ((IRequests)s).UpdateRequestsNotificationsAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// Updates request notifications.
            /// </summary>
            /// <remarks>
            /// Updates request notifications.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='parameters'>
            /// Request parameters
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<BooleanServiceResult> UpdateRequestsNotificationsAsync(this IRequests operations, UpdateNotificationsParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            #pragma warning disable 219, 429
            Microsoft.Rest.HttpOperationResponse<BooleanServiceResult> _result = await operations.UpdateRequestsNotificationsWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
            #pragma warning restore 219, 429

            // As in the other async wrappers, only the body is returned to the caller.
            return _result.Body;
        }
    }
}
