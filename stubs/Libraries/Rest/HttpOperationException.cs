// Stand-in for Microsoft.Rest.HttpOperationException<T> of Microsoft.Rest.ClientRuntime 1.x (only
// 2.3.x is served, which has no generic form): the exception a client operation throws on an
// unexpected status, carrying the request, the response and a typed body.
using System;
using System.Net.Http;

namespace Microsoft.Rest
{
    public class HttpOperationException<T> : Exception
    {
        public HttpOperationException() : base("Operation returned an invalid status code")
        {
        }

        public HttpRequestMessage Request { get; set; }

        public HttpResponseMessage Response { get; set; }

        public T Body { get; set; }
    }
}
