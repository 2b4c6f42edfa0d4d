/*
 * Runs the sync settings screen for OneDrive and Google Drive, giving each provider login, logout,
 * manual backup, restore from a listed backup, a sync upload and two automatic-mode switches.
 * OnCreateView finds the views, wires the handlers, and then calls CheckPurchases and
 * ShowHideLayoutsLogin, both of which need those fields already set. Each operation handler shows
 * a progress bar, awaits ClaseBackupSync, hides the bar and shows an OK icon on success. State is
 * shared through the static App.settings, App.syncState and App error strings. Sign-in results,
 * and the return from the store screen, come back through OnActivityResult, which updates flags
 * and redraws the login layout.
 */
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.CardView.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.MaterialSwitch;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.IO;
using Google.Android.Material.Dialog;
using AndroidX.Core.Content;
using Android.Net;
using Java.IO;
using Android.Gms.Auth.Api.SignIn;
using Microsoft.Maui.Storage;
using Class = Java.Lang.Class;
using Android.Gms.Common.Apis;
using Android.Gms.Tasks;
using Classes;
using static Packages_Tracker.App;

namespace Packages_Tracker
{
    public class SettingsSyncFragment : Fragment

    {
        /// <summary>
        /// OneDrive controls: login and logout swap visibility in ShowHideLayoutsLogin, and the
        /// other three buttons start backup, restore-from-backup and sync-upload work.
        /// </summary>
        Button btnSyncODLogin;
        Button btnSyncODLogout;
        Button btnSyncODRestoreSync;
        Button btnSyncODRestoreBackup;
        Button btnSyncODDoBackup;

        LinearLayout layoutSyncOD;
        TextView txtODName;
        TextView txtODEmail;
        TextView txtBackupODLastTime;
        ProgressBar progressODLogin;
        MaterialSwitch chkBackupODAuto;
        MaterialSwitch chkSyncODAuto;
        /// <summary>
        /// progressODOper and imgODOperOK track backup and restore-backup work, while
        /// progressODRestoreSync and imgODSyncOK track only the sync upload. The OneDrive handlers
        /// hide both OK icons before starting so a stale success mark is never left showing.
        /// </summary>
        ProgressBar progressODOper;
        ProgressBar progressODRestoreSync;
        ImageView imgODSyncOK;
        ImageView imgODOperOK;

        Button btnSyncGDLogin;
        Button btnSyncGDLogout;
        Button btnSyncGDRestoreSync;
        Button btnSyncGDRestoreBackup;
        Button btnSyncGDDoBackup;
        
        LinearLayout layoutSyncGD;
        TextView txtGDName;
        TextView txtGDEmail;
        TextView txtBackupGDLastTime;
        ProgressBar progressGDLogin;
        MaterialSwitch chkBackupGDAuto;
        MaterialSwitch chkSyncGDAuto;
        /// <summary>
        /// Google Drive has a single progress bar and a single OK icon, shared by backup,
        /// restore-backup and sync upload.
        /// </summary>
        ProgressBar progressGDOper;
        ImageView imgGDOperOK;
        
