/*
 * Holds the web API's base URI and credentials, and exposes the Users, RemoteConfigs and Requests
 * operation groups, each built with this client.
 */
using System;
using Microsoft.Rest;

namespace GALVANIX.VirtualAssistant.Api
{
    /// <summary>
    /// Client of the virtual-assistant web API; each operation group posts to BaseUri +
    /// "/api/&lt;Group&gt;/&lt;Operation&gt;".
    /// </summary>
    public class ApiClient : ServiceClient<ApiClient>, IApiClient
    {
        public ApiClient(Uri baseUri)
        {
            BaseUri = baseUri;
            Users = new Users(this);
            RemoteConfigs = new RemoteConfigs(this);
            Requests = new Requests(this);
        }

        public Uri BaseUri { get; set; }

        /// <summary>
        /// The constructor never sets Credentials, so they stay null until a caller assigns them.
        /// </summary>
        public ServiceClientCredentials Credentials { get; set; }

        public IRemoteConfigs RemoteConfigs { get; private set; }

        public IRequests Requests { get; private set; }

        public IUsers Users { get; private set; }
    }
}
