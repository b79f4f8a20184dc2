/*
 * Client for the Requests operations of the API. Every public method only names its server
 * operation and result type and hands off to SendAsync, which traces, builds the URL from the
 * client's BaseUri, applies credentials, posts and deserializes. A failure reaches the caller as
 * an exception, never as a null Body.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Microsoft.Rest;
using Newtonsoft.Json.Linq;

namespace GALVANIX.VirtualAssistant.Api
{
    /// <summary>
    /// Requests operations.
    /// </summary>
    internal class Requests : IServiceOperations<ApiClient>, IRequests
    {
        /// <summary>
        /// Initializes a new instance of the Requests class.
        /// </summary>
        /// <param name='client'>
        /// Reference to the service client.
        /// </param>
        internal Requests(ApiClient client)
        {
            // SendAsync reads BaseUri, Credentials and HttpClient from this client on every call.
            this._client = client;
        }

        private ApiClient _client;

        /// <summary>
        /// Gets a reference to the ApiClient
        /// </summary>
        public ApiClient Client
        {
            get { return this._client; }
        }

        /// <summary>
        /// The operation string serves both as the last URL segment and as the trace name, here
        /// AddMessageAsync, so it must match the server's name.
        /// </summary>
        public Task<HttpOperationResponse<MessageServiceResult>> AddMessageWithOperationResponseAsync(AddMessageParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<MessageServiceResult>("AddMessage", parameters, cancellationToken);
        }

        public Task<HttpOperationResponse<RequestServiceResult>> CreateRequestWithOperationResponseAsync(CreateRequestParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<RequestServiceResult>("CreateRequest", parameters, cancellationToken);
        }

        public Task<HttpOperationResponse<BooleanServiceResult>> DeleteRequestWithOperationResponseAsync(DeleteRequestParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<BooleanServiceResult>("DeleteRequest", parameters, cancellationToken);
        }

        public Task<HttpOperationResponse<AttachmentServiceResult>> GetAttachmentWithOperationResponseAsync(GetAttachmentParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<AttachmentServiceResult>("GetAttachment", parameters, cancellationToken);
        }

        public Task<HttpOperationResponse<MessageSetServiceResult>> GetMessagesWithOperationResponseAsync(GetMessagesParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<MessageSetServiceResult>("GetMessages", parameters, cancellationToken);
        }

        public Task<HttpOperationResponse<PagedRequestSetServiceResult>> GetPagedRequestsWithOperationResponseAsync(GetRequestsParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<PagedRequestSetServiceResult>("GetPagedRequests", parameters, cancellationToken);
        }

        public Task<HttpOperationResponse<RequestServiceResult>> GetRequestWithOperationResponseAsync(GetRequestParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<RequestServiceResult>("GetRequest", parameters, cancellationToken);
        }

        public Task<HttpOperationResponse<RequestSetServiceResult>> GetRequestsWithOperationResponseAsync(GetRequestsParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<RequestSetServiceResult>("GetRequests", parameters, cancellationToken);
        }

        public Task<HttpOperationResponse<NotificationSetServiceResult>> GetRequestsNotificationsWithOperationResponseAsync(GetNotificationsParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<NotificationSetServiceResult>("GetRequestsNotifications", parameters, cancellationToken);
        }

        /// <summary>
        /// Server name RequestFeedback, not SetRequestFeedback as on RealDataServiceRequest.
        /// </summary>
        public Task<HttpOperationResponse<BooleanServiceResult>> RequestFeedbackWithOperationResponseAsync(RequestFeedbackParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<BooleanServiceResult>("RequestFeedback", parameters, cancellationToken);
        }

        public Task<HttpOperationResponse<BooleanServiceResult>> UpdateRequestsNotificationsWithOperationResponseAsync(UpdateNotificationsParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync<BooleanServiceResult>("UpdateRequestsNotifications", parameters, cancellationToken);
        }

        /// <summary>
        /// The pipeline of every operation, as in Users: POST of the JSON parameters to
        /// /api/Requests/&lt;operation&gt;, any status other than 200 thrown as
        /// HttpOperationException, the body parsed by the result's own DeserializeJson.
        /// </summary>
        private async Task<HttpOperationResponse<TResult>> SendAsync<TResult>(string operation, BaseParameters parameters, CancellationToken cancellationToken)
            where TResult : BaseServiceResult, new()
        {
            // Checked before tracing starts, so a null argument leaves no Enter entry.
            if (parameters == null)
            {
                throw new System.ArgumentNullException("parameters");
            }
            // Tracing
            bool shouldTrace = ServiceClientTracing.IsEnabled;
            string invocationId = null;
            if (shouldTrace)
            {
                // One id ties this call's Enter, SendRequest, ReceiveResponse and Exit or Error
                // entries together.
                invocationId = ServiceClientTracing.NextInvocationId.ToString();
                System.Collections.Generic.Dictionary<string, object> tracingParameters = new System.Collections.Generic.Dictionary<string, object>();
                tracingParameters.Add("parameters", parameters);
                ServiceClientTracing.Enter(invocationId, this, operation + "Async", tracingParameters);
            }
            // Construct URL
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            // A base ending in "/" loses it, so appending "/api/Requests/GetMessages" yields a
            // single slash at the join instead of "//".
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            // Only spaces are escaped; the operation names contain none, so this only affects the
            // base URI.
            var _url = (_baseUrl + "/api/Requests/" + operation).Replace(" ", "%20");
            // Create HTTP transport objects
            HttpRequestMessage _httpRequest = new HttpRequestMessage(new HttpMethod("POST"), new System.Uri(_url));
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                // Credentials run before the body is attached, so a credential handler sees the
                // request without content.
                cancellationToken.ThrowIfCancellationRequested();
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            // StringContent with an encoding sets text/plain with a charset; this replaces it with
            // a bare application/json.
            _httpRequest.Content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            // Cancellation is checked right before sending and again after the response arrives.
            cancellationToken.ThrowIfCancellationRequested();
            HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            // A cancel arriving after the response still throws OperationCanceledException, and
            // the response is not returned.
            cancellationToken.ThrowIfCancellationRequested();
            // Only exactly 200 succeeds; 201 or 204 also throw.
            if ((int)_statusCode != 200)
            {
                var ex = new HttpOperationException<object>();
                ex.Request = _httpRequest;
                ex.Response = _httpResponse;
                // The body is not read, so callers get the status and content only through
                // ex.Response.
                ex.Body = null;
                if (shouldTrace)
                {
                    ServiceClientTracing.Error(invocationId, ex);
                }
                throw ex;
            }
            // Create Result
            var _result = new HttpOperationResponse<TResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            string _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            // An empty body yields a default-constructed TResult, so Body is never null on
            // success.
            TResult _responseObject = new TResult();
            if (string.IsNullOrEmpty(_responseContent) == false)
            {
                // A body that is not valid JSON throws from JToken.Parse, with no Exit or Error
                // traced.
                _responseObject.DeserializeJson(JToken.Parse(_responseContent));
            }
            _result.Body = _responseObject;
            if (shouldTrace)
            {
                ServiceClientTracing.Exit(invocationId, _result);
            }
            return _result;
        }
    }
}
