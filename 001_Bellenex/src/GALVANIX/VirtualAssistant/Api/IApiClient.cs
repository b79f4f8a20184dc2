using Bellenex.Contracts.Models;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Microsoft.Rest;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GALVANIX.VirtualAssistant.Api
{
	/// <summary>
	/// Disposing the client releases the underlying connection resources.
	/// </summary>
	public interface IApiClient : IDisposable
	{
		Uri BaseUri { get; set; }
		ServiceClientCredentials Credentials { get; set; }
		IRemoteConfigs RemoteConfigs { get; }
		IRequests Requests { get; }
		IUsers Users { get; }
	}

	public interface IRemoteConfigs
	{
		/// <summary>
		/// GetConfig returns a set of configurations, while GetConfigDate returns a single one.
		/// </summary>
		Task<HttpOperationResponse<RemoteConfigSetServiceResult>> GetConfigWithOperationResponseAsync(GetConfigParameters parameters, CancellationToken cancellationToken = default(CancellationToken));

		Task<HttpOperationResponse<RemoteConfigServiceResult>> GetConfigDateWithOperationResponseAsync(GetConfigParameters parameters, CancellationToken cancellationToken = default(CancellationToken));
	}
}