        Button btnSyncBuy;
        /// <summary>
        /// Hidden once the pro flag is set; see CheckPurchases.
        /// </summary>
        CardView buyProCardView;
        /// <summary>
        /// Set only by OnActivityResult for request code 0, and read and then reset by
        /// BtnSyncODLogin_Click after LoginAsync returns.
        /// </summary>
        bool oneDriveIsLogin;
        /// <summary>
        /// Public parameterless constructor, which Android needs to recreate the fragment after a
        /// configuration change or process restore.
        /// </summary>
        public SettingsSyncFragment() : base()
        {
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            // Utilizar la plantilla de este fragmento
            var view = inflater.Inflate(Resource.Layout.fragment_settings_sync, container, false);

            //Title
            var titleText1 = view.FindViewById<TextView>(Resource.Id.txtSyncODTitle);
            // Both title views are looked up but not used further in this method.
            var titleText2 = view.FindViewById<TextView>(Resource.Id.txtSyncGDTitle);

            // Its Click handler is attached near the end, but the field must be assigned here
            // because the later calls run after every lookup is complete.
            btnSyncBuy = view.FindViewById<Button>(Resource.Id.btnSyncBuy);

            //Onedrive
            layoutSyncOD = view.FindViewById<LinearLayout>(Resource.Id.layoutSyncOD);

            // Tapping the OneDrive account area does not log in; it starts the error report mail
            // in LayoutOneDrive_Click when the sync log has entries.
            var layoutOneDrive = view.FindViewById<LinearLayout>(Resource.Id.layoutODInfo);
            layoutOneDrive.Click += LayoutOneDrive_Click;

            txtODName = view.FindViewById<TextView>(Resource.Id.txtODName);
            txtODEmail = view.FindViewById<TextView>(Resource.Id.txtODEmail);
            txtBackupODLastTime = view.FindViewById<TextView>(Resource.Id.txtLastBackupOD);
           
            chkBackupODAuto = view.FindViewById<MaterialSwitch>(Resource.Id.chkBackupODAuto);
            chkSyncODAuto = view.FindViewById<MaterialSwitch>(Resource.Id.chkSyncODAutomatic);

            btnSyncODLogin = view.FindViewById<Button>(Resource.Id.btnSyncODLogin);
            btnSyncODLogin.Click += BtnSyncODLogin_Click;

            btnSyncODLogout = view.FindViewById<Button>(Resource.Id.btnSyncODLogout);
            btnSyncODLogout.Click += BtnSyncODLogout_Click;

            btnSyncODRestoreSync = view.FindViewById<Button>(Resource.Id.btnRestoreSyncOD);
            btnSyncODRestoreSync.Click += BtnSyncODRestoreSync_Click;

            btnSyncODRestoreBackup = view.FindViewById<Button>(Resource.Id.btnRestoreBackupOD);
            btnSyncODRestoreBackup.Click += BtnSyncODRestoreBackup_Click;

            btnSyncODDoBackup = view.FindViewById<Button>(Resource.Id.btnODDoBackup);
            btnSyncODDoBackup.Click += BtnSyncODDoBackup_Click;

            progressODLogin = view.FindViewById<ProgressBar>(Resource.Id.progressODLogin); 

            progressODOper = view.FindViewById<ProgressBar>(Resource.Id.progresODOper);

            progressODRestoreSync = view.FindViewById<ProgressBar>(Resource.Id.progressRestoreSyncOD);

            imgODOperOK = view.FindViewById<ImageView>(Resource.Id.imgODOperOK);
            imgODSyncOK = view.FindViewById<ImageView>(Resource.Id.imgODSyncOK);
            buyProCardView = view.FindViewById<CardView>(Resource.Id.buyProCardView);

            //Google Drive
            layoutSyncGD = view.FindViewById<LinearLayout>(Resource.Id.layoutSyncGD);

            txtGDName = view.FindViewById<TextView>(Resource.Id.txtGDName);
            txtGDEmail = view.FindViewById<TextView>(Resource.Id.txtGDEmail);
            txtBackupGDLastTime = view.FindViewById<TextView>(Resource.Id.txtLastBackupGD);
            
            chkBackupGDAuto = view.FindViewById<MaterialSwitch>(Resource.Id.chkBackupGDAuto);
            chkSyncGDAuto = view.FindViewById<MaterialSwitch>(Resource.Id.chkSyncGDAutomatic);

            btnSyncGDLogin = view.FindViewById<Button>(Resource.Id.btnSyncGDLogin);
            btnSyncGDLogin.Click += BtnSyncGDLogin_Click;

            btnSyncGDLogout = view.FindViewById<Button>(Resource.Id.btnSyncGDLogout);
            btnSyncGDLogout.Click += BtnSyncGDLogout_Click;

            btnSyncGDRestoreSync = view.FindViewById<Button>(Resource.Id.btnRestoreSyncGD);
            btnSyncGDRestoreSync.Click += BtnSyncGDRestoreSync_Click;

            btnSyncGDRestoreBackup = view.FindViewById<Button>(Resource.Id.btnRestoreBackupGD);
            btnSyncGDRestoreBackup.Click += BtnSyncGDRestoreBackup_Click;

            btnSyncGDDoBackup = view.FindViewById<Button>(Resource.Id.btnGDDoBackup);
            btnSyncGDDoBackup.Click += BtnSyncGDDoBackup_Click;

            progressGDLogin = view.FindViewById<ProgressBar>(Resource.Id.progressGDLogin);
            
            progressGDOper = view.FindViewById<ProgressBar>(Resource.Id.progresGDOper);

            imgGDOperOK = view.FindViewById<ImageView>(Resource.Id.imgGDOperOK);
            
            btnSyncBuy.Click += BtnBuyProVersion_Click;

            // Order matters here: CheckPurchases and ShowHideLayoutsLogin write to buyProCardView,
            // the login buttons, the name and email texts and both sync layouts, so they must run
            // after all the FindViewById calls above.
            CheckPurchases();
            AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment.OnCreateView ShowHideLayoutsLogin", true, true);
            ShowHideLayoutsLogin();

            // Establecer controles

            chkBackupODAuto.Checked = settings.onedriveAutomaticBackup;
            // Each switch is first seeded from settings and then writes back on every user tap.
            // Setting Checked in code does not raise Click, so seeding does not write to settings.
            chkBackupODAuto.Click += (o, e) =>
            {
                settings.onedriveAutomaticBackup = chkBackupODAuto.Checked;
            };
            chkSyncODAuto.Checked = settings.onedriveSyncDevices;
            chkSyncODAuto.Click += (o, e) =>
            {
                settings.onedriveSyncDevices = chkSyncODAuto.Checked;
            };

            chkBackupGDAuto.Checked = settings.gdriveAutomaticBackup;
            chkBackupGDAuto.Click += (o, e) =>
            {
                settings.gdriveAutomaticBackup = chkBackupGDAuto.Checked;
            };
            chkSyncGDAuto.Checked = settings.gdriveSyncDevices;
            chkSyncGDAuto.Click += (o, e) =>
            {
                settings.gdriveSyncDevices = chkSyncGDAuto.Checked;
            };
            // The last-backup label only becomes visible when a timestamp is stored. Otherwise it
            // keeps whatever visibility the layout gives it.
            if(!string.IsNullOrEmpty(settings.onedriveLastBackup))
            {
                txtBackupODLastTime.Visibility = ViewStates.Visible;
                txtBackupODLastTime.Text = Resources.GetString(Resource.String.lastbackup) + " " + settings.onedriveLastBackup;
            }
            if(!string.IsNullOrEmpty(settings.gdriveLastBackup))
            {
                txtBackupGDLastTime.Visibility = ViewStates.Visible;
                txtBackupGDLastTime.Text = Resources.GetString(Resource.String.lastbackup) + " " + settings.gdriveLastBackup;
            }

            return view;
        }

