using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// Backup, restore and sync of the app's data, one set of calls per cloud service: OneDrive
    /// through ClaseOneDrive, Google Drive through App.gDriveClient. The sync calls (UploadSync,
    /// UploadFile, DownloadFile, DownloadAllSync) do nothing for a service the user is not signed in to.
    /// </summary>
    public static class ClaseBackupSync
    {
        private static readonly ClaseOneDrive oneDriveClient = new ClaseOneDrive();

        private static readonly Dictionary<SyncProvider, string> users = new Dictionary<SyncProvider, string>();
        private static readonly Dictionary<SyncProvider, string> emails = new Dictionary<SyncProvider, string>();

        /// <summary>Starts the interactive sign-in; Google's answer comes to the fragment's OnActivityResult.</summary>
        public static void Login(SyncProvider syncProvider, Android.App.Activity activity, SettingsSyncFragment fragment = null)
        {
            if (syncProvider == SyncProvider.GDrive)
            {
                App.gDriveClient.Login(activity, fragment);
            }
            else
            {
                _ = LoginAsync(syncProvider);
            }
        }

        /// <summary>Signs in with the stored account; a failure sets IsError and is logged.</summary>
        public static async Task<bool> LoginAsync(SyncProvider syncProvider)
        {
            bool result;
            if (syncProvider == SyncProvider.OneDrive)
            {
                result = await oneDriveClient.LoginAsync();
            }
            else
            {
                result = await App.gDriveClient.LoginAsync();
                App.gDriveClient.isError = !result;
            }
            App.AddToLog(App.errorSB.Sync, result ? App.errorType.INFO : App.errorType.ERROR, "LoginAsync " + syncProvider + ": " + result, true, true);
            return result;
        }

        public static async Task LogOut(SyncProvider syncProvider)
        {
            if (syncProvider == SyncProvider.OneDrive)
            {
                await oneDriveClient.LogOut();
            }
            else
            {
                App.gDriveClient.Logout();
                App.settings.gdriveLogin = false;
            }
        }

        public static void RemoveAllTokenFromVault(SyncProvider syncProvider)
        {
            if (syncProvider == SyncProvider.OneDrive)
            {
                oneDriveClient.RemoveAllTokenFromVault();
            }
            else
            {
                App.gDriveClient.RemoveAllTokenFromVault();
            }
        }

        public static async Task GetUserDetails(SyncProvider syncProvider)
        {
            if (syncProvider == SyncProvider.OneDrive)
            {
                await oneDriveClient.GetUserDetails();
            }
            else
            {
                App.gDriveClient.RequestUserNameEmail();
            }
        }

        /// <summary>Google Drive: the server auth code the access token is asked with.</summary>
        public static void SetAuthCode(SyncProvider syncProvider, string authCode)
        {
            if (syncProvider == SyncProvider.GDrive)
            {
                App.gDriveClient.AuthCode = authCode;
            }
        }

        /// <summary>Google Drive: exchanges the auth code for the access token.</summary>
        public static async Task<bool> RequestAccessToken(SyncProvider syncProvider)
        {
            return syncProvider == SyncProvider.GDrive ? await LoginAsync(syncProvider) : false;
        }

        public static void SetUser(SyncProvider syncProvider, string user) => users[syncProvider] = user;
        public static void SetEmail(SyncProvider syncProvider, string email) => emails[syncProvider] = email;
        public static string User(SyncProvider syncProvider) => users.TryGetValue(syncProvider, out var user) ? user : string.Empty;
        public static string Email(SyncProvider syncProvider) => emails.TryGetValue(syncProvider, out var email) ? email : string.Empty;

        /// <summary>Automatic backup is on for the service.</summary>
        public static bool AutomaticBackup(SyncProvider syncProvider)
        {
            return syncProvider == SyncProvider.OneDrive ? App.settings.onedriveAutomaticBackup : App.settings.gdriveAutomaticBackup;
        }

        /// <summary>The time of the last backup as stored, "-" when there was none.</summary>
        public static string LastBackup(SyncProvider syncProvider)
        {
            string last = syncProvider == SyncProvider.OneDrive ? App.settings.onedriveLastBackup : App.settings.gdriveLastBackup;
            return string.IsNullOrEmpty(last) ? "-" : last;
        }

        public static void SetLastBackup(SyncProvider syncProvider, string date)
        {
            if (syncProvider == SyncProvider.OneDrive)
            {
                App.settings.onedriveLastBackup = date;
            }
            else
            {
                App.settings.gdriveLastBackup = date;
            }
        }

        /// <summary>Sync between devices is on for the service.</summary>
        public static bool SyncDevices(SyncProvider syncProvider)
        {
            return syncProvider == SyncProvider.OneDrive ? App.settings.onedriveSyncDevices : App.settings.gdriveSyncDevices;
        }

        /// <summary>Sync between devices is on for any service.</summary>
        public static bool SyncDevices() => SyncDevices(SyncProvider.OneDrive) || SyncDevices(SyncProvider.GDrive);

        /// <summary>The user is signed in to the service.</summary>
        public static bool IsLoginSettings(SyncProvider syncProvider)
        {
            return syncProvider == SyncProvider.OneDrive ? App.settings.onedriveLogin : App.settings.gdriveLogin;
        }

        public static bool IsLoginSettings() => IsLoginSettings(SyncProvider.OneDrive) || IsLoginSettings(SyncProvider.GDrive);

        /// <summary>The last sign-in to a service the user is signed in to failed.</summary>
        public static bool IsError()
        {
            return (IsLoginSettings(SyncProvider.OneDrive) && oneDriveClient.isError) ||
                (IsLoginSettings(SyncProvider.GDrive) && App.gDriveClient.isError);
        }

        /// <summary>Google Drive first signs in with the stored account: its client has no token until LoginAsync.</summary>
        public static async Task<bool> DoBackup(SyncProvider syncProvider)
        {
            await SignInGD(syncProvider);
            return syncProvider == SyncProvider.OneDrive ? await oneDriveClient.DoBackup() : await App.gDriveClient.DoBackup();
        }

        /// <summary>The dates of the service's backups.</summary>
        public static async Task<List<string>> ListBackups(SyncProvider syncProvider)
        {
            await SignInGD(syncProvider);
            return syncProvider == SyncProvider.OneDrive ? await oneDriveClient.ListBackups() : await App.gDriveClient.ListBackups();
        }

        /// <summary>Stores the backup of that date (a date ListBackups gave).</summary>
        public static async Task<bool> RestoreBackup(SyncProvider syncProvider, string date)
        {
            await SignInGD(syncProvider);
            return syncProvider == SyncProvider.OneDrive ? await oneDriveClient.RestoreBackup(date) : await App.gDriveClient.RestoreBackup(date);
        }

        /// <summary>Carries out the sync's instructions on the service, then uploads the sync file.</summary>
        public static async Task<string> UploadSync(SyncProvider syncProvider, ClaseSync syncFile)
        {
            if (!IsLoginSettings(syncProvider))
            {
                return "";
            }
            return syncProvider == SyncProvider.OneDrive ? await oneDriveClient.UploadSync(syncFile) : await App.gDriveClient.UploadSync(syncFile);
        }

        /// <summary>Uploads a file ("sync" or the packages) to a folder ("sync").</summary>
        public static async Task<bool> UploadFile(SyncProvider syncProvider, string fileName, string path)
        {
            if (!IsLoginSettings(syncProvider))
            {
                return false;
            }
            return syncProvider == SyncProvider.OneDrive ? await oneDriveClient.UploadFile(fileName, path) : await App.gDriveClient.UploadFile(fileName, PrefixGD(path));
        }

        /// <summary>The text of a file of a folder, empty when the user is not signed in to the service.</summary>
        public static async Task<string> DownloadFile(SyncProvider syncProvider, string fileName, string path)
        {
            if (!IsLoginSettings(syncProvider))
            {
                return string.Empty;
            }
            return syncProvider == SyncProvider.OneDrive ? await oneDriveClient.DownloadFile(fileName, path) : await App.gDriveClient.DownloadFile(PrefixGD(path) + fileName);
        }

        /// <summary>Downloads and stores every sync file of the service.</summary>
        public static async Task DownloadAllSync(SyncProvider syncProvider)
        {
            if (!IsLoginSettings(syncProvider))
            {
                return;
            }
            if (syncProvider == SyncProvider.OneDrive)
            {
                await oneDriveClient.DownloadAllSync();
            }
            else
            {
                await App.gDriveClient.DownloadAllSync();
            }
        }

        private static async Task SignInGD(SyncProvider syncProvider)
        {
            if (syncProvider == SyncProvider.GDrive)
            {
                await LoginAsync(syncProvider);
            }
        }

        /// <summary>Google Drive's app folder is flat: the folder "sync" is the name prefix "SYNC-".</summary>
        private static string PrefixGD(string path) => path.ToUpperInvariant() + "-";
    }
}
