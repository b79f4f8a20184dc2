/*
 * Sends two POST requests to the remote configuration service over the shared ApiClient and turns
 * the JSON replies into result models. Both methods run the same steps: check parameters, start
 * optional tracing, build the URL from the client's base address, let the client's credentials
 * alter the request, serialize the parameters as the JSON body, send, then either throw on a
 * non-200 status or deserialize into a new result object. They differ only in endpoint path, trace
 * name and result type. The credentials hook runs before the body is attached, so it sees the
 * method, URI and headers but no content.
 */
namespace GALVANIX.VirtualAssistant.Api
{
    using Models;
    using Parameters;
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// RemoteConfigs operations.
    /// </summary>
    internal class RemoteConfigs : Microsoft.Rest.IServiceOperations<ApiClient>, IRemoteConfigs
    {
        /// <summary>
        /// Initializes a new instance of the RemoteConfigs class.
        /// </summary>
        /// <param name='client'>
        /// Reference to the service client.
        /// </param>
        internal RemoteConfigs(ApiClient client)
        {
            // Only the reference is kept, with no null check. BaseUri, Credentials and HttpClient
            // are read from it on every call, so changing them on the client affects later
            // requests.
            Client = client;
        }

        /// <summary>
        /// Gets a reference to the ApiClient
        /// </summary>
        public ApiClient Client { get; private set; }

        /// <summary>
        /// Gets an instance of Configuration Set Service contents using
        /// configuration id. Returns a Configuration Set Service Result.
        /// </summary>
        /// <param name='parameters'>
        /// Mandatory - Request parameters
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token for the operation
        /// </param>
        /// <return>
        /// A response object containing the response body and response headers.
        /// </return>
        public async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RemoteConfigSetServiceResult>> GetConfigWithOperationResponseAsync(GetConfigParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Validate
            if (parameters == null)
            {
                // A null argument fails here, before any tracing entry is written or any request
                // is built.
                throw new System.ArgumentNullException("parameters");
            }
            // Tracing
            bool shouldTrace = Microsoft.Rest.ServiceClientTracing.IsEnabled;
            // IsEnabled is read once into a local, so a tracing toggle during the call cannot
            // leave an Enter without a matching Exit or Error.
            string invocationId = null;
            if (shouldTrace)
            {
                // invocationId stays null when tracing is off; every later use of it is guarded by
                // shouldTrace.
                invocationId = Microsoft.Rest.ServiceClientTracing.NextInvocationId.ToString();
                System.Collections.Generic.Dictionary<string, object> tracingParameters = new System.Collections.Generic.Dictionary<string, object>();
                tracingParameters.Add("parameters", parameters);
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "GetConfigAsync", tracingParameters);
            }
            // Construct URL
            var _baseUrl = Client.BaseUri.AbsoluteUri;
            var _url = new System.Text.StringBuilder();
            // Dropping one trailing slash avoids a double slash. A base ending in "/v1/" becomes
            // ".../v1" and then ".../v1/api/RemoteConfigs/GetConfig".
            if (_baseUrl.EndsWith("/"))
            {
                _url.Append(_baseUrl.Substring(0, _baseUrl.Length - 1));
            }
            else
            {
                _url.Append(_baseUrl);
            }
            _url.Append("/api/RemoteConfigs/GetConfig");
            // Any literal space is turned into %20 before the string is parsed into a Uri.
            string _requestUrl = _url.ToString().Replace(" ", "%20");
            // Create HTTP transport objects
            HttpRequestMessage _httpRequest = new HttpRequestMessage();
            _httpRequest.Method = HttpMethod.Post;
            _httpRequest.RequestUri = new System.Uri(_requestUrl);
            // Set Credentials
            if (Client.Credentials != null)
            {
                // Cancellation is checked before the credentials step, which also receives the
                // token.
                cancellationToken.ThrowIfCancellationRequested();
                await Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // SerializeJson(null) builds a JToken from the parameters, and the request body is its
            // indented text.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            // This replaces the text/plain type that StringContent sets, so the header carries no
            // charset parameter even though the bytes are UTF-8.
            _httpRequest.Content.Headers.ContentType =System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Only this send and the credentials step receive the token. The body read below does
            // not, so the check at the next cancellation point is the last time cancellation is
            // honoured.
            HttpResponseMessage _httpResponse = await Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            // The body is read before the status is examined, so it is consumed on success and
            // failure alike.
            string _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Only exactly 200 counts as success. A 201 or 204 from the service also throws.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                ex.Request = _httpRequest;
                ex.Response = _httpResponse;
                // The error body is left null even though the text was read. Callers inspect
                // ex.Response for details.
                ex.Body = null;
                if (shouldTrace)
                {
                    Microsoft.Rest.ServiceClientTracing.Error(invocationId, ex);
                }
                // Tracing records the error before the throw, pairing with the Enter call above.
                throw ex;
            }
            // Create Result
            var _result = new Microsoft.Rest.HttpOperationResponse<RemoteConfigSetServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                // A fresh object is created first, so an empty response body still yields a
                // non-null, default-valued Body rather than null.
                RemoteConfigSetServiceResult _responseObject = new RemoteConfigSetServiceResult();
                JToken _responseDoc = null;
                if (!string.IsNullOrEmpty(_responseContent))
                {
                    // Malformed JSON makes JToken.Parse throw, and that exception propagates to
                    // the caller without an Error trace.
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    // DeserializeJson fills the pre-built object in place from the parsed token.
                    _responseObject.DeserializeJson(_responseDoc);
                }
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // The response carries the request and the HTTP response alongside Body. The extension
            // methods return only Body.
            return _result;
        }

