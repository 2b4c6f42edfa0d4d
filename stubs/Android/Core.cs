// Stand-in for Mono.Android's Java.Lang.Object, Android.Content.Context, Android.App.Application and
// Android.Util.Log: the app's data folder is the device's files folder (ANDROID_DATA_DIR, else
// ~/.packages_tracker), logs go to standard error.
using System;
using System.IO;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        /// <summary>
        /// Handle is always zero and Dispose does nothing here, unlike Mono.Android, where an
        /// object wraps a Java peer reference that Dispose releases.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        public virtual void Dispose() { }
    }
}

namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";

        public static string DataDir
        {
            get
            {
                string dir = System.Environment.GetEnvironmentVariable("ANDROID_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".packages_tracker");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}

namespace Android.App
{
    public partial class Application : Android.Content.Context
    {
        public static Android.Content.Context Context { get; } = new Application();
    }
}

namespace Android.Util
{
    public static partial class Log
    {
        public static int Debug(string tag, string msg)
        {
            Console.Error.WriteLine(tag + ": " + msg);
            return 0;
        }
    }
}