        /// <summary>
        /// Manual Google Drive backup: clear the shared backup error text, hide the old OK mark,
        /// show progress, and await DoBackup. On failure only the progress bar is hidden, and no
        /// timestamp or icon changes.
        /// </summary>
        async void BtnSyncGDDoBackup_Click(object sender, EventArgs e)
        {

            App.errorBackupResult = string.Empty;
            imgGDOperOK.Visibility = ViewStates.Gone;
            progressGDOper.Visibility = ViewStates.Visible;

            var result = await ClaseBackupSync.DoBackup(SyncProvider.GDrive);

            progressGDOper.Visibility = ViewStates.Gone;
            if (result)
            {
                // "G" formats with the current culture's general date and long time pattern, so
                // the stored text follows the device locale and is shown as-is on the next
                // OnCreateView.
                App.settings.gdriveLastBackup = DateTime.Now.ToString("G");
                txtBackupGDLastTime.Visibility = ViewStates.Visible;
                txtBackupGDLastTime.Text = Resources.GetString(Resource.String.lastbackup) + " " + settings.gdriveLastBackup;
                imgGDOperOK.Visibility = ViewStates.Visible;
            }

        }

        /// <summary>
        /// Opens the backup list dialog and hands it this fragment, so a chosen backup can be
        /// applied through the public RestoreBackup method.
        /// </summary>
        void BtnSyncGDRestoreBackup_Click(object sender, EventArgs e)
        {
            var transaction = Activity.SupportFragmentManager;
            var dialogFragment = new DialogListBackup(SyncProvider.GDrive, this);
            dialogFragment.Show(transaction, "list_backup");
        }

