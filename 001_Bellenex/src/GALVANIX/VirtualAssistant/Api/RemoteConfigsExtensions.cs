namespace GALVANIX.VirtualAssistant.Api
{
    using Models;
    using Parameters;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Extension methods for RemoteConfigs.
    /// </summary>
    public static class RemoteConfigsExtensions
    {
        /// <summary>
        /// Gets an instance of Configuration Set Service contents using
        /// configuration id. Returns a Configuration Set Service Result.
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='parameters'>
        /// Mandatory - Request parameters
        /// </param>
        public static RemoteConfigSetServiceResult GetConfig(this IRemoteConfigs operations, GetConfigParameters parameters)
        {
            // Running the async call on the default scheduler keeps its continuations off the
            // caller's synchronization context, so blocking here on the UI thread does not
            // deadlock. GetResult rethrows the original exception, not an AggregateException. The
            // blocking form cannot be cancelled.
            return Task.Factory.StartNew(s => ((IRemoteConfigs)s).GetConfigAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Gets an instance of Configuration Set Service contents using
        /// configuration id. Returns a Configuration Set Service Result.
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='parameters'>
        /// Mandatory - Request parameters
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token for the operation
        /// </param>
        public static async Task<RemoteConfigSetServiceResult> GetConfigAsync(this IRemoteConfigs operations, GetConfigParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the body is returned; status and headers are dropped, and failures surface as
            // exceptions.
            var _result = await operations.GetConfigWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
            return _result.Body;
        }

        /// <summary>
        /// Gets an instance of Configuration Service contents using hotel
        /// Id. Returns a Configuration Service Result.
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='parameters'>
        /// Mandatory - Request parameters
        /// </param>
        public static RemoteConfigServiceResult GetConfigDate(this IRemoteConfigs operations, GetConfigParameters parameters)
        {
            // Runs on the default scheduler for the same deadlock reason as GetConfig; it cannot
            // be cancelled, and the original exception is rethrown unwrapped.
            return Task.Factory.StartNew(s => ((IRemoteConfigs)s).GetConfigDateAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Gets an instance of Configuration Service contents using hotel
        /// Id. Returns a Configuration Service Result.
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='parameters'>
        /// Mandatory - Request parameters
        /// </param>
        /// <param name='cancellationToken'>
        /// Cancellation token for the operation
        /// </param>
        public static async Task<RemoteConfigServiceResult> GetConfigDateAsync(this IRemoteConfigs operations, GetConfigParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the body is returned; status and headers are dropped, and failures surface as
            // exceptions.
            var _result = await operations.GetConfigDateWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
            return _result.Body;
        }
    }
}
