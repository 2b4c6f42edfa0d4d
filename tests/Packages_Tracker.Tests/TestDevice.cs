using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;

namespace Packages_Tracker.Tests
{
    /// <summary>
    /// Points the device's data folder at a fresh temporary folder before the app is touched,
    /// and answers HTTP requests as a carrier's server would, as a proxy on loopback.
    /// </summary>
    public static class TestDevice
    {
        [ModuleInitializer]
        internal static void Init()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pt-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("ANDROID_DATA_DIR", dir);
            Environment.SetEnvironmentVariable("ANDROID_NETWORK", "on");
        }

        /// <summary>Serves body to every request through the proxy; returns the requested URLs.</summary>
        public static List<string> ServeAsProxy(string body)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var requested = new List<string>();
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    using TcpClient client = await listener.AcceptTcpClientAsync();
                    using NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string line = await reader.ReadLineAsync();
                    lock (requested) requested.Add(line?.Split(' ')[1]);
                    while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                    byte[] content = Encoding.UTF8.GetBytes(body);
                    byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n");
                    await stream.WriteAsync(head);
                    await stream.WriteAsync(content);
                }
            });
            return requested;
        }
    }
}
