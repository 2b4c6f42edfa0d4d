using System;
using System.IO;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The app's shared state: its settings, the store's file, the culture and the user agent the
    /// carriers send.
    /// </summary>
    public static partial class App
    {
        public static Settings settings = new Settings(Android.App.Application.Context);

        /// <summary>The user agent every carrier request sends.</summary>
        public static string agent = "Mozilla/5.0 (Linux; Android 13) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Mobile Safari/537.36";

        /// <summary>The device's culture name ("es-ES"); carriers read its language from the first two letters.</summary>
        public static string currentCulture = System.Globalization.CultureInfo.CurrentCulture.Name.Length >= 2
            ? System.Globalization.CultureInfo.CurrentCulture.Name : "en-US";

        /// <summary>The store's file, in the app's data folder.</summary>
        public static string dbPath = Path.Combine(Android.Content.Context.DataDir, "delivers.db");

        public static bool isCreatingDB = false;

        /// <summary>The activity on screen, which the carriers' web and captcha dialogs are shown over.</summary>
        public static Android.App.Activity currentActivity;

        /// <summary>The app's fonts.</summary>
        public static Android.Graphics.Typeface mFont, mFontBold;

        /// <summary>Only one web dialog of a carrier is on screen at a time.</summary>
        public static AsyncSemaphore DialogPackageWebSemaphore = new AsyncSemaphore(1, 1);

        /// <summary>Creates the store's file in the data folder when it is missing and points dbPath at it.</summary>
        public static void CreateDBFile(string fileName)
        {
            dbPath = Path.Combine(Android.Content.Context.DataDir, fileName);
            if (!File.Exists(dbPath))
            {
                File.Create(dbPath).Dispose();
            }
        }
    }
}
