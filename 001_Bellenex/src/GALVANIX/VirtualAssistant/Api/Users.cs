/*
 * Wraps ten POST endpoints under the service's api/Users path as async methods. Each one turns a
 * parameters object into a JSON request, and turns a 200 response into a typed result model. Every
 * method runs the same sequence against the shared ApiClient: reject null parameters, optionally
 * open a trace, build the absolute URL from the client's BaseUri, let the client's credentials act
 * on the request, serialize the body, and send it through the client's HttpClient. Any status
 * other than 200 then throws HttpOperationException; a 200 has its body parsed into a fresh model.
 * Apart from the client reference the class keeps no state, and results come back wrapped in
 * HttpOperationResponse so callers can still inspect the raw request and response.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Rest;
using GALVANIX.VirtualAssistant.Api;
using GALVANIX.VirtualAssistant.Api.Models;

namespace GALVANIX.VirtualAssistant.Api
{
    /// <summary>
    /// Users operations.
    /// </summary>
    internal class Users : IServiceOperations<ApiClient>, IUsers
    {
        /// <summary>
        /// Initializes a new instance of the Users class.
        /// </summary>
        /// <param name='client'>
        /// Reference to the service client.
        /// </param>
        internal Users(ApiClient client)
        {
            // The reference is stored without a null check, so a null client only shows up later,
            // when an operation first reads BaseUri, Credentials or HttpClient through the Client
            // property.
            this._client = client;
        }

        /// <summary>
        /// The only field; every operation reaches the base address, credentials and HttpClient
        /// through it, so changes made to those on the ApiClient affect all later calls from this
        /// instance.
        /// </summary>
        private ApiClient _client;

        /// <summary>
        /// Gets a reference to the ApiClient
        /// </summary>
        public ApiClient Client
        {
            // There is no setter and the field is assigned only in the constructor, so the client
            // bound at construction stays for the object's lifetime.
            get { return this._client; }
        }

        /// <summary>
        /// Service operation AddAuthentication
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>> AddAuthenticationWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.AddAuthenticationParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Null parameters are rejected before any tracing or network work, so no trace record
            // is written for this failure; on success this operation yields a
            // BooleanServiceResult.
            if (parameters == null)
            {
                throw new System.ArgumentNullException("parameters");
            }
            // Tracing
            bool shouldTrace = Microsoft.Rest.ServiceClientTracing.IsEnabled;
            // The decision to trace is made once, when shouldTrace is read just above, and reused
            // by every later trace call in this method, so a change to IsEnabled during an await
            // does not mix traced and untraced steps for one invocation; invocationId stays null
            // when tracing is off.
            string invocationId = null;
            if (shouldTrace)
            {
                // The id from NextInvocationId ties together the Enter, SendRequest,
                // ReceiveResponse and Error or Exit records of this one call.
                invocationId = Microsoft.Rest.ServiceClientTracing.NextInvocationId.ToString();
                System.Collections.Generic.Dictionary<string, object> tracingParameters = new System.Collections.Generic.Dictionary<string, object>();
                tracingParameters.Add("parameters", parameters);
                // The label recorded is "AddAuthenticationAsync", not this method's own name, so
                // trace output has to be searched by that label.
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "AddAuthenticationAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // The path is fixed: nothing from parameters goes into the URL, and all input travels
            // in the JSON body.
            _url += "/api/Users/AddAuthentication";
            // AbsoluteUri requires BaseUri to be absolute; a relative Uri makes this property
            // throw InvalidOperationException before any request is built.
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            // One trailing slash is trimmed from the base and one leading slash from the path, and
            // the two are then joined with exactly one, so no double slash appears. For example, a
            // base ending ".../v1/" and "/api/Users/AddAuthentication" become
            // ".../v1/api/Users/AddAuthentication". Unlike resolving a rooted relative Uri, this
            // keeps any path segment of the base.
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            _url = _baseUrl + "/" + _url;
            // Only spaces are escaped here; every other character is left as it stands in the
            // joined string.
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            // Every operation in this class uses POST with a JSON body, whatever the endpoint
            // does.
            _httpRequest.Method = new HttpMethod("POST");
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                // Cancellation is checked before the credentials run, so a token that is already
                // cancelled stops the call before any credential work; the same token is then
                // passed on to the credentials.
                cancellationToken.ThrowIfCancellationRequested();
                // The credentials act on the request before the body is attached, so they can set
                // headers but see no content. When Client.Credentials is null this step is skipped
                // and the request goes out with no added authentication.
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // SerializeJson(null) builds a JToken from the parameters; indented formatting only
            // adds whitespace to the payload.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            // StringContent defaults the media type to text/plain with a utf-8 charset. The next
            // statement replaces the whole header, so the request declares plain
            // "application/json" with no charset parameter while the bytes stay UTF-8.
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                // Traced after the body and any credential headers are attached, so the trace sees
                // the request exactly as it will be sent.
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            // Last cancellation check before the network call; after this, cancelling depends on
            // SendAsync honoring the token and surfaces as an exception rather than a result.
            cancellationToken.ThrowIfCancellationRequested();
            // ConfigureAwait(false) keeps continuations off the caller's synchronization context.
            // An exception from SendAsync leaves the method as it is, with no Error or Exit trace
            // record.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            // Checked again after the response arrives, so a cancellation that lands during the
            // send discards even a successful response and throws OperationCanceledException.
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // Only exactly 200 counts as success; 201, 204 and every other status, including the
            // other 2xx codes, take the throwing branch.
            if ((int)_statusCode != 200)
            {
                // The exception carries the request and response so callers can read the status
                // and headers. Its Body is set to null, so any error details have to be taken from
                // ex.Response.
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                ex.Request = _httpRequest;
                ex.Response = _httpResponse;
                ex.Body = null;
                if (shouldTrace)
                {
                    // Error is the last trace record on this path; Exit is not written when the
                    // status check throws.
                    Microsoft.Rest.ServiceClientTracing.Error(invocationId, ex);
                }
                throw ex;
            }
            // Create Result
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>();
            // The result keeps the same request and response objects that were sent and received,
            // so callers can inspect headers and status after the call.
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                // Reaching this point means the status was 200, since every other status has
                // already thrown.
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // The model is created before any parsing, so an empty 200 body still yields a
                // non-null Body holding the model's default values rather than null.
                GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult();
                JToken _responseDoc = null;
                // IsNullOrEmpty skips only a null or zero-length body; any other text goes to
                // JToken.Parse, and text that is not valid JSON makes it throw
                // JsonReaderException, which leaves the method without a trace Exit.
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    // Mapping from JSON to model fields is left to the model's DeserializeJson;
                    // this method only supplies the parsed token.
                    _responseObject.DeserializeJson(_responseDoc);
                }
                
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                // Exit is written only on the success path and only after Body is set, so the
                // trace records the final result.
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // The caller receives the wrapper: the typed model is in Body and the raw
            // HttpResponseMessage is in Response.
            return _result;
        }

        /// <summary>
        /// Service operation Authenticate
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.UserServiceResult>> AuthenticateWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.AuthenticateParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same sequence as AddAuthentication, but a 200 body is parsed into a
            // UserServiceResult instead of a BooleanServiceResult; null parameters still throw
            // ArgumentNullException before anything is traced.
            if (parameters == null)
            {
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
                // Recorded in the trace under the label "AuthenticateAsync".
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "AuthenticateAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // Posts to api/Users/Authenticate; the parameters never appear in the URL, only in the
            // body.
            _url += "/api/Users/Authenticate";
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            // For example, a base ending ".../service/" gives
            // ".../service/api/Users/Authenticate", so any path segment in the base is kept ahead
            // of the api/Users part.
            _url = _baseUrl + "/" + _url;
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            _httpRequest.Method = new HttpMethod("POST");
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // When credentials are set they run here for this call too; without them the
                // request carries only the JSON body and its content headers.
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // The serialized parameters form the entire payload of this request.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // The response is kept in the result and not disposed here, so it reaches the caller
            // through HttpOperationResponse.Response.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // Any non-200 status, whatever it means to the service, becomes an
            // HttpOperationException; this method never returns a result object for it.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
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
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.UserServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // A fresh UserServiceResult is made for each call; with an empty body it is
                // returned exactly as constructed.
                GALVANIX.VirtualAssistant.Api.Models.UserServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.UserServiceResult();
                JToken _responseDoc = null;
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    // The text is first parsed into a general JToken, and the model then reads
                    // what it needs from that token in DeserializeJson.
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
                // Reached only after a 200 response has been parsed, or left at its defaults for
                // an empty body.
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            return _result;
        }

        /// <summary>
        /// Service operation ChangePassword
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>> ChangePasswordWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.ChangePasswordParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Returns a BooleanServiceResult; a null parameters object fails here before the URL,
            // request or trace is created.
            if (parameters == null)
            {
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
                // Recorded in the trace under the label "ChangePasswordAsync".
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "ChangePasswordAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // Posts to api/Users/ChangePassword with a fixed path and no query string.
            _url += "/api/Users/ChangePassword";
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            // The join always puts exactly one slash between the trimmed base and
            // "api/Users/ChangePassword".
            _url = _baseUrl + "/" + _url;
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            _httpRequest.Method = new HttpMethod("POST");
            // new Uri parses the joined string; if the base produced a malformed string,
            // UriFormatException is thrown here, before anything is sent.
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // The request body is built only after the credentials have run, so it is attached
            // last, just before sending.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // The task completes when SendAsync returns a response or throws; a cancelled token
            // passed in here ends the await with an exception.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // Only exactly 200 is success here; any other code throws, carrying the request and
            // response.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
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
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // A new BooleanServiceResult is filled from the body, or left at its defaults when
                // the body is empty.
                GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult();
                JToken _responseDoc = null;
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    _responseObject.DeserializeJson(_responseDoc);
                }
                
                // Body is set only inside the 200 branch, which is the only branch that reaches
                // this point.
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // Returned with Request, Response and Body all populated.
            return _result;
        }

        /// <summary>
        /// Service operation CheckContact
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>> CheckContactWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.CheckContactParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Posts the CheckContact parameters and returns a BooleanServiceResult; null
            // parameters throw before anything else.
            if (parameters == null)
            {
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
                // Recorded in the trace under the label "CheckContactAsync".
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "CheckContactAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // The endpoint path for this operation is api/Users/CheckContact.
            _url += "/api/Users/CheckContact";
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            // The trimmed base and the path without its leading slash are joined with exactly one
            // slash.
            _url = _baseUrl + "/" + _url;
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            _httpRequest.Method = new HttpMethod("POST");
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // The credentials get the same cancellation token as the send, so one token
                // governs both awaits.
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // The whole parameters object is serialized into one indented JSON document that forms
            // the body.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Sent through the client's shared HttpClient, so any handlers or defaults configured
            // on it apply to this request.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            // A cancellation arriving while the response was in flight is reported here as
            // OperationCanceledException, even after a 200.
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // Any status but 200 throws; the exception's Body is null.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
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
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // The result model exists before parsing, so Body is never null on this success
                // path.
                GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult();
                JToken _responseDoc = null;
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    // Malformed JSON throws JsonReaderException here, and no Exit trace record is
                    // written.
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
            // Returns the wrapper; callers read the model from Body.
            return _result;
        }

        /// <summary>
        /// Service operation CheckContactCode
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>> CheckContactCodeWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.CheckContactCodeParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same flow as CheckContact but against api/Users/CheckContactCode, also returning a
            // BooleanServiceResult.
            if (parameters == null)
            {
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
                // Recorded in the trace under the label "CheckContactCodeAsync".
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "CheckContactCodeAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // The path is fixed; all input goes in the JSON body.
            _url += "/api/Users/CheckContactCode";
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            // Example: a base ending ".../root/" yields ".../root/api/Users/CheckContactCode".
            _url = _baseUrl + "/" + _url;
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            _httpRequest.Method = new HttpMethod("POST");
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Skipped when Client.Credentials is null; otherwise it runs after the token is
                // checked.
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // SerializeJson is called with null, and its JToken is rendered with indentation.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // This is the only network call in the method.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // Non-200 statuses throw HttpOperationException; the caller gets no result object in
            // that case.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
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
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // Fresh model per call; an empty body leaves it at its defaults.
                GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult();
                JToken _responseDoc = null;
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    _responseObject.DeserializeJson(_responseDoc);
                }
                
                // Body is assigned only here, on the 200 path.
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // Returned once the trace Exit, if tracing is enabled, has been written.
            return _result;
        }

        /// <summary>
        /// Service operation CheckEmailAvailability
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>> CheckEmailAvailabilityWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.CheckEmailAvailabilityParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Posts CheckEmailAvailability parameters and returns a BooleanServiceResult; null
            // parameters throw ArgumentNullException.
            if (parameters == null)
            {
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
                // Recorded in the trace under the label "CheckEmailAvailabilityAsync".
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "CheckEmailAvailabilityAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // Like every operation here it uses POST with a JSON body rather than a query string.
            _url += "/api/Users/CheckEmailAvailability";
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            // Exactly one slash joins the base and "api/Users/CheckEmailAvailability".
            _url = _baseUrl + "/" + _url;
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            _httpRequest.Method = new HttpMethod("POST");
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // The credentials run before the body is attached, so they can only touch the URL
                // and headers.
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            // The content type is set to "application/json" without a charset parameter, replacing
            // StringContent's text/plain default.
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Awaited with ConfigureAwait(false); a network failure propagates without an Error
            // trace record.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // Only 200 is accepted; other success codes also throw.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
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
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // Built before parsing, so an empty 200 body still yields a model at its defaults.
                GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult();
                JToken _responseDoc = null;
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    _responseObject.DeserializeJson(_responseDoc);
                }
                
                // Body is always non-null on this path.
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // The result wraps the same request and response objects that were used for the call.
            return _result;
        }

        /// <summary>
        /// Service operation RegisterUser
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.UserServiceResult>> RegisterUserWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.RegisterUserParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Returns a UserServiceResult like Authenticate and UpdateUser; null parameters throw
            // before anything is traced or sent.
            if (parameters == null)
            {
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
                // Recorded in the trace under the label "RegisterUserAsync".
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "RegisterUserAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // The endpoint path for this operation is api/Users/RegisterUser.
            _url += "/api/Users/RegisterUser";
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            // The base keeps its own path segment; only the slash between base and path is
            // normalized.
            _url = _baseUrl + "/" + _url;
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            _httpRequest.Method = new HttpMethod("POST");
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // When credentials are set, they may add headers to this request before it is
                // sent.
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // The request payload is the parameters object rendered as indented JSON.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Sends through Client.HttpClient with the caller's cancellation token.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // Any non-200 response ends the call with HttpOperationException and no result object.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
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
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.UserServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // A new UserServiceResult is filled from the parsed body, or left at its defaults
                // for an empty one.
                GALVANIX.VirtualAssistant.Api.Models.UserServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.UserServiceResult();
                JToken _responseDoc = null;
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    _responseObject.DeserializeJson(_responseDoc);
                }
                
                // The model is stored on the wrapper only for a 200 response, which by this point
                // is the only possible case.
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // Callers take the user result from Body.
            return _result;
        }

        /// <summary>
        /// Service operation SendResetLink
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BaseServiceResult>> SendResetLinkWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.SendResetLinkParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The only operation here whose 200 body maps to BaseServiceResult rather than a
            // Boolean or User result; null parameters throw first.
            if (parameters == null)
            {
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
                // Recorded in the trace under the label "SendResetLinkAsync".
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "SendResetLinkAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // The endpoint path for this operation is api/Users/SendResetLink.
            _url += "/api/Users/SendResetLink";
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            // The trimmed base and the path are joined with exactly one slash.
            _url = _baseUrl + "/" + _url;
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            _httpRequest.Method = new HttpMethod("POST");
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Runs the client's credentials, if any, against the request before it is sent.
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // Serialized from the parameters by their own SerializeJson, not by a general-purpose
            // serializer.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // The request goes out here; the response object is kept for the result.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // A non-200 status throws even if the body holds a readable result.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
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
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BaseServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // BaseServiceResult is created and filled from the body, or left at its defaults
                // when the body is empty.
                GALVANIX.VirtualAssistant.Api.Models.BaseServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.BaseServiceResult();
                JToken _responseDoc = null;
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    _responseObject.DeserializeJson(_responseDoc);
                }
                
                // Assigned only on the 200 path.
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // Returned to the caller with the raw response still attached.
            return _result;
        }

        /// <summary>
        /// Service operation SetDevice
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>> SetDeviceWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.SetDeviceParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Posts the SetDevice parameters and returns a BooleanServiceResult; null parameters
            // throw ArgumentNullException.
            if (parameters == null)
            {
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
                // Recorded in the trace under the label "SetDeviceAsync".
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "SetDeviceAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // The endpoint path for this operation is api/Users/SetDevice.
            _url += "/api/Users/SetDevice";
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            // Exactly one slash joins the base and the path.
            _url = _baseUrl + "/" + _url;
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            _httpRequest.Method = new HttpMethod("POST");
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // The credentials see the request with its method and URI already set, but not yet
                // its content.
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // The whole parameters object is sent as indented JSON.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Sent with the caller's token, so cancellation can interrupt the send itself.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // Only status 200 produces a result; everything else throws.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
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
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // The model is created even when the body is empty, so callers always receive an
                // instance.
                GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult();
                JToken _responseDoc = null;
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    _responseObject.DeserializeJson(_responseDoc);
                }
                
                // Body is set only after any parsing has finished.
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // Returned with the trace Exit already written when tracing is on.
            return _result;
        }

        /// <summary>
        /// Service operation UpdateUser
        /// </summary>
        /// <param name='parameters'>
        /// Required. Contains all the parameters.
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token.
        /// </param>
        /// <exception cref="HttpOperationException">
        /// Thrown when the operation returned an invalid status code.
        /// </exception>
        /// <returns>
        /// Result from the Api call
        /// </returns>
        public async System.Threading.Tasks.Task<HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.UserServiceResult>> UpdateUserWithOperationResponseAsync(GALVANIX.VirtualAssistant.Api.Parameters.UpdateUserParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Returns a UserServiceResult; null parameters throw before any trace or request
            // exists.
            if (parameters == null)
            {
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
                // Recorded in the trace under the label "UpdateUserAsync".
                Microsoft.Rest.ServiceClientTracing.Enter(invocationId, this, "UpdateUserAsync", tracingParameters);
            }
            // Construct URL
            var _url = "";
            // The endpoint path for this operation is api/Users/UpdateUser.
            _url += "/api/Users/UpdateUser";
            var _baseUrl = this.Client.BaseUri.AbsoluteUri;
            if (_baseUrl[_baseUrl.Length - 1] == '/')
            {
                _baseUrl = _baseUrl.Substring(0, _baseUrl.Length - 1);
            }
            if (_url[0] == '/')
            {
                _url = _url.Substring(1);
            }
            // The base keeps its own path segment, and exactly one slash separates it from
            // "api/Users/UpdateUser".
            _url = _baseUrl + "/" + _url;
            _url = _url.Replace(" ", "%20");
            // Create HTTP transport objects
            System.Net.Http.HttpRequestMessage _httpRequest = new System.Net.Http.HttpRequestMessage();
            _httpRequest.Method = new HttpMethod("POST");
            _httpRequest.RequestUri = new System.Uri(_url);
            // Set Credentials
            if (this.Client.Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // When Client.Credentials is null the request is sent with no credential headers.
                await this.Client.Credentials.ProcessHttpRequestAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            }
            // Serialize Request
            string _requestContent = null;
            // The parameters object is the only input to this request and is sent as indented
            // JSON.
            _requestContent = parameters.SerializeJson(null).ToString(Newtonsoft.Json.Formatting.Indented);
            _httpRequest.Content = new StringContent(_requestContent, System.Text.Encoding.UTF8);
            _httpRequest.Content.Headers.ContentType =
                System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            // Send Request
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.SendRequest(invocationId, _httpRequest);
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Sent through the client's HttpClient; the response is held for the result or the
            // exception.
            System.Net.Http.HttpResponseMessage _httpResponse = await this.Client.HttpClient.SendAsync(_httpRequest, cancellationToken).ConfigureAwait(false);
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.ReceiveResponse(invocationId, _httpResponse);
            }
            HttpStatusCode _statusCode = _httpResponse.StatusCode;
            cancellationToken.ThrowIfCancellationRequested();
            string _responseContent = null;
            // Any status other than exactly 200 throws, whatever the service put in the body.
            if ((int)_statusCode != 200)
            {
                var ex = new Microsoft.Rest.HttpOperationException<object>();
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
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
            var _result = new Microsoft.Rest.HttpOperationResponse<GALVANIX.VirtualAssistant.Api.Models.UserServiceResult>();
            _result.Request = _httpRequest;
            _result.Response = _httpResponse;
            // Deserialize Response
            if ((int)_statusCode == 200)
            {
                _responseContent = await _httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // A fresh UserServiceResult is filled from the parsed body, or left at its
                // defaults when the body is empty.
                GALVANIX.VirtualAssistant.Api.Models.UserServiceResult _responseObject = new GALVANIX.VirtualAssistant.Api.Models.UserServiceResult();
                JToken _responseDoc = null;
                if (string.IsNullOrEmpty(_responseContent) == false)
                {
                    _responseDoc = JToken.Parse(_responseContent);
                }
                if (_responseDoc != null)
                {
                    _responseObject.DeserializeJson(_responseDoc);
                }
                
                // Assigned only after parsing, so a JSON error means no result is returned.
                _result.Body = _responseObject;
            }
            if (shouldTrace)
            {
                Microsoft.Rest.ServiceClientTracing.Exit(invocationId, _result);
            }
            // Callers read the updated user result from Body.
            return _result;
        }

    }
}
