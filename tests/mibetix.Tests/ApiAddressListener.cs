using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace mibetix.Tests
{
    /// <summary>
    /// A listener on this machine that the API address (MIBETIX_API_DOMAIN) points at while it lives, for code that
    /// makes its own HttpClient to that address (the guide pop-ups' GuideMethods classes). Each request is kept in
    /// Sent and answered with the JSON that reply gives for its path.
    /// </summary>
    public sealed class ApiAddressListener : IDisposable
    {
        private readonly HttpListener listener = new();
        private readonly string before = Environment.GetEnvironmentVariable("MIBETIX_API_DOMAIN");

        public ConcurrentQueue<(string Path, string Body)> Sent { get; } = new();

        public ApiAddressListener(Func<string, string> reply)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var hc = await listener.GetContextAsync();
                    string path = hc.Request.Url.AbsolutePath;
                    Sent.Enqueue((path, new StreamReader(hc.Request.InputStream).ReadToEnd()));
                    var b = Encoding.UTF8.GetBytes(reply(path));
                    hc.Response.ContentType = "application/json";
                    hc.Response.OutputStream.Write(b);
                    hc.Response.Close();
                }
            });
            Environment.SetEnvironmentVariable("MIBETIX_API_DOMAIN", $"http://127.0.0.1:{port}/");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MIBETIX_API_DOMAIN", before);
            listener.Stop();
        }
    }
}