        /// <summary>
        /// Gets an instance of Configuration Service contents using hotel
        /// Id. Returns a Configuration Service Result.
        /// </summary>
        /// <param name='parameters'>
        /// Mandatory - Request parameters
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token for the operation
        /// </param>
        /// <return>
        /// A response object containing the response body and response headers.
        /// </return>
        public async System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RemoteConfigServiceResult>> GetConfigDateWithOperationResponseAsync(GetConfigParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Validate
            if (parameters == null)
            {
                // Same contract as GetConfig: a null argument throws before tracing or I/O.
                throw new System.ArgumentNullException("parameters");
            }
            // Tracing
            bool shouldTrace = Microsoft.Rest.ServiceClientTracing.IsEnabled;
            string invocationId = null;
            if (shouldTrace)
            {
                invocationId = Microsoft.Rest.ServiceClientTracing.NextInvocationId.ToString();
                System.Collections.Generic.Dictionary<string, object> tracingParameters = new System.Collections.Generic.Dictionary<string, object>();
                tracingParameters.Add("parameters", parameters);
                // The trace name distinguishes this call from GetConfig in tracing output, since
                // both share the request shape.
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "GetConfigDateAsync", tracingParameters);
            }
            // Construct URL
            var _baseUrl = Client.BaseUri.AbsoluteUri;
            var _url = new System.Text.StringBuilder();
            if (_baseUrl.EndsWith("/"))
            {
                _url.Append(_baseUrl.Substring(0, _baseUrl.Length - 1));
            }
            else
            {
                _url.Append(_baseUrl);
            }
            // Only the path differs from GetConfig; the base-address slash handling above gives
            // ".../v1/api/RemoteConfigs/GetConfigDate" for a base ending in "/v1/".
            _url.Append("/api/RemoteConfigs/GetConfigDate");
            string _requestUrl = _url.ToString().Replace(" ", "%20");
            // Create HTTP transport objects
            HttpRequestMessage _httpRequest = new HttpRequestMessage();
            _httpRequest.Method = HttpMethod.Post;
            _httpRequest.RequestUri = new System.Uri(_requestUrl);
            // Set Credentials
            if (Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                await Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // The same GetConfigParameters type is serialized as for GetConfig, so both endpoints
            // receive an identical body for the same input.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Cancellation is passed to the send; after this point only the explicit check below
            // can stop the call.
            HttpResponseMessage _httpResponse = await Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            // As in GetConfig, any status other than 200, including other 2xx codes, throws
            // HttpOperationException with a null Body.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                ex.Request = _httpRequest;
                ex.Response = _httpResponse;
                ex.Body = null;
                if (shouldTrace)
                {
                    Microsoft.Rest.ServiceClientTracing.Error(invocationId, ex);
                }
                throw ex;
            }
            // Create Result
            var _result = new Microsoft.Rest.HttpOperationResponse<RemoteConfigServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                // The reply is read into RemoteConfigServiceResult, not the set result used by
                // GetConfig.
                RemoteConfigServiceResult _responseObject = new RemoteConfigServiceResult();
                JToken _responseDoc = null;
                // An empty reply leaves the default-constructed object as Body.
                if (!string.IsNullOrEmpty(_responseContent))
                {
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    _responseObject.DeserializeJson(_responseDoc);
                }
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // Exit tracing has already recorded this result object before it is returned.
            return _result;
        }
    }
}
