using System;
using System.Threading.Tasks;
using Classes;
using Microsoft.Identity.Client;
using Packages_Tracker.Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The app's sync and backup state: the sync file of this device, the turn of the periodic sync,
    /// the sign-in clients of OneDrive and Google Drive and the logs mailed from the sync settings.
    /// </summary>
    public static partial class App
    {
        /// <summary>The sync file of this device; its Syncing change shows the toolbar icon.</summary>
        public static ClaseSync syncState;

        /// <summary>A sync pass is running.</summary>
        public static bool isSyncing = false;

        /// <summary>One periodic sync pass at a time; the caller releases it after each tick.</summary>
        public static AsyncSemaphore syncSemaphore = new AsyncSemaphore(1, 1);

        /// <summary>Error texts of the last sync restore and of the last backup or restore.</summary>
        public static string errorSyncResult = string.Empty;
        public static string errorBackupResult = string.Empty;

        /// <summary>Request code of the Google sign-in activity.</summary>
        public const int RC_SIGN_IN = 9001;

        /// <summary>
        /// The app's id in the Microsoft identity platform; the redirect URI "msal{CLIENT_ID}://auth"
        /// is built from it. No app is registered for this build, so it is the empty id.
        /// </summary>
        public const string CLIENT_ID = "00000000-0000-0000-0000-000000000000";

        /// <summary>The Microsoft sign-in client (built by ClaseRestore or on first use).</summary>
        public static IPublicClientApplication PCA;

        /// <summary>The activity the interactive Microsoft sign-in opens from.</summary>
        public static Android.App.Activity AuthUIParent;

        private static ClaseGDrive mGDriveClient;

        /// <summary>The Google Drive client, made on first use (it reads its ids from the current activity).</summary>
        public static ClaseGDrive gDriveClient => mGDriveClient ??= new ClaseGDrive();

        /// <summary>
        /// Waits for the sync turn. With skipIfSyncing, false when a sync pass is already running.
        /// The turn is taken either way: the caller releases syncSemaphore.
        /// </summary>
        public static async Task<bool> WaitForSync(bool skipIfSyncing)
        {
            await syncSemaphore.WaitAsync();
            return !(skipIfSyncing && isSyncing);
        }

        /// <summary>The text of an area's log, empty when nothing was logged.</summary>
        public static string GetLog(errorSB area)
        {
            lock (errorLogs)
            {
                return errorLogs.TryGetValue(area, out var sb) ? sb.ToString() : string.Empty;
            }
        }

        public static bool IsEmptyLog(errorSB area) => string.IsNullOrEmpty(GetLog(area));
    }
}
