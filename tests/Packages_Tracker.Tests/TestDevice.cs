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
                App.deliverCollection = null;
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

        /// <summary>The screen once the UI thread has had a moment to finish its work.</summary>
        public static async Task<string> Screen()
        {
            await Task.Delay(150);
            return await OnUi(() => Task.FromResult(DeviceHost.Screen.Print()));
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
