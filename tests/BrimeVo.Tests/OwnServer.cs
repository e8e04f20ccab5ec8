/*
 * Runs a local HTTP server for one test. The constructor finds a free port, starts listening,
 * points BRIMEVO_SERVER at it and serves requests in a background loop through the given answer
 * function. Dispose closes the listener and sets the variable back to TestApp.ClosedServer.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace BrimeVo.Tests
{
    // A listener of the test's own on 127.0.0.1 that answers the app's requests; BRIMEVO_SERVER points at it while it runs.
    public sealed class OwnServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public OwnServer(Func<HttpListenerRequest, string, (int Status, string Body)> answer)
        {
            // Binding port 0 lets the OS pick a free port; the probe is stopped at once so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Environment.SetEnvironmentVariable("BRIMEVO_SERVER", $"http://127.0.0.1:{port}");
            Task.Run(async () =>
            {
                // Requests are served one after another; answer gets the request and its body and
                // returns the status and text.
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                    var (status, text) = answer(context.Request, body);
                    context.Response.StatusCode = status;
                    // Disposing the writer closes the output stream, which finishes the response.
                    using (var writer = new StreamWriter(context.Response.OutputStream))
                        await writer.WriteAsync(text);
                }
            });
        }

        public void Dispose()
        {
            listener.Close();
            Environment.SetEnvironmentVariable("BRIMEVO_SERVER", TestApp.ClosedServer);
        }
    }
}
