using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Classes;
using Microsoft.Graph;
using Microsoft.Identity.Client;
using Microsoft.Kiota.Abstractions.Authentication;

namespace Packages_Tracker
{
    /// <summary>
    /// Signs in to the user's Microsoft account (MSAL) and moves the app's data files in the
    /// OneDrive app folder (Microsoft Graph): backups in "backup/&lt;date&gt;/", the sync files in
    /// "sync/".
    /// </summary>
    public class ClaseOneDrive
    {
        /// <summary>The last sign-in failed.</summary>
        public bool isError = false;

        private static readonly string[] Scopes = { "User.Read", "Files.ReadWrite.AppFolder" };

        /// <summary>The files copied by DoBackup and read back by RestoreBackup.</summary>
        private readonly string[] fileNames = { "delivers.ptfx" };

        private GraphServiceClient graphClient;
        private string driveId;
        private string appFolderId;

        /// <summary>The sign-in client, built once; the redirect URI is the msal scheme of CLIENT_ID.</summary>
        private static IPublicClientApplication PCA => App.PCA ??= PublicClientApplicationBuilder.Create(App.CLIENT_ID)
                                                                       .WithRedirectUri($"msal{App.CLIENT_ID}://auth")
                                                                       .Build();

        /// <summary>Graph client whose requests carry a token of the stored account.</summary>
        private GraphServiceClient Graph => graphClient ??= new GraphServiceClient(new BaseBearerTokenAuthenticationProvider(new TokenProvider(GetTokenAsync, Scopes)));

        private async Task<string> GetTokenAsync(string[] scopes)
        {
            var account = await PCA.GetAccountAsync(App.settings.onedriveStoredAccountKey);
            return (await PCA.AcquireTokenSilent(scopes, account).ExecuteAsync()).AccessToken;
        }

        /// <summary>
        /// Signs in silently with the stored account, else interactively from App.AuthUIParent.
        /// On success the account is stored and onedriveLogin set; a failure is logged.
        /// </summary>
        public async Task<bool> LoginAsync()
        {
            try
            {
                AuthenticationResult result;
                try
                {
                    var account = string.IsNullOrEmpty(App.settings.onedriveStoredAccountKey) ? null : await PCA.GetAccountAsync(App.settings.onedriveStoredAccountKey);
                    result = await PCA.AcquireTokenSilent(Scopes, account).ExecuteAsync();
                }
                catch (MsalUiRequiredException)
                {
                    result = await PCA.AcquireTokenInteractive(Scopes).WithParentActivityOrWindow(App.AuthUIParent).ExecuteAsync();
                }
                App.settings.onedriveStoredAccountKey = result.Account.HomeAccountId.Identifier;
                App.settings.onedriveLogin = true;
                isError = false;
                return true;
            }
            catch (Exception ex)
            {
                isError = true;
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, "LoginAsync Error OD: " + ex.ToString(), true, true);
                return false;
            }
        }

