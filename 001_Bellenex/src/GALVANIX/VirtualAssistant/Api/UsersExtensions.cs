using Microsoft.Rest;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;

namespace GALVANIX.VirtualAssistant.Api
{
    /// <summary>
    /// Extension methods for Users.
    /// </summary>
    public static class UsersExtensions
    {
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult AddAuthentication(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.AddAuthenticationParameters parameters)
            {
                // Runs the async call on the default thread pool scheduler and blocks for its
                // result. Starting it there keeps the awaited continuations off a captured UI
                // context, so blocking the calling thread here does not deadlock. Exceptions
                // surface unwrapped through GetAwaiter().GetResult().
                return Task.Factory.StartNew(s => ((IUsers)s).AddAuthenticationAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult> AddAuthenticationAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.AddAuthenticationParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // ConfigureAwait(false) lets the continuation run on any thread, which the
                // blocking wrapper above relies on. Only the response body is returned; status and
                // headers are dropped.
                var _result = await operations.AddAuthenticationWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.UserServiceResult Authenticate(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.AuthenticateParameters parameters)
            {
                // Same blocking pattern as AddAuthentication: starting on TaskScheduler.Default
                // avoids a deadlock when called from the UI thread.
                return Task.Factory.StartNew(s => ((IUsers)s).AuthenticateAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.UserServiceResult> AuthenticateAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.AuthenticateParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Returns only the body of the operation response, so callers cannot see the HTTP
                // status from here.
                var _result = await operations.AuthenticateWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult ChangePassword(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.ChangePasswordParameters parameters)
            {
                // Blocking wrapper over ChangePasswordAsync; the call cannot be cancelled because
                // CancellationToken.None is passed.
                return Task.Factory.StartNew(s => ((IUsers)s).ChangePasswordAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult> ChangePasswordAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.ChangePasswordParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The continuation does not need the caller's context because only the body is
                // read.
                var _result = await operations.ChangePasswordWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult CheckContact(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.CheckContactParameters parameters)
            {
                // Blocking wrapper over CheckContactAsync; the calling thread waits until the
                // request completes or throws.
                return Task.Factory.StartNew(s => ((IUsers)s).CheckContactAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult> CheckContactAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.CheckContactParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Only the body is returned, so the HTTP status is not visible to the caller.
                var _result = await operations.CheckContactWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult CheckContactCode(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.CheckContactCodeParameters parameters)
            {
                // Blocking wrapper over CheckContactCodeAsync, started on the thread pool so a UI
                // caller does not deadlock.
                return Task.Factory.StartNew(s => ((IUsers)s).CheckContactCodeAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult> CheckContactCodeAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.CheckContactCodeParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Only the body is returned, so the HTTP status is not visible to the caller.
                var _result = await operations.CheckContactCodeWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult CheckEmailAvailability(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.CheckEmailAvailabilityParameters parameters)
            {
                // Blocking wrapper over CheckEmailAvailabilityAsync; it takes no token and cannot
                // be cancelled.
                return Task.Factory.StartNew(s => ((IUsers)s).CheckEmailAvailabilityAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult> CheckEmailAvailabilityAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.CheckEmailAvailabilityParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Only the body is returned, so the HTTP status is not visible to the caller.
                var _result = await operations.CheckEmailAvailabilityWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.UserServiceResult RegisterUser(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.RegisterUserParameters parameters)
            {
                // Blocking wrapper over RegisterUserAsync, started on the thread pool so a UI
                // caller does not deadlock.
                return Task.Factory.StartNew(s => ((IUsers)s).RegisterUserAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.UserServiceResult> RegisterUserAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.RegisterUserParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Only the body is returned, so the HTTP status is not visible to the caller.
                var _result = await operations.RegisterUserWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.BaseServiceResult SendResetLink(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.SendResetLinkParameters parameters)
            {
                // Blocking wrapper over SendResetLinkAsync; the result type is the base result,
                // with no payload value.
                return Task.Factory.StartNew(s => ((IUsers)s).SendResetLinkAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.BaseServiceResult> SendResetLinkAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.SendResetLinkParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Only the body is returned, so the HTTP status is not visible to the caller.
                var _result = await operations.SendResetLinkWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult SetDevice(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.SetDeviceParameters parameters)
            {
                // Blocking wrapper over SetDeviceAsync, started on the thread pool so a UI caller
                // does not deadlock.
                return Task.Factory.StartNew(s => ((IUsers)s).SetDeviceAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.BooleanServiceResult> SetDeviceAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.SetDeviceParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Only the body is returned, so the HTTP status is not visible to the caller.
                var _result = await operations.SetDeviceWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static GALVANIX.VirtualAssistant.Api.Models.UserServiceResult UpdateUser(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.UpdateUserParameters parameters)
            {
                // Blocking wrapper over UpdateUserAsync; the calling thread waits until the
                // request completes or throws.
                return Task.Factory.StartNew(s => ((IUsers)s).UpdateUserAsync(parameters), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GALVANIX.VirtualAssistant.Api.Models.UserServiceResult> UpdateUserAsync(this IUsers operations, GALVANIX.VirtualAssistant.Api.Parameters.UpdateUserParameters parameters, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Only the body is returned, so the HTTP status is not visible to the caller.
                var _result = await operations.UpdateUserWithOperationResponseAsync(parameters, cancellationToken).ConfigureAwait(false);
                return _result.Body;
            }

    }
}