        /// <summary>
        /// Asks for confirmation before the sync upload. Only Accept runs RestoreSyncGDOkClicked;
        /// Cancel just closes the dialog.
        /// </summary>
        void BtnSyncGDRestoreSync_Click(object sender, EventArgs e)
        {
            var lab = new MaterialAlertDialogBuilder(Activity).Create();
            lab.SetMessage(Resources.GetString(Resource.String.restore_data_warning));
            lab.SetTitle(Resource.String.restore_data);

            lab.SetButton((int)DialogButtonType.Positive, Resources.GetString(Resource.String.accept), RestoreSyncGDOkClicked);
            lab.SetButton((int)DialogButtonType.Negative, Resources.GetString(Resource.String.cancel), RestoreSyncGDCancelClicked);
            lab.Show();
        }
        /// <summary>
        /// Same flow as the Google Drive backup, but it also hides imgODSyncOK, since OneDrive has
        /// a separate sync indicator.
        /// </summary>
        async void BtnSyncODDoBackup_Click(object sender, EventArgs e)
        {
            App.errorBackupResult = string.Empty;
            imgODOperOK.Visibility = ViewStates.Gone;
            imgODSyncOK.Visibility = ViewStates.Gone;
            progressODOper.Visibility = ViewStates.Visible;

            var result = await ClaseBackupSync.DoBackup(SyncProvider.OneDrive);
            progressODOper.Visibility = ViewStates.Gone;
            if (result)
            {
                // Stored in settings so the label survives the view being rebuilt. See the seeding
                // at the end of OnCreateView.
                App.settings.onedriveLastBackup = DateTime.Now.ToString("G");
                txtBackupODLastTime.Visibility = ViewStates.Visible;
                txtBackupODLastTime.Text = Resources.GetString(Resource.String.lastbackup) + " " + settings.onedriveLastBackup;
                imgODOperOK.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Same as the Google Drive variant, but the dialog is created for OneDrive.
        /// </summary>
        void BtnSyncODRestoreBackup_Click(object sender, EventArgs e)
        {
            var transaction = Activity.SupportFragmentManager;
            var dialogFragment = new DialogListBackup(SyncProvider.OneDrive, this);
            dialogFragment.Show(transaction, "list_backup");
        }

        /// <summary>
        /// Confirmation for the OneDrive sync upload. Accept goes to RestoreSyncODOkClicked, and
        /// the empty cancel handler leaves the dialog to dismiss itself.
        /// </summary>
        void BtnSyncODRestoreSync_Click(object sender, EventArgs e)
        {
            var lab = new MaterialAlertDialogBuilder(Activity).Create();
            lab.SetMessage(Resources.GetString(Resource.String.restore_data_warning));
            lab.SetTitle(Resource.String.restore_data);

            lab.SetButton((int)DialogButtonType.Positive, Resources.GetString(Resource.String.accept), RestoreSyncODOkClicked);
            lab.SetButton((int)DialogButtonType.Negative, Resources.GetString(Resource.String.cancel), RestoreSyncODCancelClicked);
            lab.Show();
        }

        /// <summary>
        /// Redraws both provider blocks from settings alone. For each provider, the logged-in state
        /// fills the name and email, shows the sync layout and logout, and hides login; the
        /// logged-out state does the reverse and blanks the texts. It is called again after every
        /// login, logout and sign-in result so the screen follows the flags.
        /// </summary>
        void ShowHideLayoutsLogin()
        {
            AddToLog(errorSB.Sync, errorType.INFO, $"SettingsSyncFragment.ShowHideLayoutsLogin App.settings.onedriveLogin: {App.settings.onedriveLogin}", true, true);
            if (settings.onedriveLogin)
            {
                txtODName.Text = App.settings.onedriveUser;
                txtODEmail.Text = App.settings.onedriveEmail;
                // A chained assignment, so the layout and the logout button always get the same
                // visibility.
                layoutSyncOD.Visibility = btnSyncODLogout.Visibility = ViewStates.Visible;
                btnSyncODLogin.Visibility = ViewStates.Gone;
            }
            else
            {
                txtODName.Text = string.Empty;
                txtODEmail.Text = string.Empty;
                layoutSyncOD.Visibility = btnSyncODLogout.Visibility = ViewStates.Gone;
                btnSyncODLogin.Visibility = ViewStates.Visible;
            }
            if (settings.gdriveLogin)
            {
                txtGDName.Text = App.settings.gdriveUser;
                txtGDEmail.Text = App.settings.gdriveEmail;
                layoutSyncGD.Visibility = btnSyncGDLogout.Visibility = ViewStates.Visible;
                btnSyncGDLogin.Visibility = ViewStates.Gone;
            }
            else
            {
                txtGDName.Text = string.Empty;
                txtGDEmail.Text = string.Empty;
                layoutSyncGD.Visibility = btnSyncGDLogout.Visibility = ViewStates.Gone;
                btnSyncGDLogin.Visibility = ViewStates.Visible;
            }
        }
        
        void LayoutOneDrive_Click(object sender, EventArgs e)
        {
            // Does nothing while the sync log is empty, so a tap on the account area only builds a
            // mail when there is something to report.
            if(!IsEmptyLog(errorSB.Sync)) {

                string fichero = "error.ptf";
                // IO.SaveError is given the bare file name; the attachment below is then resolved
                // under the same name inside FileSystem.AppDataDirectory.
                IO.SaveError(fichero, GetLog(errorSB.Sync));

                Java.IO.File embedded = new Java.IO.File(System.IO.Path.Combine(FileSystem.AppDataDirectory, fichero));
                // FileProvider turns the private app-data file into a content URI that the
                // receiving mail app is allowed to read. The authority string must match a
                // provider declared for the app, or GetUriForFile throws.
                Android.Net.Uri uri = FileProvider.GetUriForFile(Activity, "com.telrirex.Packages_Tracker.provider", embedded);

                string[] addresses = new string[] { "support@mail.example" };
                string subj = "Sync error";
                // The app version name and the current culture name are appended under a dashed
                // separator in the mail body, leaving room for the user's text above.
                string vers = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName;
                string extraMessage = System.Environment.NewLine + System.Environment.NewLine + "------------------------------------" + System.Environment.NewLine + "Packages Tracker A: " + vers + System.Environment.NewLine + "Culture: " + CultureInfo.CurrentCulture.Name + System.Environment.NewLine + "------------------------------------";

                var intentMail = new Android.Content.Intent(Android.Content.Intent.ActionSend);
                intentMail.SetType("vnd.android.cursor.dir/email");
                intentMail.PutExtra(Android.Content.Intent.ExtraEmail, addresses);
                intentMail.PutExtra(Android.Content.Intent.ExtraStream, uri);
                intentMail.PutExtra(Android.Content.Intent.ExtraSubject, subj);
                intentMail.PutExtra(Android.Content.Intent.ExtraText, extraMessage);
                // A chooser is used so the user picks the mail client instead of the system
                // choosing one by the MIME type alone.
                StartActivity(Android.Content.Intent.CreateChooser(intentMail, "Package error email"));
            }
             
        }
        
        /// <summary>
        /// Despite the restore wording, this pushes local state outward. It timestamps
        /// App.syncState, passes it to IO.SaveData, calls InitSync, awaits UploadSync for the
        /// provider, and then calls stopSync. It returns false without doing anything when the
        /// network is unavailable.
        /// </summary>
        async Task<bool> RestoreSync(SyncProvider syncProvider) 
        { 
            try
            {
                if (NetworkStatusMonitor.GetIsNetworkAvailable())
                {
                    // The timestamp is taken before saving, so the saved copy and the uploaded
                    // state carry the same time.
                    App.syncState.Fecha = DateTime.Now;
                    IO.SaveData(App.syncState);

                    App.syncState.InitSync();

                    await ClaseBackupSync.UploadSync(syncProvider, App.syncState);

                    App.syncState.stopSync();

                    return true;

                }
                else
                {
                    return false;
                }
            }
            catch(Exception ex)
            {
                
                // Appended rather than assigned; the OK-click callers clear App.errorSyncResult
                // first, so the text holds only this run's failure.
                App.errorSyncResult += ex.ToString();
                return false;
            }
        }
        
        /// <summary>
        /// The OneDrive sync upload uses its own progress bar and the sync OK icon, and the
        /// operation OK icon is cleared too so only the latest result shows.
        /// </summary>
        async void RestoreSyncODOkClicked(object sender, DialogClickEventArgs args)
        {
            App.errorSyncResult = string.Empty;
            imgODOperOK.Visibility = ViewStates.Gone;
            imgODSyncOK.Visibility = ViewStates.Gone;
            progressODRestoreSync.Visibility = ViewStates.Visible; 
            
            var result = await RestoreSync(SyncProvider.OneDrive);

            progressODRestoreSync.Visibility = ViewStates.Gone;
            
            if (result)
            {
                imgODSyncOK.Visibility = ViewStates.Visible;
            }

        }
        /// <summary>
        /// Google Drive has no separate sync indicator, so the upload reuses progressGDOper and
        /// imgGDOperOK, the same controls as backup.
        /// </summary>
        async void RestoreSyncGDOkClicked(object sender, DialogClickEventArgs e)
        {

            App.errorSyncResult = string.Empty;
            imgGDOperOK.Visibility = ViewStates.Gone;
            progressGDOper.Visibility = ViewStates.Visible;

            var result = await RestoreSync(SyncProvider.GDrive);

            progressGDOper.Visibility = ViewStates.Gone;
            if (result)
            {
                imgGDOperOK.Visibility = ViewStates.Visible;
            }

        }
        
        /// <summary>
        /// Left empty on purpose: the alert dialog closes itself when a button is pressed, so
        /// cancelling needs no further work.
        /// </summary>
        void RestoreSyncODCancelClicked(object sender, DialogClickEventArgs args)
        {
            
        }
        void RestoreSyncGDCancelClicked(object sender, DialogClickEventArgs args)
        {

        }
        
        
        
        /// <summary>
        /// Opens the settings detail activity on its store page with request code 30.
        /// OnActivityResult re-runs CheckPurchases for that code, so a purchase enables the login
        /// buttons on return.
        /// </summary>
        void BtnBuyProVersion_Click(object sender, EventArgs e)
        {

            var intent = new Intent(Activity, typeof(SettingsActivityDetail));
            intent.PutExtra("Setting", "Store");
            this.StartActivityForResult(intent, 30);

        }
        /// <summary>
        /// Public entry for applying a chosen backup, identified by provider and date string. Each
        /// branch clears the backup error text, shows that provider's progress, awaits
        /// ClaseBackupSync.RestoreBackup, and on success re-initialises App.deliverCollection from
        /// IO.LoadDataDelivers so the restored deliveries are used. A provider value other than the
        /// two handled does nothing.
        /// </summary>
        public async void RestoreBackup(SyncProvider syncProvider, string date)
        {
            if (syncProvider == SyncProvider.OneDrive)
            {
                App.errorBackupResult = string.Empty;
                imgODOperOK.Visibility = ViewStates.Gone;
                imgODSyncOK.Visibility = ViewStates.Gone;
                progressODOper.Visibility = ViewStates.Visible;

                var result = await ClaseBackupSync.RestoreBackup(syncProvider, date);
                progressODOper.Visibility = ViewStates.Gone;
                
                if (result)
                {
                    imgODOperOK.Visibility = ViewStates.Visible;
                    App.deliverCollection.Init(IO.LoadDataDelivers(), false, false);
                }
            }
            else if (syncProvider == SyncProvider.GDrive)
            {
                App.errorBackupResult = string.Empty;
                imgGDOperOK.Visibility = ViewStates.Gone;
                progressGDOper.Visibility = ViewStates.Visible;

                var result = await ClaseBackupSync.RestoreBackup(syncProvider, date);

                progressGDOper.Visibility = ViewStates.Gone;
                if (result)
                {
                    imgGDOperOK.Visibility = ViewStates.Visible;
                    App.deliverCollection.Init(IO.LoadDataDelivers(), false, false);
                }
            }
            
        }

        /// <summary>
        /// OneDrive login. Without a network it returns silently with no progress shown. Otherwise
        /// it sets the auth UI parent to this activity, calls RemoveAllTokenFromVault before
        /// LoginAsync, and after the await fetches user details only if oneDriveIsLogin was set
        /// meanwhile by OnActivityResult (request 0, result 2003).
        /// </summary>
        async void BtnSyncODLogin_Click(object sender, EventArgs e)
        {

            AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment.BtnSyncODLogin_Click", true, true);

            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                return;
            }
            
            // The host activity is published through App.AuthUIParent before LoginAsync is
            // awaited.
            App.AuthUIParent = Activity;
            progressODLogin.Visibility = ViewStates.Visible;
            ClaseBackupSync.RemoveAllTokenFromVault(SyncProvider.OneDrive);

            await ClaseBackupSync.LoginAsync(SyncProvider.OneDrive);
            progressODLogin.Visibility = ViewStates.Invisible;

            if (oneDriveIsLogin)
            {
                await ClaseBackupSync.GetUserDetails(SyncProvider.OneDrive);
            }
            AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment.BtnSyncODLogin_Click ShowHideLayoutsLogin", true, true);
            // The layout follows settings.onedriveLogin, which is not written anywhere in this
            // class, so the view reflects whatever value the calls above leave it with.
            ShowHideLayoutsLogin();
            // Reset after every attempt so a success flag from one login cannot carry into the
            // next.
            oneDriveIsLogin = false;

        }

        /// <summary>
        /// Needs a network before even asking, because the accepted path awaits a remote LogOut.
        /// Only after LogOut does it wipe the OneDrive texts, the switch settings, the last-backup
        /// stamp and the stored account fields.
        /// </summary>
        void BtnSyncODLogout_Click(object sender, EventArgs e)
        {

            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                return;
            }

            var lab = new MaterialAlertDialogBuilder(Activity).Create();
            lab.SetMessage(Resources.GetString(Resource.String.sure_logout));
            lab.SetTitle(Resources.GetString(Resource.String.logout));

            lab.SetButton((int)DialogButtonType.Positive, Resources.GetString(Resource.String.accept), async (o, args) =>
            {
                await ClaseBackupSync.LogOut(SyncProvider.OneDrive);

                txtODName.Text = string.Empty;
                txtODEmail.Text = string.Empty;
                // The automatic backup and sync switch settings are cleared, but the switch
                // widgets are not updated here. They are seeded from settings again only when the
                // view is recreated.
                App.settings.onedriveAutomaticBackup = false;
                App.settings.onedriveSyncDevices = false;
                App.settings.onedriveLastBackup = string.Empty;

                App.settings.onedriveEmail = string.Empty;
                App.settings.onedriveStoredAccountKey = string.Empty;
                App.settings.onedriveUser = string.Empty;
                AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment.BtnSyncODLogout_Click ShowHideLayoutsLogin", true, true);
                ShowHideLayoutsLogin();

            });
            lab.SetButton((int)DialogButtonType.Negative, Resources.GetString(Resource.String.cancel), (o, args) =>
            {
            });

            lab.Show();

        }
        /// <summary>
        /// Google Drive logout is purely local and needs no network: on Accept it clears the login
        /// flag, the client's IsAuthorized, the switch settings, the backup stamp, and every stored
        /// key and token field, then redraws.
        /// </summary>
        void BtnSyncGDLogout_Click(object sender, EventArgs e)
        {

            
            var lab = new MaterialAlertDialogBuilder(Activity).Create();
            lab.SetMessage(Resources.GetString(Resource.String.sure_logout));
            lab.SetTitle(Resources.GetString(Resource.String.logout));

            lab.SetButton((int)DialogButtonType.Positive, Resources.GetString(Resource.String.accept), (o, args) =>
            {
                App.settings.gdriveLogin = false;
                App.gDriveClient.IsAuthorized = false;
                App.settings.gdriveAutomaticBackup = false;
                App.settings.gdriveSyncDevices = false;
                App.settings.gdriveLastBackup = string.Empty;

                App.settings.gdriveEmail = string.Empty;
                App.settings.gdriveStoredAccountAccessKey = string.Empty;
                App.settings.gdriveStoredAccountKey = string.Empty;
                App.settings.gdriveStoredAccountRefreshKey = string.Empty;
                App.settings.gdriveTokenLastAccess = string.Empty;
                App.settings.gdriveUser = string.Empty;
                AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment.BtnSyncGDLogout_Click ShowHideLayoutsLogin", true, true);
                ShowHideLayoutsLogin();

            });
            lab.SetButton((int)DialogButtonType.Negative, Resources.GetString(Resource.String.cancel), (o, args) =>
            {
            });

            lab.Show();
            
        }

