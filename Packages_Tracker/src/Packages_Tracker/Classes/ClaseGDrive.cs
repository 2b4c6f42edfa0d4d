/*
 * Connects the app to the hidden app-data folder of the signed-in user's Google Drive and uses it
 * to sync files and keep dated backups. Google Sign-In supplies a server auth code. LoginAsync
 * turns that code, or a stored refresh token, into a bearer access token at the OAuth token
 * endpoint. The token, its encrypted copy and the refresh time are kept in App.settings, so
 * LoginAsync must succeed before any file call, because every HTTP helper reads the accessToken
 * field. The public sync and backup methods are built on private helpers that list the folder,
 * find files by exact name, and upload, download or delete them, with names prefixed "SYNC-" or
 * "BACKUP-<stamp>-".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Android.Content;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Api;
using Android.Gms.Common.Apis;
using AndroidX.Fragment.App;
using Classes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Packages_Tracker.Classes;
using static Android.Gms.Common.Apis.GoogleApiClient;
using static Android.Gms.Common.Apis.GoogleApiClient.Builder;

namespace Packages_Tracker.Classes
{
    /// <summary>
    /// Derives from Java.Lang.Object because a Java listener interface needs a Java peer object
    /// under Xamarin. SilentLogIn passes this instance as the connection-failed listener.
    /// </summary>
    public class ClaseGDrive: Java.Lang.Object, IOnConnectionFailedListener
    {
        public bool isError=false;

        /// <summary>
        /// The drive.appdata scope only grants access to the app's private folder. This is why
        /// listing uses spaces=appDataFolder and new files are created with parents set to
        /// appDataFolder.
        /// </summary>
        private const string Scope = "https://www.googleapis.com/auth/drive.appdata";
        /// <summary>
        /// LoginAsync posts both the refresh_token grant and the authorization_code grant to this
        /// endpoint.
        /// </summary>
        private const string TokenEndpoint = "https://www.googleapis.com/oauth2/v4/token";
        private bool isAuthorized = false;
        /// <summary>
        /// Assigned only by the interactive Login overload, so it stays null until that method has
        /// run on this instance.
        /// </summary>
        public GoogleSignInClient mGoogleSignInClient;
        /// <summary>
        /// The local files that DoBackup uploads and RestoreBackup fetches back. Each entry becomes
        /// the tail of a Drive name "BACKUP-&lt;stamp&gt;-&lt;entry&gt;", so an entry must contain
        /// no '-' for ListBackups to cut the stamp out correctly.
        /// </summary>
        private string[] fileNames = { "delivers.ptfx" };
        /// <summary>
        /// The in-memory bearer token. GetRequest, PostRequest, PutRequest, DeleteFileGD and
        /// RequestUserNameEmail read it each time they build a request, so it must already be set
        /// by LoginAsync when they run.
        /// </summary>
        private string accessToken = string.Empty;
        /// <summary>
        /// The one-time server auth code from Google Sign-In. It is only read by the
        /// authorization_code grant in LoginAsync.
        /// </summary>
        private string authCode = string.Empty;

        /// <summary>
        /// Loaded from resources here and reloaded by both sign-in methods. The client ID is also
        /// the key passed to IO.Encrypt and IO.Decrypt for the stored tokens, and the value of the
        /// "key" query parameter on Drive requests.
        /// </summary>
        private string gDriveClientID = string.Empty;
        private string gDriveClientSecret = string.Empty;

        /// <summary>
        /// The stored timestamp is parsed lazily on first read, not in the constructor. If the
        /// setting is empty, as after RemoveAllTokenFromVault or the settings page's sign-out, or
        /// cannot be parsed, the first read gives MinValue, so LoginAsync goes on to the token
        /// requests.
        /// </summary>
        private Lazy<DateTimeOffset> tokenLastAccess = new Lazy<DateTimeOffset>(() =>
        {
            // The format and InvariantCulture match the TokenLastAccess setter. The setter writes
            // UtcNow, so AssumeUniversal reads the text back as UTC. The format has minute
            // precision: a refresh at 10:00:59 is stored as 10:00, so after a restart the one-hour
            // reuse window ends up to 59 seconds sooner.
            return DateTimeOffset.TryParseExact(App.settings.gdriveTokenLastAccess, "MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTimeOffset parsed) ? parsed : DateTimeOffset.MinValue;
        });

        /// <summary>
        /// A single shared client that follows redirects. Only the refresh_token POST in LoginAsync
        /// uses it; every other request builds its own HttpClient.
        /// </summary>
        HttpClient httpClient = new HttpClient(new HttpClientHandler() { AllowAutoRedirect = true });

        /// <summary>
        /// Reads the resources of App.currentActivity, so that activity must be set before this
        /// object is constructed.
        /// </summary>
        public ClaseGDrive()
        {
            gDriveClientID = App.currentActivity.Resources.GetString(Resource.String.client_id_gdrive);
            gDriveClientSecret = App.currentActivity.Resources.GetString(Resource.String.client_secret_gdrive);
        }

        /// <summary>
        /// Determines if this client has authorized itself to talk to Google Drive on behalf of the logged in user
        /// </summary>
        public bool IsAuthorized { get => isAuthorized; set => isAuthorized = value; }

        /// <summary>
        /// Gets or sets the access token that this client will need to talk to GoogleDrive
        /// </summary>
        public string AccessToken
        {
            // Outside code can assign the token but cannot read it back through this property.
            private get { return accessToken; }
            set
            {
                // Every assignment through the property also persists an encrypted copy.
                // LoginAsync's reuse path writes the field directly, so that path leaves the
                // setting unchanged.
                accessToken = value;

                //Encriptamos los datos antes de guardarlos
                App.settings.gdriveStoredAccountAccessKey = global::Classes.IO.Encrypt(accessToken, gDriveClientID);
            }
        }

        /// <summary>
        /// Gets or sets the authcode that AccessToken uses to refresh itself when expired
        /// </summary>
        public string AuthCode { private get => authCode; set => authCode = value; }

        /// <summary>
        /// Gets or sets the datetime we last accessed GoogleDrive and refreshed the token, this saves on http calls when happening to refresh the token too often
        /// </summary>
        private DateTimeOffset TokenLastAccess
        {
            // Reading this forces the lazy parse of the stored setting, which gives MinValue if the
            // setting is empty or malformed.
            get { return tokenLastAccess.Value; }
            // Setting the value updates both the cached value and the persisted text, so later
            // reads in this instance never re-parse the setting.
            set
            {
                // Replacing the Lazy drops any value parsed earlier. The new Lazy holds the
                // assigned value, so the next read returns it exactly, with seconds intact.
                tokenLastAccess = new Lazy<DateTimeOffset>(() =>
                {
                    return value;
                });

                // The same format the lazy parser expects. Assigning MinValue writes text that
                // parses back to MinValue.
                App.settings.gdriveTokenLastAccess = value.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Login to Google Drive
        /// </summary>
        /// <param name="activity"></param>
        public void Login(Android.App.Activity activity, SettingsSyncFragment fragment = null)
        {
            // Reloads the client ID and secret from the activity passed in, rather than from
            // App.currentActivity as the constructor does.
            gDriveClientID = activity.Resources.GetString(Resource.String.client_id_gdrive);
            gDriveClientSecret = activity.Resources.GetString(Resource.String.client_secret_gdrive);

            // Passing true as the second argument of RequestServerAuthCode forces a code whose
            // exchange also returns a refresh token, which LoginAsync then stores. SilentLogIn
            // omits this flag.
            GoogleSignInOptions gso = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultSignIn)
                   .RequestProfile()
                   .RequestEmail()
                   .RequestServerAuthCode(gDriveClientID, true)
                   .RequestScopes(new Scope(Scope))
                   .Build();

            mGoogleSignInClient = GoogleSignIn.GetClient(activity, gso);
            var signInIntent = mGoogleSignInClient.SignInIntent;

            // With a fragment, the sign-in result comes back to that fragment's OnActivityResult,
            // otherwise to the activity's. In both cases it is tagged with App.RC_SIGN_IN so the
            // receiver can recognise it.
            if (fragment != null)
            {
                fragment.StartActivityForResult(signInIntent, App.RC_SIGN_IN);
            }
            else
            {
                activity.StartActivityForResult(signInIntent, App.RC_SIGN_IN);
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it or see its exceptions, and the bool from
        /// LoginAsync is discarded.
        /// </summary>
        public async void SilentLogIn(Android.App.Activity activity, SettingsSyncFragment fragment = null)
        {
            gDriveClientID = activity.Resources.GetString(Resource.String.client_id_gdrive);
            gDriveClientSecret = activity.Resources.GetString(Resource.String.client_secret_gdrive);

            GoogleSignInOptions gso = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultSignIn)
                   .RequestProfile()
                   .RequestEmail()
                   .RequestServerAuthCode(gDriveClientID)
                   .RequestScopes(new Scope(Scope))
                   .Build();

            // The activity is cast with 'as', so it must be a FragmentActivity or EnableAutoManage
            // gets null. Auto-manage ties the client's connection to the activity's lifecycle.
            GoogleApiClient googleClient = new GoogleApiClient.Builder(activity)
              .EnableAutoManage(activity as FragmentActivity, this)
              .AddOnConnectionFailedListener(this)
              .AddApi(Android.Gms.Auth.Api.Auth.GOOGLE_SIGN_IN_API, gso)
              .Build();

            // Silent sign-in reuses a previous sign-in without showing UI. The pending result may
            // already be complete when a cached account is available.
            var pendingResult = Android.Gms.Auth.Api.Auth.GoogleSignInApi.SilentSignIn(googleClient);

            if (pendingResult.IsDone)
            {
                // Get is only called once IsDone is true, so it returns the finished result
                // straight away.
                GoogleSignInResult result = (GoogleSignInResult)pendingResult.Get();
                // If sign-in failed, SignInAccount may be null and the token exchange is skipped.
                if (result?.SignInAccount != null)
                {
                    // Stores the fresh auth code first, because the authorization_code stage of
                    // LoginAsync reads AuthCode.
                    AuthCode = result.SignInAccount.ServerAuthCode;
                    await LoginAsync();
                }
            }
            else
            {
                // When the result is not ready yet, it is handed to OnResult later instead of
                // continuing in this method.
                var callback = new ResultCallback<GoogleSignInResult>(OnResult);
                pendingResult.SetResultCallback(callback);
            }
        }

        /// <summary>
        /// Logs us into GoogleDrive by either refreshing the token, or refreshing it
        /// </summary>
        public async void Login()
        {
            // A fire-and-forget wrapper: it is async void, so the caller gets no result and no
            // exception from LoginAsync.
            await LoginAsync();
        }


        /// <summary>
        /// Clears all the GDrive access token from the app
        /// </summary>
        public void Logout()
        {
            //We clear the gDrive global vars
            App.settings.gdriveTokenLastAccess = "";
            // These writes clear every persisted token setting. Later reads of the refresh key
            // decrypt whatever is left here.
            App.settings.gdriveStoredAccountAccessKey = "";
            App.settings.gdriveStoredAccountRefreshKey = "";
            App.settings.gdriveStoredAccountKey = "";

            // Going through the property resets the cached timestamp in this instance. It also
            // overwrites the setting cleared just above with the formatted MinValue, so the next
            // LoginAsync skips the reuse path.
            TokenLastAccess = DateTimeOffset.MinValue;
            IsAuthorized = false;
        }

        /// <summary>
        /// Unlike Logout, this clears only the persisted settings. The cached TokenLastAccess and
        /// IsAuthorized of this instance keep their current values, so a timestamp already read
        /// here can still allow the reuse path.
        /// </summary>
        public void RemoveAllTokenFromVault()
        {
            App.settings.gdriveTokenLastAccess = "";
            App.settings.gdriveStoredAccountAccessKey = "";
            App.settings.gdriveStoredAccountRefreshKey = "";
            App.settings.gdriveStoredAccountKey = "";
        }
        /// <summary>
        /// login to the Drive and determine if we need to refresh auth tokent
        /// first it determines if the access token is good, and if not it see if refreshing that token will do the job, if that doesnt work, it attempts to 
        /// grab the access token fresh by using the authcode
        /// </summary>
        /// <returns></returns>
        public async Task<bool> LoginAsync()
        {
            // LoginAsync tries three stages in order. First it reuses the stored token if it was
            // refreshed under 3600 seconds ago; for example, refreshed at 10:00 UTC, a call at
            // 10:59 reuses it and a call at 11:00 moves on. Next it tries the refresh_token grant,
            // and last the authorization_code grant. Any exception returns false.
            try
            {
                // Stays false unless one of the two token grants succeeds. It is the value
                // returned when the method reaches its end.
                bool ret = false;

                //If the token was refreshed less than an hour ago we reuse the stored access token
                if (DateTimeOffset.UtcNow < TokenLastAccess.AddSeconds(3600))
                {
                    //Descifra los datos antes de cargarlos
                    accessToken = global::Classes.IO.Decrypt(App.settings.gdriveStoredAccountAccessKey, gDriveClientID);
                    // Marks the client as authorized from the timestamp alone, with no network
                    // call to check that the token is still valid.
                    IsAuthorized = true;
                    return true;
                }
                //Descifra los datos antes de cargarlos
                var refreshToken = global::Classes.IO.Decrypt(App.settings.gdriveStoredAccountRefreshKey, gDriveClientID);

                //we attempt to use the refresh token
                if (!string.IsNullOrWhiteSpace(refreshToken))
                {
                    // The refresh_token grant, sent through the shared httpClient. The refresh
                    // token is the decrypted stored copy written by the authorization_code stage.
                    StringContent httpContent = new StringContent($"client_secret={gDriveClientSecret}&refresh_token={refreshToken}&client_id={gDriveClientID}&grant_type=refresh_token", Encoding.UTF8, "application/x-www-form-urlencoded");
                    HttpResponseMessage responseToken = await httpClient.PostAsync(TokenEndpoint, httpContent);
                    // The body is read before the status is checked. A non-success status lets
                    // control fall through to the authorization_code stage.
                    string strContResponseToken = await responseToken.Content.ReadAsStringAsync();

                    //the refresh token worked so we store the new access token
                    if (responseToken.IsSuccessStatusCode)
                    {
                        // Expects an access_token field. If it is missing, the ToString call
                        // throws and the outer catch returns false.
                        JObject data = JObject.Parse(strContResponseToken);
                        AccessToken = data["access_token"].ToString();
                        // Restarts the one-hour reuse window, both in this instance and in the
                        // persisted setting.
                        TokenLastAccess = DateTimeOffset.UtcNow;
                        ret = true;
                        IsAuthorized = true;
                        return true;
                    }
                }
                //the refreshtoken failed proceed with the authcode
                if (!ret)
                {
                    // The code exchange uses a new HttpClient, not the shared redirect-following
                    // one.
                    var client = new HttpClient();

                    // FormUrlEncodedContent encodes each pair for the form body. AuthCode is set
                    // by SilentLogIn or by whoever assigns the property after the interactive
                    // sign-in.
                    var parametersToken = new FormUrlEncodedContent(new[]{ new KeyValuePair<string, string>("grant_type", "authorization_code")  ,
                    new KeyValuePair<string, string>("client_id", gDriveClientID),
                    new KeyValuePair<string, string>("client_secret", gDriveClientSecret),
                    new KeyValuePair<string, string>("redirect_uri", ""),
                    new KeyValuePair<string, string>("code", AuthCode) });

                    var responseToken = await client.PostAsync(TokenEndpoint, parametersToken);
                    // On an error status nothing is stored and ret stays false.
                    if (responseToken.IsSuccessStatusCode)
                    {
                        string strContResponseToken = await responseToken.Content.ReadAsStringAsync();
                        if (strContResponseToken != null)
                        {
                            JObject data = JObject.Parse(strContResponseToken);

                            AccessToken = data["access_token"].ToString();
                            // This is the only place the refresh token is persisted. If the
                            // response has no refresh_token, the ToString call throws and the
                            // method returns false, but the access token assigned on the previous
                            // line stays stored.
                            App.settings.gdriveStoredAccountRefreshKey = global::Classes.IO.Encrypt(data["refresh_token"].ToString(), gDriveClientID);

                            TokenLastAccess = DateTimeOffset.UtcNow;
                            ret = true;
                            // IsAuthorized becomes true only on this path and the two earlier
                            // success paths. A failed login leaves its previous value unchanged.
                            IsAuthorized = true;
                        }
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Swallows every exception, including network, JSON and decryption failures, and
                // reports them only as false.
                return false;
            }
        }

        private void OnResult(GoogleSignInResult googleSignInResult)
        {
        }

        /// <summary>
        /// Gets the user email and name on authorization success
        /// </summary>
        public async void RequestUserNameEmail()
        {
            try
            {
                // Without a network nothing is changed, not even the settings.
                if (NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    // Calls the Drive "about" endpoint with the current bearer token. The response
                    // status is not checked, so an error body reaches JObject.Parse and fails at
                    // the missing "user" field.
                    string data = await (await new HttpClient()
                    {
                        DefaultRequestHeaders =
                        {
                            { "Authorization", "Bearer " + accessToken },
                            { "Accept", "application/json" }
                        }
                    }.GetAsync("https://www.googleapis.com/drive/v3/about?fields=*&key=" + gDriveClientID)).Content.ReadAsStringAsync();

                    if (data != null)
                    {
                        JObject jsonobj = JObject.Parse(data);

                        // The name and email go into ClaseBackupSync first, and the settings are
                        // then copied from it, so both places hold the same values.
                        ClaseBackupSync.SetUser(SyncProvider.GDrive, jsonobj["user"]["displayName"].ToString());
                        ClaseBackupSync.SetEmail(SyncProvider.GDrive, jsonobj["user"]["emailAddress"].ToString());

                        App.settings.gdriveUser = ClaseBackupSync.User(SyncProvider.GDrive);
                        App.settings.gdriveEmail = ClaseBackupSync.Email(SyncProvider.GDrive);
                    }
                }
            }
            catch
            {
                // On any failure, the settings are refreshed from whatever ClaseBackupSync already
                // holds.
                App.settings.gdriveUser = ClaseBackupSync.User(SyncProvider.GDrive);
                App.settings.gdriveEmail = ClaseBackupSync.Email(SyncProvider.GDrive);
            }

        }

        /// <summary>
        /// Returns the response body on a success status, and an empty string on an error status.
        /// Returns null only when there is no network.
        /// </summary>
        private async Task<string> GetRequest(string url)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                // Each call builds a new client carrying the accessToken value current at that
                // moment.
                var response = await new HttpClient()
                {
                    DefaultRequestHeaders =
                    {
                        { "Authorization", "Bearer " + accessToken },
                        { "Accept", "application/json" }
                    }
                }.GetAsync(url);
                // Callers that use string.IsNullOrEmpty treat this error result the same as no
                // network.
                if (!response.IsSuccessStatusCode)
                {
                    return string.Empty;
                }
                var content = response.Content;

                string data = null;
                using (var stream = await content.ReadAsStreamAsync())
                using (var reader = new StreamReader(stream))
                {
                    data = await reader.ReadToEndAsync();
                }

                return data;
            }
            return null;
        }

        /// <summary>
        /// Returns the response body, or null when there is no network or an exception occurs. The
        /// status code is not checked, so an error body is returned like a success. With
        /// getHeaderLocation set, it returns the Location header instead, which UploadFileGD uses
        /// as the resumable session URL.
        /// </summary>
        private async Task<string> PostRequest(string url, string data, string mediaType, bool getHeaderLocation = false)
        {
            try
            {
                if (NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    var client = new HttpClient();
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + accessToken);
                    client.DefaultRequestHeaders.Add("Accept", "application/json");

                    StringContent httpContent;
                    // With no media type, StringContent uses its default of text/plain in UTF-8.
                    if (!string.IsNullOrEmpty(mediaType))
                    {
                        httpContent = new StringContent(data, Encoding.UTF8, mediaType);
                    }
                    else
                    {
                        httpContent = new StringContent(data);
                    }

                    var response = await client.PostAsync(url, httpContent);
                    var content = response.Content;

                    if (!getHeaderLocation)
                    {
                        string text = null;
                        using (var stream = await content.ReadAsStreamAsync())
                        using (var reader = new StreamReader(stream))
                        {
                            text = await reader.ReadToEndAsync();
                        }
                        return text;
                    }
                    else
                    {
                        // If the response has no Location header, this throws and the catch
                        // returns null.
                        return response.Headers.Location.AbsoluteUri;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when there is no network or the status is not a success, and the body
        /// otherwise. UploadFileGD treats any non-null result, even an empty body, as a successful
        /// upload.
        /// </summary>
        private async Task<string> PutRequest(string url, string data, string mediaType)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                var client = new HttpClient();
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + accessToken);
                client.DefaultRequestHeaders.Add("Accept", "application/json");

                StringContent httpContent;
                if (!string.IsNullOrEmpty(mediaType))
                {
                    httpContent = new StringContent(data, Encoding.UTF8, mediaType);
                }
                else
                {
                    httpContent = new StringContent(data);
                }

                var response = await client.PutAsync(url, httpContent);
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }
                var content = response.Content;

                string text = null;
                using (var stream = await content.ReadAsStreamAsync())
                using (var reader = new StreamReader(stream))
                {
                    text = await reader.ReadToEndAsync();
                }
                return text;
            }
            return null;
        }


        /// <summary>
        /// Lists the files in the app-data folder. It gives null when there is no network, on an
        /// error status, on an empty body, or on any exception, so callers must expect null.
        /// </summary>
        private async Task<List<GDriveFile>> GetAllFilesGD()
        {
            try
            {
                string data = await GetRequest("https://www.googleapis.com/drive/v3/files?spaces=appDataFolder&key=" + gDriveClientID);
                // Logs the whole listing response to the Sync log.
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "GetAllFilesGD Response GD: " + data, true, true);

                if (!string.IsNullOrEmpty(data))
                {
                    // Maps the JSON onto GDriveAllFiles, whose files list holds the name and id of
                    // each entry.
                    GDriveAllFiles gdriveFiles = JsonConvert.DeserializeObject<GDriveAllFiles>(data);
                    if (gdriveFiles != null)
                    {
                        return gdriveFiles.files;
                    }
                    return null;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the id of an existing file with this name. Otherwise it creates an empty file
        /// and returns the creation response body, so the result is an id in one case and JSON text
        /// in the other.
        /// </summary>
        private async Task<string> CreateFileGD(string name)
        {
            var gdriveFiles = await GetAllFilesGD();
            string id = GetIDFileGD(gdriveFiles, name);
            string response = "";

            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "CreateFileGD Id GD: " + id, true, true);

            if (string.IsNullOrEmpty(id))
            {
                // The name is concatenated into the JSON text, and the parents entry places the
                // file in the app-data folder.
                response = await PostRequest("https://www.googleapis.com/drive/v3/files?key=" + gDriveClientID, "{\"name\":\"" + name + "\", \"parents\":[\"appDataFolder\"]}", "application/json");
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "CreateFileGD Name GD: " + name, true, true);
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "CreateFileGD Response GD: " + response, true, true);
            }
            else
            {
                response = id;
            }

            return response;
        }

        /// <summary>
        /// To replace a file it creates a new one and then deletes any existing file with the same
        /// name. So the file id changes on every upload. It returns false when the upload session or
        /// the PUT did not succeed, and the existing file is then kept.
        /// </summary>
        private async Task<bool> UploadFileGD(string name, string data)
        {
            try
            {
                var gdriveFiles = await GetAllFilesGD();
                // The old id is found before the new file exists, so the delete step below cannot
                // remove the fresh upload. If several files share the name, only the first one
                // listed is replaced.
                string id = GetIDFileGD(gdriveFiles, name);

                // Opens a resumable upload session with the file metadata. The session URL comes
                // back in the Location header, which is why getHeaderLocation is true.
                string response = await PostRequest("https://www.googleapis.com/upload/drive/v3/files?uploadType=resumable", "{\"name\":\"" + name + "\", \"parents\":[\"appDataFolder\"]}", "application/json", true);

                string uploaded = null;
                if (!string.IsNullOrEmpty(response))
                {
                    // Sends the content to the session URL in a single PUT, which both creates the
                    // new file and fills it.
                    uploaded = await PutRequest(response, data, "plain/text");
                }
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "UploadFileGD Response GD: " + response, true, true);

                // A null result covers no network, an error status on the PUT, and an empty or
                // missing session URL.
                if (uploaded == null)
                {
                    return false;
                }

                // The old copy is only deleted after the new one is stored. The result of
                // DeleteFileGD is ignored.
                if (!string.IsNullOrEmpty(id))
                {
                    await DeleteFileGD(id);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null when no file has this exact name. Otherwise it returns what GetRequest
        /// gives: the content, an empty string on an error status, or null without a network.
        /// </summary>
        private async Task<string> DownloadFileGD(string name)
        {
            var gdriveFiles = await GetAllFilesGD();
            string id = GetIDFileGD(gdriveFiles, name);
            if (!string.IsNullOrEmpty(id))
            {
                return await GetRequest("https://www.googleapis.com/drive/v3/files/" + id + "?alt=media&key=" + gDriveClientID);
            }
            return null;
        }
        /// <summary>
        /// Same request as DownloadFileGD, but by id, skipping the listing. An exception becomes an
        /// empty string, which callers treat as a failed download.
        /// </summary>
        private async Task<string> DownloadFileGDByID(string id)
        {
            try
            {
                return await GetRequest("https://www.googleapis.com/drive/v3/files/" + id + "?alt=media&key=" + gDriveClientID);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Returns true whenever a network is available, whatever status the delete gets. The body,
        /// which may hold an error, is only logged.
        /// </summary>
        private async Task<bool> DeleteFileGD(string id)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                var content = (await new HttpClient()
                {
                    DefaultRequestHeaders =
                    {
                        { "Authorization", "Bearer " + accessToken },
                        { "Accept", "application/json" }
                    }
                }.DeleteAsync("https://www.googleapis.com/drive/v3/files/" + id + "?key=" + gDriveClientID)).Content;

                string data = null;
                using (var stream = await content.ReadAsStreamAsync())
                using (var reader = new StreamReader(stream))
                {
                    data = await reader.ReadToEndAsync();
                }
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "DeleteFile Response GD: " + data, true, true);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the id of the first file whose name equals the given one, compared exactly and
        /// case-sensitively. A null list or no match gives null.
        /// </summary>
        private string GetIDFileGD(List<GDriveFile> listFiles, string name)
        {
            if (listFiles != null)
            {
                foreach (var file in listFiles)
                {
                    if (file.name == name)
                    {
                        return file.id;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only an exception leads to another attempt. Every other path returns on the first pass,
        /// so the counter allows at most 11 tries, with tryCount running from 0 to 10.
        /// </summary>
        public async Task<bool> UploadFile(string fileName, string path)
        {
            int tryCount = 0;
            while (tryCount <= 10)
            {
                try
                {
                    if (NetworkStatusMonitor.GetIsNetworkAvailable())
                    {
                        string dataFile = string.Empty;
                        // The name "sync" selects the Sync data. Any other name serializes the
                        // delivery collection, so only the Drive name depends on fileName.
                        if (fileName == "sync")
                        {
                            dataFile = global::Classes.IO.LoadDataToString(global::Classes.IO.IOFileTypes.Sync, null, null);
                        }
                        else
                        {
                            dataFile = global::Classes.IO.LoadDataToString(global::Classes.IO.IOFileTypes.Delivers, App.deliverCollection.ToClaseDeliverTrackerCollection(), global::Classes.ClaseTrackersList.GetKnownTypes());
                        }

                        // Logs the full serialized data, or the text "null" when it is empty.
                        App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("UploadFile02 GD: " + (string.IsNullOrEmpty(dataFile) ? "null" : dataFile)), true, true);
                        App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("UploadFile02 GD: " + (string.IsNullOrEmpty(dataFile) ? "null" : dataFile)), true, true);

                        if (!string.IsNullOrEmpty(dataFile))
                        {
                            // The result of UploadFileGD is returned to the caller.
                            bool uploaded = await UploadFileGD((path + fileName), dataFile);
                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("UploadFile04 GD: " + path + fileName), true, true);
                            App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("UploadFile04 GD: " + path + fileName), true, true);
                            return uploaded;
                        }
                        // With no data to send nothing is uploaded, and the result is false.
                        return false;
                    }
                    else
                    {
                        App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("UploadFile Error GD: No Network"), true, true);
                        App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("UploadFile Error GD: No Network"), true, true);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, ("UploadFile Error GD:" + ex.ToString()), true, true);
                    App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("UploadFile Error GD:" + ex.ToString()), true, true);
                    tryCount++;
                }
            }
            return false;
        }

        /// <summary>
        /// fileName is the full Drive name, prefix included. Retries happen only on exceptions; a
        /// missing file returns null on the first pass.
        /// </summary>
        public async Task<string> DownloadFile(string fileName)
        {
            int tryCount = 0;
            while (tryCount <= 10)
            {
                try
                {
                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("GD DownloadFile01: " + fileName), true, true);
                    App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("GD DownloadFile01: " + fileName), true, true);

                    string dataFile = await DownloadFileGD(fileName);

                    // Logs the entire downloaded content to both the Sync and Backup logs.
                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("GD DownloadFile02: " + dataFile), true, true);
                    App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("GD DownloadFile02: " + dataFile), true, true);

                    return dataFile;
                }
                catch (Exception ex)
                {
                    tryCount++;
                }
            }
            return null;
        }

        /// <summary>
        /// When no file matches, GetIDFileGD gives null and that null id is passed on to
        /// DeleteFileGD.
        /// </summary>
        public async Task<bool> DeleteFile(string fileName)
        {
            int tryCount = 0;
            while (tryCount <= 10)
            {
                try
                {
                    var gdriveFiles = await GetAllFilesGD();
                    string id = GetIDFileGD(gdriveFiles, fileName);
                    return await DeleteFileGD(id);
                }
                catch (Exception ex)
                {
                    tryCount++;
                }
            }
            return false;
        }

        public async Task<bool> DeleteAllFiles(string path)
        {
            int tryCount = 0;
            while (tryCount <= 10)
            {
                try
                {
                    var gdriveFiles = await GetAllFilesGD();
                    // Contains matches the text anywhere in a name, not only at the start. A null
                    // listing makes FindAll throw.
                    gdriveFiles = gdriveFiles.FindAll(p => p.name.Contains(path));

                    foreach (var file in gdriveFiles)
                    {
                        await DeleteFileGD(file.id);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    tryCount++;
                    // The catch returns at once, so an exception ends the method after one attempt
                    // instead of looping.
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string when the loop and final upload run without an exception,
        /// whatever the upload results. Failures only show up in the log. An exception returns text
        /// that begins "UploadSync Error:".
        /// </summary>
        public async Task<string> UploadSync(global::Classes.ClaseSync syncFile)
        {
            try
            {
                // Holds only the most recent UP result, since each UP overwrites it. A failed
                // upload followed by a successful one still counts as success.
                bool result = true;

                //Subimos los archivos modificados del ciclo Up
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("Up00 - SyncInstructions GD: " + syncFile.Instructions.Count.ToString()), true, true);
                for (int i = 0; i < syncFile.Instructions.Count; i++)
                {
                    // Instructions other than "UP" and "DEL" are skipped.
                    if (syncFile.Instructions[i].Instruction == "UP")
                    {
                        // UploadFile picks the content from the name: "sync" uploads the Sync data
                        // and any other name uploads the delivery data.
                        result = await UploadFile((syncFile.Instructions[i].File), "SYNC-");
                        App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Up02 GD:" + (result ? " true" : " false"), true, true);
                    }
                    else if (syncFile.Instructions[i].Instruction == "DEL")
                    {
                        // Retries the lookup and delete up to 11 times, but only while they throw.
                        // The first pass that does not throw breaks out, even if the file was not
                        // found.
                        int tryCount = 0;
                        while (tryCount <= 10)
                        {
                            try
                            {
                                var gdriveFiles = await GetAllFilesGD();
                                string id = GetIDFileGD(gdriveFiles,("SYNC-" + syncFile.Instructions[i].File));
                                await DeleteFileGD(id);
                                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "TryCount: " + tryCount.ToString() + Environment.NewLine + "UPLOADSYNC: TRUE", true, true);
                                break;
                            }
                            catch (Exception ex)
                            {
                                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Error ClaseGoogleDrive.UploadSync.DeleteAsync " + ex.ToString(), true, true);
                                tryCount++;
                            }
                        }
                    }
                }

                //Subimos el archivo de sincronización
                string dataFile = global::Classes.IO.LoadDataToString(global::Classes.IO.IOFileTypes.Sync, null, null);

                if (result)
                {
                    // The sync file always goes up as "SYNC-sync", and only if the last UP
                    // succeeded or there were none.
                    result = await UploadFileGD("SYNC-sync", dataFile);
                }
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Up01 GD:" + (result ? " true" : " false"), true, true);

                // Substring(0, 10) throws when the ID is shorter than 10 characters, which sends
                // control to the catch and returns the error text.
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("UploadSync - Sync01 (ID) GD: " + syncFile.ID?.Substring(0, 10)), true, true);
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("UploadSync - Sync01 (Date) GD: " + syncFile.Fecha.ToString("g")), true, true);
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("UploadSync - Sync01 (Elem) GD: " + syncFile.Elements.Count.ToString()), true, true);
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("UploadSync - Sync01 (Inst) GD: " + syncFile.InstructionsPrint()), true, true);
                return "";
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, ("UploadSync Error GD: " + Environment.NewLine + ex.ToString()), true, true);
                return "UploadSync Error: " + Environment.NewLine + ex.ToString();
            }
        }

        /// <summary>
        /// Works in two phases. First every "UP" file is fetched into memory as "SYNC-" plus its
        /// name. Local data is only written if every download returned content, so one missing file
        /// leaves everything on disk as it was.
        /// </summary>
        public async Task DownloadSync(global::Classes.ClaseSync syncFile)
        {
            bool result = true;
            try
            {
                if (NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    List<GoogleDriveFile> fileList = new List<GoogleDriveFile>();

                    //Bajamos el ciclo Down
                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("Down00 - SyncInstructions GD: " + syncFile.Instructions.Count.ToString()), true, true);
                    for (int i = 0; i < syncFile.Instructions.Count; i++)
                    {
                        if (syncFile.Instructions[i].Instruction == "UP")
                        {
                            string dataFile = await DownloadFile(("SYNC-" + syncFile.Instructions[i].File));
                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Down01 GD:" + (!string.IsNullOrEmpty(dataFile) ? " true" : " false"), true, true);
                            if (!string.IsNullOrEmpty(dataFile))
                            {
                                fileList.Add(new GoogleDriveFile(syncFile.Instructions[i].File, dataFile));
                            }
                            else
                            {
                                result = false;
                                break;
                            }
                        }
                    }

                    if (result)
                    {
                        App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Down02 GD", true, true);
                        foreach (var file in fileList)
                        {
                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "DownAll03 GD: " + file.Name, true, true);
                            // Any name containing "delivers" is saved as delivery data and every
                            // other name as Sync data.
                            global::Classes.IO.SaveDataFromString((file.Name.Contains("delivers") ? global::Classes.IO.IOFileTypes.Delivers : global::Classes.IO.IOFileTypes.Sync), file.Content);
                        }
                    }
                }
                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("DownloadSync - No network"), true, true);
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, ("DownloadSync Error GD: " + ex.ToString()), true, true);
            }
        }

        /// <summary>
        /// Downloads every Drive file whose name contains "SYNC-" by id and removes the prefix. For
        /// example "SYNC-delivers.ptfx" becomes "delivers.ptfx" and is saved as delivery data.
        /// Nothing is written unless all downloads return content.
        /// </summary>
        public async Task DownloadAllSync()
        {
            bool result = true;
            try
            {
                if (NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    List<GoogleDriveFile> fileList = new List<GoogleDriveFile>();

                    var gdriveFiles = await GetAllFilesGD();
                    // A null listing makes FindAll throw, which the catch logs.
                    gdriveFiles = gdriveFiles.FindAll(p => p.name.Contains("SYNC-")).ToList();

                    //Bajamos el contenido del directorio Sync
                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("DownAll01 GD: " + gdriveFiles.Count.ToString()), true, true);
                    foreach (var file in gdriveFiles)
                    {
                        string dataFile = await DownloadFileGDByID(file.id);
                        if (!string.IsNullOrEmpty(dataFile))
                        {
                            fileList.Add(new GoogleDriveFile(file.name.Replace("SYNC-", ""), dataFile));
                        }
                        else
                        {
                            result = false;
                            break;
                        }
                    }
                    if (result)
                    {
                        App.AddToLog(App.errorSB.Sync, App.errorType.INFO, ("DownAll02 GD: " + fileList.Count.ToString()), true, true);
                        foreach (var file in fileList)
                        {
                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "DownAll03 OD: " + file.Name, true, true);
                            // Every name without "delivers" is saved as Sync data, so if several
                            // such files exist, the last one in the list wins.
                            global::Classes.IO.SaveDataFromString((file.Name.Contains("delivers") ? global::Classes.IO.IOFileTypes.Delivers : global::Classes.IO.IOFileTypes.Sync), file.Content);
                        }
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, ("DownloadAllSync Error: " + ex.ToString()), true, true);
                return;
            }
        }

        public async Task<bool> DoBackup()
        {
            bool result = true;
            string dateBackup = DateTime.Now.ToString("yyyy-MM-dd_HH.mm.ss");
            try
            {
                if (NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    try
                    {
                        App.AddToLog(App.errorSB.Backup, App.errorType.INFO, "DoBackup01 GD: " + Environment.NewLine + "Files", true, true);
                        foreach (string filename in fileNames)
                        {
                            //Subimos los archivos del directorio Sync
                            result = (result ? await UploadFile(filename, ("BACKUP-" + dateBackup + "-")) : result);
                            App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("DoBackup03 GD: " + Environment.NewLine + "Result: " + result.ToString() + " / BC02: " + "backup/" + dateBackup + "/" + filename), true, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        App.AddToLog(App.errorSB.Backup, App.errorType.INFO, "(Error BC02 GD) - " + ex.ToString(), true, true);
                        return false;
                    }
                    return result;
                }
                App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("(Error BC00 GD) - No network"), true, true);
                return false;
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Backup, App.errorType.ERROR, "(Error BC01 GD) - " + ex.ToString(), true, true);
                return false;
            }
        }

        /// <summary>
        /// Returns the distinct backup stamps found in the folder, in listing order. An empty list
        /// covers both no network and failure.
        /// </summary>
        public async Task<List<string>> ListBackups()
        {
            try
            {
                if (NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    var gdriveFiles = await GetAllFilesGD();

                    gdriveFiles = gdriveFiles.FindAll(p => p.name.Contains("BACKUP-")).ToList();

                    List<string> temp = new List<string>();

                    App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("ListBackups01 GD: " + Environment.NewLine + "Folders: " + gdriveFiles.Count.ToString()), true, true);
                    foreach (var file in gdriveFiles)
                    {
                        App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("ListBackups02 GD: " + Environment.NewLine + "Backup: " + file.name), true, true);
                        // Cuts from the first '-' to the last one. For
                        // "BACKUP-<stamp>-delivers.ptfx" the first '-' follows BACKUP and the last
                        // one precedes the file name, leaving "<stamp>" even though the stamp
                        // itself contains '-' characters.
                        string fileDateTime = file.name.Substring(file.name.IndexOf("-") + 1);
                        fileDateTime = fileDateTime.Substring(0, fileDateTime.LastIndexOf("-"));
                        // The files of one backup share a stamp, so the stamp is listed only once.
                        if (!temp.Contains(fileDateTime))
                        {
                            temp.Add(fileDateTime);
                        }
                    }
                    return temp;
                }
                App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("(Error LBC00 GD) - No network"), true, true);
                return new List<string>();
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Backup, App.errorType.ERROR, "(Error LBC01 GD) - " + ex.ToString(), true, true);
                return new List<string>();
            }
        }

        /// <summary>
        /// dateBackup must be a stamp as returned by ListBackups. Each fileNames entry is fetched
        /// as "BACKUP-&lt;stamp&gt;-&lt;entry&gt;", and local data is overwritten only if every
        /// file came back with content.
        /// </summary>
        public async Task<bool> RestoreBackup(string dateBackup)
        {
            bool result = true;
            try
            {
                if (NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    List<GoogleDriveFile> fileList = new List<GoogleDriveFile>();

                    try
                    {
                        foreach (string filename in fileNames)
                        {
                            //Bajamos la base de datos
                            string dataFile = await DownloadFile("BACKUP-" + dateBackup + "-" + filename);
                            App.AddToLog(App.errorSB.Backup, App.errorType.INFO, "RestoreBackup02 GD: " + Environment.NewLine + "Result: " + dataFile + " / RBC02: " + filename, true, true);
                            if (!string.IsNullOrEmpty(dataFile))
                            {
                                fileList.Add(new GoogleDriveFile(filename, dataFile));
                            }
                            else
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        App.AddToLog(App.errorSB.Backup, App.errorType.ERROR, ("(Error RBC02 GD) - " + ex.ToString()), true, true);
                        result = false;
                    }

                    // Only reached with result true when every download succeeded, so a partial
                    // backup is never applied.
                    if (result)
                    {
                        try
                        {
                            foreach (var file in fileList)
                            {
                                global::Classes.IO.SaveDataFromString((file.Name.Contains("delivers") ? global::Classes.IO.IOFileTypes.Delivers : global::Classes.IO.IOFileTypes.Sync), file.Content);
                            }
                        }
                        catch (Exception ex)
                        {
                            App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("(Error RBC04 GD) - " + ex.ToString()), true, true);
                            return false;
                        }
                    }
                    App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("RestoreBackup03 GD: " + Environment.NewLine + "Result: " + result.ToString()), true, true);
                    return result;
                }
                App.AddToLog(App.errorSB.Backup, App.errorType.INFO, ("(Error RBC00 GD) - No network"), true, true);
                return false;
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.Backup, App.errorType.ERROR, "(Error RBC01 GD) - " + ex.ToString(), true, true);
                return false;
            }
        }

        /// <summary>
        /// Required by IOnConnectionFailedListener. SilentLogIn registers this instance both
        /// through EnableAutoManage and through AddOnConnectionFailedListener.
        /// </summary>
        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult result)
        {
        }
    }
}
