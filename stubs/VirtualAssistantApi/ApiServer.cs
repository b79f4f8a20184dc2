// Stand-in for the virtual-assistant web API (GALVANIX.VirtualAssistant.Api server): a small
// ASP.NET Core host bound to 127.0.0.1 that answers GET /v2 (the connectivity check) and
// POST /v2/api/<Controller>/<Operation> with a JSON body, from a fresh Store seeded from
// seed.json beside the assembly. A body that is not a JSON object, or a value of the wrong kind,
// gets 400; a path with no operation gets 404; every other answer is 200 with the envelope.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace VirtualAssistantApi
{
    public sealed class ApiServer : IDisposable
    {
        internal static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly WebApplication _app;
        private readonly Store _store;
        private bool _disposed;

        private ApiServer(WebApplication app, Store store, string baseUrl)
        {
            _app = app;
            _store = store;
            BaseUrl = baseUrl;
        }

        /// <summary>
        /// The base URL the app uses, e.g. http://127.0.0.1:41873/v2.
        /// </summary>
        public string BaseUrl { get; }

        /// <summary>
        /// The contacts SendResetLink sent a link to, in order.
        /// </summary>
        public IReadOnlyList<string> ResetLinksSentTo
        {
            get
            {
                lock (_store)
                {
                    return _store.ResetLinksSentTo.ToArray();
                }
            }
        }

        /// <summary>
        /// Starts a server with fresh state on 127.0.0.1 at the port of the URL given (0: a free
        /// port).
        /// </summary>
        public static ApiServer Start(string url = "http://127.0.0.1:0")
        {
            int port = new Uri(url.Split(';')[0]).Port;
            var store = new Store(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions
            {
                ApplicationName = typeof(ApiServer).Assembly.GetName().Name,
                ContentRootPath = AppContext.BaseDirectory,
            });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton<IHostLifetime, QuietLifetime>();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            WebApplication app = builder.Build();

            app.MapGet("/v2", () => Results.Json(new { Name = "Virtual assistant API stand-in", Version = "v2" }));
            app.MapPost("/v2/api/{controller}/{operation}", http => HandleAsync(http, store));
            // Started off the caller's thread, so a caller with a single-thread
            // SynchronizationContext does not wait on itself.
            Task.Run(() => app.StartAsync()).GetAwaiter().GetResult();

            string address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return new ApiServer(app, store, address.TrimEnd('/') + "/v2");
        }

        private static async Task HandleAsync(HttpContext http, Store store)
        {
            Func<Body, JsonObject> operation = store.Find((string)http.Request.RouteValues["controller"], (string)http.Request.RouteValues["operation"]);
            if (operation == null)
            {
                http.Response.StatusCode = StatusCodes.Status404NotFound;
                return;
            }
            string text;
            using (var reader = new StreamReader(http.Request.Body))
            {
                text = await reader.ReadToEndAsync();
            }
            JsonObject reply;
            try
            {
                Body body = Body.Parse(text);
                lock (store)
                {
                    reply = operation(body);
                }
                http.Response.StatusCode = StatusCodes.Status200OK;
            }
            catch (BadRequestException ex)
            {
                reply = Store.Fail("BAD_REQUEST", ex.Message);
                http.Response.StatusCode = StatusCodes.Status400BadRequest;
            }
            http.Response.ContentType = "application/json; charset=utf-8";
            await http.Response.WriteAsync(reply.ToJsonString(JsonOptions));
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            Task.Run(() => _app.StopAsync()).GetAwaiter().GetResult();
            ((IDisposable)_app).Dispose();
        }

        /// <summary>
        /// Leaves Ctrl+C and SIGTERM alone, so a test process keeps its own handling and a
        /// command-line run simply ends when killed.
        /// </summary>
        private sealed class QuietLifetime : IHostLifetime
        {
            public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;

            public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
        }
    }

    internal static class Program
    {
        /// <summary>
        /// dotnet run --project stubs/VirtualAssistantApi -- --urls http://127.0.0.1:5080
        /// </summary>
        private static void Main(string[] args)
        {
            string url = "http://127.0.0.1:5080";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--urls" && i + 1 < args.Length)
                {
                    url = args[i + 1];
                }
                else if (args[i].StartsWith("--urls=", StringComparison.Ordinal))
                {
                    url = args[i].Substring("--urls=".Length);
                }
            }
            ApiServer server = ApiServer.Start(url);
            Console.WriteLine("Virtual assistant API stand-in listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