        /// <summary>
        /// Starts Google Drive sign-in only when online, passing this fragment to Login. Only
        /// OnActivityResult hides progressGDLogin again, so the bar stays visible until a result
        /// arrives.
        /// </summary>
        void BtnSyncGDLogin_Click(object sender, EventArgs e)
        {

            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                progressGDLogin.Visibility = ViewStates.Visible;
                ClaseBackupSync.Login(SyncProvider.GDrive, Activity,this);
            }

        }
        /// <summary>
        /// Fragment.OnActivityResult is deprecated in AndroidX, and the attribute carries that
        /// status onto this override.
        /// </summary>
        [Obsolete]
        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (requestCode == App.RC_SIGN_IN)
            {
                // GetResult with the ApiException class throws that exception when sign-in failed,
                // which sends control to the catch block that marks Google Drive as logged out.
                var task = GoogleSignIn.GetSignedInAccountFromIntent(data);
                try
                {
                    var account = task.GetResult(Class.FromType(typeof(ApiException))) as GoogleSignInAccount;
                    App.AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment-OnActivityResult DisplayName GD: " + account.DisplayName, true, true);
                    App.AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment-OnActivityResult Email GD: " + account.Email, true, true);
                    App.AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment-OnActivityResult FamilyName GD: " + account.FamilyName, true, true);
                    App.AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment-OnActivityResult GivenName GD: " + account.GivenName, true, true);
                    App.AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment-OnActivityResult RequestedScopes GD: " + account.RequestedScopes, true, true);
                    // Only whether a server auth code arrived is logged, never its value.
                    App.AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment-OnActivityResult ServerAuthCode GD: " + (string.IsNullOrEmpty(account.ServerAuthCode) ? "none" : "received"), true, true);
                    

                    // The auth code is stored and exchanged for a token before resultCode is
                    // checked, so the exchange runs for any result whose intent held an account.
                    ClaseBackupSync.SetAuthCode(SyncProvider.GDrive, account.ServerAuthCode);

                    await ClaseBackupSync.RequestAccessToken(SyncProvider.GDrive);

                    // Login flags and the user's name and email are only committed for an Ok
                    // result. The values go through ClaseBackupSync's setters and are read back
                    // through its getters into settings.
                    if (resultCode == (int)Android.App.Result.Ok)
                    {
                        App.settings.gdriveLogin = true;
                        App.gDriveClient.IsAuthorized = true;
                        ClaseBackupSync.SetUser(SyncProvider.GDrive, account.DisplayName);
                        ClaseBackupSync.SetEmail(SyncProvider.GDrive, account.Email);
                        App.settings.gdriveUser = ClaseBackupSync.User(SyncProvider.GDrive);
                        App.settings.gdriveEmail = ClaseBackupSync.Email(SyncProvider.GDrive);
                    }
                    progressGDLogin.Visibility = ViewStates.Invisible;
                    AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment.OnActivityResult requestCode==App.RC_SIGN_IN ShowHideLayoutsLogin", true, true);
                    ShowHideLayoutsLogin();

                }
                catch (Exception)
                {
                    
                    // Any failure, including a null account or a failed token request, resets both
                    // login flags, hides the progress bar and redraws the layout as logged out.
                    App.settings.gdriveLogin = false;
                    App.gDriveClient.IsAuthorized = false;
                    progressGDLogin.Visibility = ViewStates.Invisible;
                    AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment.OnActivityResult [ERROR] ShowHideLayoutsLogin", true, true);
                    ShowHideLayoutsLogin();
                }



            }
            else if(requestCode == 30)
            {
                CheckPurchases();
            }
            else if (requestCode == 0)
            {
                // Result 2003 sets oneDriveIsLogin and 2001 clears it. Any other code leaves the
                // flag and the progress bar unchanged and only redraws the layout.
                if (resultCode == 2003)
                {
                    oneDriveIsLogin = true;

                    progressODLogin.Visibility = ViewStates.Invisible;
                    
                }
                else if (resultCode == 2001)
                {
                    oneDriveIsLogin = false;
                    
                    progressODLogin.Visibility = ViewStates.Invisible;
                }

                AddToLog(errorSB.Sync, errorType.INFO, "SettingsSyncFragment.OnActivityResult RequestCode==0 ShowHideLayoutsLogin", true, true);
                ShowHideLayoutsLogin();

            }
        }

        /// <summary>
        /// Pro gate: without settings.isLocalProEnabled the buy card shows and both login buttons
        /// are disabled; with it the card hides and login is enabled. The logout and operation
        /// buttons are not touched here.
        /// </summary>
        void CheckPurchases()
        {
            buyProCardView.Visibility = settings.isLocalProEnabled ? ViewStates.Gone : ViewStates.Visible;
            btnSyncODLogin.Enabled = settings.isLocalProEnabled;
            btnSyncGDLogin.Enabled = settings.isLocalProEnabled;
        }
    }

}
