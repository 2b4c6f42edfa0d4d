using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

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
            // The tests' certificate authority is trusted in this run's own home, not the user's.
            Environment.SetEnvironmentVariable("HOME", dir);
            Environment.SetEnvironmentVariable("ANDROID_NETWORK", "on");
        }

        private static readonly Lazy<Thread> uiThread = new Lazy<Thread>(() =>
        {
            var thread = new Thread(() => Android.StandIn.Device.MainLoop.Run(CancellationToken.None)) { IsBackground = true };
            thread.Start();
            return thread;
        });

        /// <summary>Runs action on the device's UI thread, as the app's own code runs, and gives its result.</summary>
        public static Task<T> OnUi<T>(Func<Task<T>> action)
        {
            _ = uiThread.Value;
            var result = new TaskCompletionSource<T>();
            Android.StandIn.Device.MainLoop.Post(async _ =>
            {
                try { result.SetResult(await action()); }
                catch (Exception e) { result.SetException(e); }
            }, null);
            return result.Task;
        }

        /// <summary>Waits (up to 5 s) until condition, read on the UI thread, holds.</summary>
        public static async Task<bool> WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100; i++)
            {
                if (await OnUi(() => Task.FromResult(condition())))
                    return true;
                await Task.Delay(50);
            }
            return false;
        }

        /// <summary>Starts the app afresh as Android does and gives the screen as the device prints it.</summary>
        public static async Task<string> StartApp()
        {
            await OnUi(() =>
            {
                Android.StandIn.Device.Activities.Clear();
                Android.StandIn.Device.Dialogs.Clear();
                Android.StandIn.Device.Toasts.Clear();
                App.deliverCollection = null; // a new process reads the list from the store
                Android.StandIn.Device.Launch(typeof(MainActivity));
                return Task.FromResult(0);
            });
            return await Screen();
        }

        /// <summary>Types device commands one by one and gives the screen after the last.</summary>
        public static async Task<string> Type(params string[] commands)
        {
            foreach (string command in commands)
                await OnUi(() => { DeviceHost.Commands.Execute(command); return Task.FromResult(0); });
            return await Screen();
        }

        /// <summary>
        /// The screen once the app's work has settled (two prints 100 ms apart agree; 3 s at most),
        /// with the toasts shown meanwhile (a print shows a toast once).
        /// </summary>
        public static async Task<string> Screen()
        {
            string last = null, toasts = "";
            for (int i = 0; i < 30; i++)
            {
                await Task.Delay(100);
                var lines = (await OnUi(() => Task.FromResult(DeviceHost.Screen.Print()))).Split('\n');
                toasts += string.Concat(lines.Where(l => l.StartsWith("== toast")).Select(l => l + "\n"));
                string now = string.Join("\n", lines.Where(l => !l.StartsWith("== toast")));
                if (now == last)
                    break;
                last = now;
            }
            return last + toasts;
        }

        private static readonly Lazy<X509Certificate2> authority = new Lazy<X509Certificate2>(() =>
        {
            var request = new CertificateRequest("CN=Packages Tracker tests", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            X509Certificate2 ca = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(X509CertificateLoader.LoadCertificate(ca.Export(X509ContentType.Cert)));
            return ca;
        });

        /// <summary>A certificate for host signed by the tests' own authority, which this run trusts.</summary>
        private static X509Certificate2 CertificateFor(string host)
        {
            var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName(host);
            request.CertificateExtensions.Add(names.Build());
            X509Certificate2 certificate = request.Create(authority.Value, DateTimeOffset.Now.AddHours(-1), DateTimeOffset.Now.AddHours(1), Guid.NewGuid().ToByteArray()).CopyWithPrivateKey(key);
            return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
        }

        /// <summary>
        /// Serves body to every request through the proxy, http and https (CONNECT) alike, as a
        /// carrier's or shop's server would; returns the requested URLs (heads, when given, gets each request's head and body).
        /// </summary>
        public static List<string> ServeAsProxy(string body, List<string> heads = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var requested = new List<string>();
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(async () =>
                    {
                        using (client)
                        {
                            Stream stream = client.GetStream();
                            string head = await ReadHead(stream), url = head.Split(' ')[1];
                            if (!url.StartsWith("http"))
                            {
                                string host = url.Split(':')[0];
                                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
                                var tls = new SslStream(stream);
                                await tls.AuthenticateAsServerAsync(CertificateFor(host));
                                stream = tls;
                                head = await ReadHead(stream);
                                url = "https://" + host + head.Split(' ')[1];
                            }
                            var length = Regex.Match(head, "Content-Length: *(\\d+)", RegexOptions.IgnoreCase);
                            byte[] sent = new byte[length.Success ? int.Parse(length.Groups[1].Value) : 0];
                            await stream.ReadExactlyAsync(sent);
                            head += Encoding.UTF8.GetString(sent);
                            lock (requested) { requested.Add(url); heads?.Add(head); }
                            byte[] content = Encoding.UTF8.GetBytes(body);
                            await stream.WriteAsync(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n"));
                            await stream.WriteAsync(content);
                        }
                    });
                }
            });
            return requested;
        }

        /// <summary>Reads a request's head (byte by byte, so nothing past it is taken).</summary>
        private static async Task<string> ReadHead(Stream stream)
        {
            var head = new StringBuilder();
            var one = new byte[1];
            while (!head.ToString().EndsWith("\r\n\r\n") && await stream.ReadAsync(one) == 1)
                head.Append((char)one[0]);
            return head.ToString();
        }
    }
}