        /// <summary>Signs the stored account out of this app and forgets it.</summary>
        public async Task LogOut()
        {
            try
            {
                foreach (var account in await PCA.GetAccountsAsync())
                {
                    await PCA.RemoveAsync(account);
                }
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, "LogOut Error OD: " + ex.ToString(), true, true);
            }
            RemoveAllTokenFromVault();
            App.settings.onedriveLogin = false;
            graphClient = null;
            driveId = appFolderId = null;
        }

        /// <summary>Forgets the stored account, so the next sign-in asks the user.</summary>
        public void RemoveAllTokenFromVault()
        {
            App.settings.onedriveStoredAccountKey = string.Empty;
        }

        /// <summary>Stores the name and e-mail of the signed-in user.</summary>
        public async Task GetUserDetails()
        {
            try
            {
                var me = await Graph.Me.GetAsync();
                ClaseBackupSync.SetUser(SyncProvider.OneDrive, me.DisplayName);
                ClaseBackupSync.SetEmail(SyncProvider.OneDrive, me.Mail ?? me.UserPrincipalName);
                App.settings.onedriveUser = ClaseBackupSync.User(SyncProvider.OneDrive);
                App.settings.onedriveEmail = ClaseBackupSync.Email(SyncProvider.OneDrive);
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, "GetUserDetails Error OD: " + ex.ToString(), true, true);
            }
        }

        /// <summary>The item at a path of the app folder ("sync/sync", "backup/&lt;date&gt;/delivers.ptfx").</summary>
        private async Task<CustomDriveItemItemRequestBuilder> ItemAsync(string path)
        {
            if (appFolderId == null)
            {
                driveId = (await Graph.Me.Drive.GetAsync()).Id;
                appFolderId = (await Graph.Drives[driveId].Special["approot"].GetAsync()).Id;
            }
            return Graph.Drives[driveId].Items[appFolderId].ItemWithPath(path);
        }

        /// <summary>Writes text to a file of the app folder, replacing it.</summary>
        private async Task UploadFileOD(string path, string data)
        {
            using var stream = new MemoryStream(Encoding.UTF8.GetBytes(data));
            await (await ItemAsync(path)).Content.PutAsync(stream);
        }

        /// <summary>The text of a file of the app folder.</summary>
        private async Task<string> DownloadFileOD(string path)
        {
            using var stream = await (await ItemAsync(path)).Content.GetAsync();
            using var reader = new StreamReader(stream);
            return await reader.ReadToEndAsync();
        }

        /// <summary>The names of the items in a folder of the app folder.</summary>
        private async Task<List<string>> ListFolderOD(string path)
        {
            var children = await (await ItemAsync(path)).Children.GetAsync();
            return children?.Value?.Select(i => i.Name).ToList() ?? new List<string>();
        }

        /// <summary>
        /// The file name "sync" uploads the stored sync file, any other the packages, to
        /// path/fileName. No network or no data returns false.
        /// </summary>
        public async Task<bool> UploadFile(string fileName, string path)
        {
            try
            {
                if (!NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "UploadFile Error OD: No Network", true, true);
                    return false;
                }
                string dataFile = fileName == "sync"
                    ? global::Classes.IO.LoadDataToString(global::Classes.IO.IOFileTypes.Sync, null, null)
                    : global::Classes.IO.LoadDataToString(global::Classes.IO.IOFileTypes.Delivers, App.deliverCollection.ToClaseDeliverTrackerCollection(), global::Classes.ClaseTrackersList.GetKnownTypes());
                if (string.IsNullOrEmpty(dataFile))
                {
                    return false;
                }
                await UploadFileOD(path + "/" + fileName, dataFile);
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "UploadFile OD: " + path + "/" + fileName, true, true);
                return true;
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, "UploadFile Error OD: " + ex.ToString(), true, true);
                return false;
            }
        }

        /// <summary>The text of path/fileName, null when it cannot be read.</summary>
        public async Task<string> DownloadFile(string fileName, string path)
        {
            try
            {
                if (!NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    return null;
                }
                return await DownloadFileOD(path + "/" + fileName);
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, "DownloadFile Error OD: " + fileName + " " + ex.ToString(), true, true);
                return null;
            }
        }

        /// <summary>Uploads the packages to "backup/&lt;date&gt;/".</summary>
        public async Task<bool> DoBackup()
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                App.AddToLog(App.errorSB.Backup, App.errorType.INFO, "(Error BC00 OD) - No network", true, true);
                return false;
            }
            string dateBackup = DateTime.Now.ToString("yyyy-MM-dd_HH.mm.ss");
            bool result = true;
            foreach (string filename in fileNames)
            {
                result = result && await UploadFile(filename, "backup/" + dateBackup);
                App.AddToLog(App.errorSB.Backup, App.errorType.INFO, "DoBackup OD: Result: " + result + " / backup/" + dateBackup + "/" + filename, true, true);
            }
            return result;
        }

        /// <summary>The dates of the backups, empty when they cannot be read.</summary>
        public async Task<List<string>> ListBackups()
        {
            try
            {
                if (NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    return await ListFolderOD("backup");
                }
                App.AddToLog(App.errorSB.Backup, App.errorType.INFO, "(Error LBC00 OD) - No network", true, true);
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Backup, App.errorType.ERROR, "(Error LBC01 OD) - " + ex.ToString(), true, true);
            }
            return new List<string>();
        }

        /// <summary>
        /// Downloads every file of the backup of that date, then stores them; if one is missing,
        /// nothing is stored.
        /// </summary>
        public async Task<bool> RestoreBackup(string dateBackup)
        {
            try
            {
                if (!NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    App.AddToLog(App.errorSB.Backup, App.errorType.INFO, "(Error RBC00 OD) - No network", true, true);
                    return false;
                }
                List<OneDriveFile> fileList = new List<OneDriveFile>();
                foreach (string filename in fileNames)
                {
                    string dataFile = await DownloadFile(filename, "backup/" + dateBackup);
                    if (string.IsNullOrEmpty(dataFile))
                    {
                        App.AddToLog(App.errorSB.Backup, App.errorType.INFO, "(Error RBC02 OD) - " + filename, true, true);
                        return false;
                    }
                    fileList.Add(new OneDriveFile(filename, dataFile));
                }
                foreach (var file in fileList)
                {
                    global::Classes.IO.SaveDataFromString(file.Name.Contains("delivers") ? global::Classes.IO.IOFileTypes.Delivers : global::Classes.IO.IOFileTypes.Sync, file.Content);
                }
                return true;
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Backup, App.errorType.ERROR, "(Error RBC01 OD) - " + ex.ToString(), true, true);
                return false;
            }
        }

        /// <summary>
        /// Follows the instructions in order (UP uploads the file to "sync/", DEL removes it
        /// there), then uploads the sync file. Returns "" on success, or the error text.
        /// </summary>
        public async Task<string> UploadSync(global::Classes.ClaseSync syncFile)
        {
            try
            {
                bool result = true;
                foreach (var instruction in syncFile.Instructions)
                {
                    if (instruction.Instruction == "UP")
                    {
                        result = await UploadFile(instruction.File, "sync");
                    }
                    else if (instruction.Instruction == "DEL")
                    {
                        await (await ItemAsync("sync/" + instruction.File)).DeleteAsync();
                    }
                }
                if (result)
                {
                    await UploadFileOD("sync/sync", global::Classes.IO.LoadDataToString(global::Classes.IO.IOFileTypes.Sync, null, null));
                }
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "UploadSync OD: " + result + " / " + syncFile.InstructionsPrint(), true, true);
                return "";
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, "UploadSync Error OD: " + ex.ToString(), true, true);
                return "UploadSync Error: " + Environment.NewLine + ex.ToString();
            }
        }

        /// <summary>Downloads every file of "sync/" and stores them only if all were read.</summary>
        public async Task DownloadAllSync()
        {
            try
            {
                if (!NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    return;
                }
                List<OneDriveFile> fileList = new List<OneDriveFile>();
                foreach (string name in await ListFolderOD("sync"))
                {
                    string dataFile = await DownloadFile(name, "sync");
                    if (string.IsNullOrEmpty(dataFile))
                    {
                        return;
                    }
                    fileList.Add(new OneDriveFile(name, dataFile));
                }
                foreach (var file in fileList)
                {
                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "DownAll03 OD: " + file.Name, true, true);
                    global::Classes.IO.SaveDataFromString(file.Name.Contains("delivers") ? global::Classes.IO.IOFileTypes.Delivers : global::Classes.IO.IOFileTypes.Sync, file.Content);
                }
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, "DownloadAllSync Error OD: " + ex.ToString(), true, true);
            }
        }
    }
}
