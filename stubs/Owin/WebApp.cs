// Stand-in for Microsoft.Owin.Hosting.WebApp and its HttpListener host (not served here):
// runs the startup class's Configuration(IAppBuilder), listens with System.Net.HttpListener and
// hands each request, headers and body included, to the HttpMessageHandler the startup registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        public static IDisposable Start<TStartup>(StartOptions options)
        {
            var builder = new AppBuilder();
            var startup = Activator.CreateInstance(typeof(TStartup));
            var configure = typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) });
            if (configure == null)
                throw new MissingMethodException(typeof(TStartup).FullName, "Configuration");
            configure.Invoke(startup, new object[] { builder });
            if (builder.Handler == null)
                throw new InvalidOperationException("The startup class registered no request handler.");

            var host = new ListenerHost(builder.Handler, options.Urls);
            host.Start();
            return host;
        }

        private class AppBuilder : IAppBuilder
        {
            public HttpMessageHandler Handler { get; private set; }

            /// <summary>
            /// Only an HttpMessageHandler is taken here, and each call replaces the one before, so
            /// the last Use wins; Katana's builder also takes other middleware forms and chains
            /// every registration into one pipeline.
            /// </summary>
            public IAppBuilder Use(object middleware, params object[] args)
            {
                var handler = middleware as HttpMessageHandler;
                if (handler == null)
                    throw new NotSupportedException("Only HttpMessageHandler middleware is supported.");
                Handler = handler;
                return this;
            }
        }

        private class ListenerHost : IDisposable
        {
            private readonly HttpListener m_listener = new HttpListener();
            private readonly HttpMessageInvoker m_invoker;

            public ListenerHost(HttpMessageHandler handler, IEnumerable<string> urls)
            {
                m_invoker = new HttpMessageInvoker(handler, true);
                foreach (var url in urls)
                    m_listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            }

            public void Start()
            {
                m_listener.Start();
                Task.Run(Listen);
            }

            private async Task Listen()
            {
                while (m_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await m_listener.GetContextAsync().ConfigureAwait(false);
                    }
                    catch (Exception) when (!m_listener.IsListening)
                    {
                        return;
                    }
                    catch (HttpListenerException)
                    {
                        continue;
                    }
                    var _ = Task.Run(() => Handle(context));
                }
            }

            private async Task Handle(HttpListenerContext context)
            {
                var response = context.Response;
                try
                {
                    using (var request = ToRequestMessage(context.Request))
                    using (var result = await m_invoker.SendAsync(request, CancellationToken.None).ConfigureAwait(false))
                    {
                        await WriteResponse(result, response).ConfigureAwait(false);
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        response.StatusCode = (int)HttpStatusCode.InternalServerError;
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
                finally
                {
                    try
                    {
                        response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            private static HttpRequestMessage ToRequestMessage(HttpListenerRequest req)
            {
                var msg = new HttpRequestMessage(new HttpMethod(req.HttpMethod), req.Url);
                // The whole request body is copied into memory before the handler runs, where
                // Katana's host hands it on as a stream.
                var body = new MemoryStream();
                if (req.HasEntityBody)
                    req.InputStream.CopyTo(body);
                body.Position = 0;
                msg.Content = new StreamContent(body);

                foreach (var name in req.Headers.AllKeys)
                {
                    var values = req.Headers.GetValues(name);
                    if (!msg.Headers.TryAddWithoutValidation(name, values))
                        msg.Content.Headers.TryAddWithoutValidation(name, values);
                }
                return msg;
            }

            private static async Task WriteResponse(HttpResponseMessage result, HttpListenerResponse response)
            {
                response.StatusCode = (int)result.StatusCode;
                if (result.ReasonPhrase != null)
                    response.StatusDescription = result.ReasonPhrase;

                var headers = result.Headers.AsEnumerable();
                if (result.Content != null)
                    headers = headers.Concat(result.Content.Headers);
                foreach (var header in headers)
                {
                    if (header.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) ||
                        header.Key.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        response.ContentType = string.Join(", ", header.Value);
                    else
                        response.Headers.Add(header.Key, string.Join(", ", header.Value));
                }

                if (result.Content == null)
                {
                    response.ContentLength64 = 0;
                    return;
                }
                // The whole response body is buffered and its length set from the byte count,
                // rather than streamed to the client as Katana's host does.
                var bytes = await result.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                response.ContentLength64 = bytes.Length;
                await response.OutputStream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
            }

            public void Dispose()
            {
                if (m_listener.IsListening)
                    m_listener.Stop();
                m_listener.Close();
                m_invoker.Dispose();
            }
        }
    }
}
