/*
 * Stores the app's preferences and sync state in Android's default shared preferences and exposes
 * each entry as a typed property. Every property pairs a key-name constant with a default
 * constant. Its getter calls GetValueOrDefault, which picks the typed read from the runtime type
 * of the default. Its setter calls AddOrUpdateValue, which picks the typed write from the runtime
 * type of the assigned value and applies one edit per assignment. Nothing is cached in the class,
 * so every get reads the store afresh. No member removes a key, so once a key is written the saved
 * value replaces the default for later reads.
 */
using Android.Content;
using AndroidX.Preference;

namespace Packages_Tracker
{
    /// <summary>
    /// One Settings object wraps one preferences store. Several objects built on the same context
    /// read and write the same entries, because each property maps to a fixed key string and no
    /// state is held between calls.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Assigned once in the constructor; every getter reads from it and every setter opens a
        /// new editor on it.
        /// </summary>
        private ISharedPreferences localSettings;

        /// <summary>
        /// Key strings are the names actually saved on the device. Changing one makes existing
        /// installs read the default again, because the entry saved under the old text is no longer
        /// looked up.
        /// </summary>
        private const string deliversDBIndexKeyName = "deliversDBIndex";
        private const string syncDBIndexKeyName = "syncDBIndex";
        private const string lastDateOpenAppKeyName = "lastDateOpenApp";
        private const string isDBModifiedKeyName = "isDBModified";

        /// <summary>
        /// Keys for how the package list is filtered, sorted, swiped and displayed; each backs the
        /// property whose name matches the constant without its KeyName ending.
        /// </summary>
        private const string listElementSearchKeyName = "listElementSearch";
        private const string listElementVisibleKeyName = "listElementVisible";
        private const string listElementVisibleStringKeyName = "listElementVisibleString";
        private const string listElementVisibleFixStringKeyName = "listElementVisibleFixString";
        private const string listElementSortKeyName = "listElementSort";
        private const string listElementSortAscDescKeyName = "listElementSortAscDesc";
        private const string listElementJustDeliveredDaysKeyName = "listElementJustDeliveredDays";
        private const string showButtonOnCommandBarKeyName = "showButtonOnCommandBar";
        private const string showUpdatedItemsKeyName = "showUpdatedItems";
        private const string listElementNumSegVisibleKeyName = "listElementNumSegVisible";
        private const string listElementArchivedVisibleKeyName = "listElementArchivedVisible";
        private const string listElementSwipeEnabledKeyName = "listElementSwipeEnabled";
        private const string listElementSwipeRightKeyName = "listElementSwipeRight";
        private const string listElementSwipeLeftKeyName = "listElementSwipeLeft";

        /// <summary>
        /// Keys for the two cloud-drive client identities; ODClient, ODClientS, GDClient and
        /// GDClientS read the matching default constants until a value is saved under these keys.
        /// </summary>
        private const string ODClientKeyName = "ODClient";
        private const string ODClientSKeyName = "ODClientS";

        private const string onedriveLoginKeyName = "onedriveLogin";
        private const string onedriveLastBackupKeyName = "onedriveLastBackup";
        private const string onedriveAutomaticBackupKeyName = "onedriveAutomaticBackup";
        private const string onedriveSyncDevicesKeyName = "onedriveSyncDevices";
        private const string onedriveStoredAccountKeyKeyName = "onedriveStoredAccountKey";
        private const string onedriveUserKeyName = "onedriveUser";
        private const string onedriveEmailKeyName = "onedriveEmail";
        private const string securityEnabledKeyName = "securityEnabled";

        private const string GDClientKeyName = "GDClient";
        private const string GDClientSKeyName = "GDClientS";
        private const string gdriveLoginKeyName = "gdriveLogin";
        private const string gdriveLastBackupKeyName = "gdriveLastBackup";
        private const string gdriveAutomaticBackupKeyName = "gdriveAutomaticBackup";
        private const string gdriveSyncDevicesKeyName = "gdriveSyncDevices";
        private const string gdriveStoredAccountKeyKeyName = "gdriveStoredAccountKey";
        private const string gdriveStoredAccountAccessKeyKeyName = "gdriveStoredAccountAccessKey";
        private const string gdriveStoredAccountRefreshKeyKeyName = "gdriveStoredAccountRefreshKey";
        private const string gdriveUserKeyName = "gdriveUser";
        private const string gdriveEmailKeyName = "gdriveEmail";
        /// <summary>
        /// The saved key text is spelled differently from this constant's name. Keep it exactly as
        /// written so values saved earlier are still found by gdriveTokenLastAccess.
        /// </summary>
        private const string gdriveTokenLastAccessKeyName = "gdriveTokenLastAcess";

        private const string notificationEnabledKeyName = "notificationEnabled";

        private const string startUpdateEnabledKeyName = "startUpdateEnabled";
        private const string startUpdateCaptchaEnabledKeyName = "startUpdateCaptchaEnabled";
        private const string emailCrashEnabledKeyName = "emailCrashEnabled";
        private const string startupNotificationKeyName = "startupNotification";
        private const string errorNotificationKeyName = "errorNotification";
        private const string blockLocationSearchKeyName = "blockLocationSearch";
        private const string includeNewProvidersNewVersionKeyName = "includeNewProvidersNewVersion";
        private const string showSortMostUsedCouriersKeyName = "showSortMostUsedCouriers";
        /// <summary>
        /// The saved key text starts with "startCheck" although the constant and property say
        /// "startup"; the property reads and writes only this text.
        /// </summary>
        private const string startupCheckClipboardEnabledKeyName = "startCheckClipboardEnabled";
        private const string batteryOptimizationRequestKeyName = "batteryOptimizationRequest";

        /// <summary>
        /// Report and local flags come in enabled/pending pairs with separate keys, so writing one
        /// member of a pair never changes the other.
        /// </summary>
        private const string appReportEnabledKeyName = "appReportEnabled";
        private const string appReportEnabledTempKeyName = "appReportEnabledTemp";
        private const string isLocalEnabledKeyName = "isLocalEnabled";
        private const string isLocalEnabledPendingKeyName = "isLocalEnabledPending";
        private const string isLocalProEnabledKeyName = "isLocalProEnabled";
        private const string isLocalProEnabledPendingKeyName = "isLocalProEnabledPending";
        private const string localIDKeyName = "localID";
        private const string localVersionKeyName = "localVersion";

        private const string themeKeyName = "theme";
        private const string themeDarkKeyName = "themeDark";
        private const string themeFromSystemKeyName = "themeFromSystem";

        private const string excepLastExceptionMessageKeyName = "excepLastExceptionMessage";

        private const string currentCultureKeyName = "currentCulture";

        private const string uniqueIDKeyName = "uniqueID";

        private const string shortcutHistoryID1KeyName = "shortcutHistoryID1";
        private const string shortcutHistoryID2KeyName = "shortcutHistoryID2";

        private const string actualVersionKeyName = "actualVersion";

        private const string deviceIDKeyName = "deviceID";

        // for widget management

        private const string widgetListProviderKeyName = "widgetListProvider";
        /// <summary>
        /// Together with widgetListProviderKeyName, these keys hold the widget settings as plain
        /// strings.
        /// </summary>
        private const string widgetPackageProviderKeyName = "widgetPackageProvider";

        /// <summary>
        /// Keys for the service account state and one service option; all four are independent
        /// entries.
        /// </summary>
        private const string serviceLoginKeyName = "serviceLogin";
        private const string serviceUserKeyName = "serviceUser";
        private const string serviceUserNameKeyName = "serviceUserName";
        private const string serviceAmazonUpdateOrderNumbersFirstKeyName = "serviceAmazonUpdateOrderNumbersFirst";

        /// <summary>
        /// Defaults are returned while a key has never been written, and their C# type also picks
        /// the typed store call used to read the key. Each default must therefore have the same
        /// type the matching setter writes: an int default reads with GetInt, a string default with
        /// GetString.
        /// </summary>
        private const int deliversDBIndexDefault = 1;
        private const int syncDBIndexDefault = 1;
        /// <summary>
        /// Held as text because the typed store calls have no DateTime form; this literal is
        /// DateTime.MinValue written in sortable ISO form.
        /// </summary>
        private const string lastDateOpenAppDefault = "0001-01-01T00:00:00";
        private const bool isDBModifiedDefault = false;

        /// <summary>
        /// An empty string rather than null, so a reader that has never saved a search gets text it
        /// can use directly.
        /// </summary>
        private const string listElementSearchDefault = "";
        private const int listElementVisibleDefault = 0; //  0: all
        //  1: undelivered + inTransit + delivered today
        //  2: undelivered + inTransit
        //  3: just delivered + inTransit
        //  4: just delivered
        //  5: undelivered + inTransit + infoReceived
        //  6: specific
        private const string listElementVisibleStringDefault = "";
        /// <summary>
        /// Both visibility strings default to empty, meaning nothing has been saved for them yet.
        /// </summary>
        private const string listElementVisibleFixStringDefault = "";
        private const int listElementSortDefault = 0; //  0: date added desc,
        //  1: alphabetical name asc, 
        //  2: alphabetical courier name asc, 
        //  3: status, asc, 
        //  4: last update date, desc, 
        //  5: alphabetical name, desc, 
        //  6: alphabeticla courier name, desc 
        //  7: status, desc
        private const int listElementSortAscDescDefault = 0; // 0: asc, 1: desc
        /// <summary>
        /// listElementNumSegVisible starts false and listElementArchivedVisible starts true until
        /// each is saved.
        /// </summary>
        private const bool listElementNumSegVisibleDefault = false;
        private const bool listElementArchivedVisibleDefault = true;

        /// <summary>
        /// Read back as 3 until another day count is written; the property stores any int,
        /// including zero or negatives.
        /// </summary>
        private const int listElementJustDeliveredDaysDefault = 3;
        private const bool showButtonOnCommandBarDefault = false;
        private const bool showUpdatedItemsDefault = true;
        private const bool listElementSwipeEnabledDefault = true;
        /// <summary>
        /// Both swipe directions share this numbering, and by default right deletes while left
        /// updates.
        /// </summary>
        private const int listElementSwipeRightDefault = 0; //  0: delete,
        //  1: update
        //  2: mark delivered
        private const int listElementSwipeLeftDefault = 1; //  0: delete,
        //  1: update
        //  2: mark delivered

        private const bool notificationEnabledDefault = true;

        /// <summary>
        /// Both start-up update flags read true on a fresh install, while the crash, notification,
        /// location and provider flags below read false.
        /// </summary>
        private const bool startUpdateEnabledDefault = true;
        private const bool startUpdateCaptchaEnabledDefault = true;
        private const bool emailCrashEnabledDefault = false;
        private const bool startupNotificationDefault = false;
        private const bool errorNotificationDefault = false;
        private const bool blockLocationSearchDefault = false;
        private const bool includeNewProvidersNewVersionDefault = false;
        private const bool showSortMostUsedCouriersDefault = false;
        /// <summary>
        /// Reads true until turned off, even though most neighbouring flags default to false.
        /// </summary>
        private const bool startupCheckClipboardEnabledDefault = true;

        private const bool batteryOptimizationRequestDefault = true;

        /// <summary>
        /// Each enabled flag defaults to false while its pending companion defaults to an empty
        /// string, so each pair is read through GetBoolean and GetString respectively.
        /// </summary>
        private const bool appReportEnabledDefault = false;
        private const bool appReportEnabledTempDefault = false;
        private const bool isLocalEnabledDefault = false;
        private const string isLocalEnabledPendingDefault = "";
        private const bool isLocalProEnabledDefault = false;
        private const string isLocalProEnabledPendingDefault = "";
        private const string localIDDefault = "";
        /// <summary>
        /// Read by localVersion until a number has been written.
        /// </summary>
        private const int localVersionDefault = 15;

        /// <summary>
        /// Returned by ODClient and ODClientS while their keys hold nothing; writing either
        /// property replaces this text for all later reads.
        /// </summary>
        private const string ODClientDefault = "YOUR_ONEDRIVE_CLIENT_ID";
        private const string ODClientSDefault = "YOUR_ONEDRIVE_CLIENT_SECRET";
        private const bool onedriveLoginDefault = false;
        private const string onedriveLastBackupDefault = "";
        private const bool onedriveAutomaticBackupDefault = false;
        private const bool onedriveSyncDevicesDefault = false;
        private const string onedriveStoredAccountKeyDefault = "";
        private const string onedriveUserDefault = "";
        private const string onedriveEmailDefault = "";
        /// <summary>
        /// securityEnabled has its own key and reads false until written, independent of the
        /// OneDrive login flag.
        /// </summary>
        private const bool securityEnabledDefault = false;

        private const string GDClientDefault = "YOUR_GOOGLE_CLIENT_ID";
        private const string GDClientSDefault = "YOUR_GOOGLE_CLIENT_SECRET";
        private const bool gdriveLoginDefault = false;
        private const string gdriveLastBackupDefault = "";
        private const bool gdriveAutomaticBackupDefault = false;
        private const bool gdriveSyncDevicesDefault = false;
        private const string gdriveStoredAccountKeyDefault = "";
        private const string gdriveStoredAccountAccessKeyDefault = "";
        private const string gdriveStoredAccountRefreshKeyDefault = "";
        private const string gdriveUserDefault = "";
        private const string gdriveEmailDefault = "";
        /// <summary>
        /// Text form of DateTime.MinValue with minutes only, laid out differently from
        /// lastDateOpenAppDefault. The getter returns it unchanged until a timestamp is written.
        /// </summary>
        private const string gdriveTokenLastAccessDefault = "01/01/0001 00:00";

        /// <summary>
        /// Also returned by the theme getter when reading the saved entry throws.
        /// </summary>
        private const int themeDefault = 0;
        private const bool themeDarkDefault = false;
        private const bool themeFromSystemDefault = false;

        private const string excepLastExceptionMessageDefault = "";

        /// <summary>
        /// An empty culture string stands for nothing saved yet; the getter does not substitute the
        /// device culture.
        /// </summary>
        private const string currentCultureDefault = "";

        /// <summary>
        /// Empty until some caller writes an ID; this class never generates one.
        /// </summary>
        private const string uniqueIDDefault = "";

        private const string shortcutHistoryID1Default = "";
        private const string shortcutHistoryID2Default = "";

        private const string actualVersionDefault = "";

        private const string deviceIDDefault = "";

        private const bool serviceLoginDefault = false;
        private const string serviceUserDefault = "";
        private const string serviceUserNameDefault = "";
        /// <summary>
        /// The one service option that reads true before it is ever written; the login flag and
        /// user strings start false or empty.
        /// </summary>
        private const bool serviceAmazonUpdateOrderNumbersFirstDefault = true;

        /// <summary>
        /// Widget provider strings start empty.
        /// </summary>
        private const string widgetListProviderDefault = "";
        private const string widgetPackageProviderDefault = "";

        /// <summary>
        /// Binds to the default shared-preferences file of the given context, the same store that
        /// AndroidX PreferenceManager hands out for it. Entries written elsewhere through that
        /// store are therefore visible here.
        /// </summary>
        public Settings(Context context)
        {
            localSettings = PreferenceManager.GetDefaultSharedPreferences(context);
        }

        /// <summary>
        /// Writes one entry and commits it. The write call is chosen by the lowercase runtime type
        /// name of value: assigning 3 to listElementJustDeliveredDays boxes an int whose type name
        /// Int32 lowers to int32, so PutInt runs. A value whose type name matches no case is not
        /// put, yet Apply still runs. value must not be null because GetType is called on it, so
        /// assigning null to a string property throws before anything is saved.
        /// </summary>
        private void AddOrUpdateValue(string key, object value)
        {
            // A new editor per call makes every property assignment its own commit; setting
            // several properties in a row issues several Apply calls rather than one batch.
            ISharedPreferencesEditor settings = localSettings.Edit();

            // The switch looks at the boxed value's actual type, not at the property's declared
            // type, so the saved type of the entry follows what was assigned.
            switch (value.GetType().Name.ToLower())
            {
                case "string":
                    settings.PutString(key, (string)value);
                    break;
                case "int32":
                    settings.PutInt(key, (int)value);
                    break;
                case "boolean":
                    settings.PutBoolean(key, (bool)value);
                    break;
                case "float":
                    settings.PutFloat(key, (float)value);
                    break;
            }
            // Apply updates the in-memory store at once and writes to disk in the background. A
            // getter called straight after sees the new value, and the setter does not wait for
            // storage.
            settings.Apply();
        }

        /// <summary>
        /// Reads key with the typed getter chosen from the runtime type of defaultValue, and
        /// returns defaultValue if the key is absent. Example:
        /// GetValueOrDefault&lt;bool&gt;("themeDark", false) boxes false as Boolean, matches case
        /// boolean and calls GetBoolean(key, false). defaultValue must be non-null, and the entry
        /// saved under key must have that same type, since the Android getters throw when the saved
        /// entry has a different type.
        /// </summary>
        private T GetValueOrDefault<T>(string key, T defaultValue)
        {
            // value is the default, passed to each typed getter as its fallback.
            T value = (T)defaultValue;
            // dynamic lets every case hold its own result type and postpones the conversion to T
            // until the return statement.
            dynamic tempValue = null;

            switch (defaultValue.GetType().Name.ToLower())
            {
                case "string":
                    // The cast through object is required because C# has no direct conversion from
                    // an unconstrained T to string or int. At run time it is a reference cast for
                    // strings and an unbox for value types.
                    tempValue = localSettings.GetString(key, (string)(object)value);
                    break;
                case "int32":
                    tempValue = localSettings.GetInt(key, (int)(object)value);
                    break;
                case "long":
                    tempValue = localSettings.GetLong(key, (long)(object)value);
                    break;
                case "boolean":
                    tempValue = localSettings.GetBoolean(key, (bool)(object)value);
                    break;
                case "float":
                    tempValue = localSettings.GetFloat(key, (float)(object)value);
                    break;
            }

            // Converts the dynamic result back to T; if no case matched, tempValue is still null
            // and the cast fails for value types such as int.
            return (T)tempValue;
        }

        /// <summary>
        /// Reads 1 until written and stores whatever int is assigned, with no range check.
        /// syncDBIndex is a separate key, so changing one leaves the other as it was.
        /// </summary>
        public int deliversDBIndex
        {
            get
            {
                return this.GetValueOrDefault<int>(deliversDBIndexKeyName, deliversDBIndexDefault);
            }
            set
            {
                this.AddOrUpdateValue(deliversDBIndexKeyName, value);
            }
        }

        /// <summary>
        /// Starts at 1 like deliversDBIndex but lives under its own key.
        /// </summary>
        public int syncDBIndex
        {
            get
            {
                return this.GetValueOrDefault<int>(syncDBIndexKeyName, syncDBIndexDefault);
            }
            set
            {
                this.AddOrUpdateValue(syncDBIndexKeyName, value);
            }
        }

        /// <summary>
        /// Stored as text, so callers own its date format. The getter returns whatever string was
        /// last assigned, or DateTime.MinValue in sortable form before the first write.
        /// </summary>
        public string lastDateOpenApp
        {
            get
            {
                return this.GetValueOrDefault<string>(lastDateOpenAppKeyName, lastDateOpenAppDefault);
            }
            set
            {
                this.AddOrUpdateValue(lastDateOpenAppKeyName, value);
            }
        }

        /// <summary>
        /// Boolean read through GetBoolean; false until a setter call changes it, and it keeps its
        /// last written value across restarts because it lives in preferences.
        /// </summary>
        public bool isDBModified
        {
            get
            {
                return this.GetValueOrDefault<bool>(isDBModifiedKeyName, isDBModifiedDefault);
            }
            set
            {
                this.AddOrUpdateValue(isDBModifiedKeyName, value);
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when no search has been saved.
        /// </summary>
        public string listElementSearch
        {
            get
            {
                return this.GetValueOrDefault<string>(listElementSearchKeyName, listElementSearchDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementSearchKeyName, value);
            }
        }

        /// <summary>
        /// Integer mode code as numbered beside listElementVisibleDefault. Any int is stored and
        /// returned unchanged, so a number outside that list comes back as is.
        /// </summary>
        public int listElementVisible
        {
            get
            {
                return this.GetValueOrDefault<int>(listElementVisibleKeyName, listElementVisibleDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementVisibleKeyName, value);
            }
        }

        /// <summary>
        /// Free text, empty until written; the getter returns it exactly as saved.
        /// </summary>
        public string listElementVisibleString
        {
            get
            {
                return this.GetValueOrDefault<string>(listElementVisibleStringKeyName, listElementVisibleStringDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementVisibleStringKeyName, value);
            }
        }

        /// <summary>
        /// Second visibility string under its own key, independent of listElementVisibleString.
        /// </summary>
        public string listElementVisibleFixString
        {
            get
            {
                return this.GetValueOrDefault<string>(listElementVisibleFixStringKeyName, listElementVisibleFixStringDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementVisibleFixStringKeyName, value);
            }
        }

        /// <summary>
        /// Sort code from the list beside listElementSortDefault. Direction has its own key in
        /// listElementSortAscDesc, so the two numbers are saved and read independently.
        /// </summary>
        public int listElementSort
        {
            get
            {
                return this.GetValueOrDefault<int>(listElementSortKeyName, listElementSortDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementSortKeyName, value);
            }
        }

        /// <summary>
        /// 0 or 1 per the note beside its default, saved apart from listElementSort.
        /// </summary>
        public int listElementSortAscDesc
        {
            get
            {
                return this.GetValueOrDefault<int>(listElementSortAscDescKeyName, listElementSortAscDescDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementSortAscDescKeyName, value);
            }
        }

        /// <summary>
        /// Number of days as an int, read as 3 until written.
        /// </summary>
        public int listElementJustDeliveredDays
        {
            get
            {
                return this.GetValueOrDefault<int>(listElementJustDeliveredDaysKeyName, listElementJustDeliveredDaysDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementJustDeliveredDaysKeyName, value);
            }
        }

        /// <summary>
        /// Both command-bar and updated-items flags are plain booleans; the first reads false and
        /// the second true before any write.
        /// </summary>
        public bool showButtonOnCommandBar
        {
            get
            {
                return this.GetValueOrDefault<bool>(showButtonOnCommandBarKeyName, showButtonOnCommandBarDefault);
            }
            set
            {
                this.AddOrUpdateValue(showButtonOnCommandBarKeyName, value);
            }
        }

        public bool showUpdatedItems
        {
            get
            {
                return this.GetValueOrDefault<bool>(showUpdatedItemsKeyName, showUpdatedItemsDefault);
            }
            set
            {
                this.AddOrUpdateValue(showUpdatedItemsKeyName, value);
            }
        }

        /// <summary>
        /// Saved apart from the two direction codes, so switching swipes off and on again keeps
        /// listElementSwipeRight and listElementSwipeLeft as they were.
        /// </summary>
        public bool listElementSwipeEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(listElementSwipeEnabledKeyName, listElementSwipeEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementSwipeEnabledKeyName, value);
            }
        }

        /// <summary>
        /// Reads 0 until written, the code marked delete in the note beside its default.
        /// </summary>
        public int listElementSwipeRight
        {
            get
            {
                return this.GetValueOrDefault<int>(listElementSwipeRightKeyName, listElementSwipeRightDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementSwipeRightKeyName, value);
            }
        }

        /// <summary>
        /// Reads 1, the update code, until written. Left and right are separate keys, so both can
        /// be set to the same action.
        /// </summary>
        public int listElementSwipeLeft
        {
            get
            {
                return this.GetValueOrDefault<int>(listElementSwipeLeftKeyName, listElementSwipeLeftDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementSwipeLeftKeyName, value);
            }
        }

        public bool listElementNumSegVisible
        {
            get
            {
                return this.GetValueOrDefault<bool>(listElementNumSegVisibleKeyName, listElementNumSegVisibleDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementNumSegVisibleKeyName, value);
            }
        }

        /// <summary>
        /// Reads true before its first write, unlike listElementNumSegVisible, which reads false.
        /// </summary>
        public bool listElementArchivedVisible
        {
            get
            {
                return this.GetValueOrDefault<bool>(listElementArchivedVisibleKeyName, listElementArchivedVisibleDefault);
            }
            set
            {
                this.AddOrUpdateValue(listElementArchivedVisibleKeyName, value);
            }
        }

        /// <summary>
        /// Notifications read as enabled on a fresh install because the default is true.
        /// </summary>
        public bool notificationEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(notificationEnabledKeyName, notificationEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(notificationEnabledKeyName, value);
            }
        }

        /// <summary>
        /// Both start-up update properties read true until false is saved.
        /// </summary>
        public bool startUpdateEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(startUpdateEnabledKeyName, startUpdateEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(startUpdateEnabledKeyName, value);
            }
        }

        public bool startUpdateCaptchaEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(startUpdateCaptchaEnabledKeyName, startUpdateCaptchaEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(startUpdateCaptchaEnabledKeyName, value);
            }
        }

        /// <summary>
        /// This and the following flags down to showSortMostUsedCouriers read false until written.
        /// </summary>
        public bool emailCrashEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(emailCrashEnabledKeyName, emailCrashEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(emailCrashEnabledKeyName, value);
            }
        }

        public bool startupNotification
        {
            get
            {
                return this.GetValueOrDefault<bool>(startupNotificationKeyName, startupNotificationDefault);
            }
            set
            {
                this.AddOrUpdateValue(startupNotificationKeyName, value);
            }
        }

        public bool errorNotification
        {
            get
            {
                return this.GetValueOrDefault<bool>(errorNotificationKeyName, errorNotificationDefault);
            }
            set
            {
                this.AddOrUpdateValue(errorNotificationKeyName, value);
            }
        }

        public bool blockLocationSearch
        {
            get
            {
                return this.GetValueOrDefault<bool>(blockLocationSearchKeyName, blockLocationSearchDefault);
            }
            set
            {
                this.AddOrUpdateValue(blockLocationSearchKeyName, value);
            }
        }

        public bool includeNewProvidersNewVersion
        {
            get
            {
                return this.GetValueOrDefault<bool>(includeNewProvidersNewVersionKeyName, includeNewProvidersNewVersionDefault);
            }
            set
            {
                this.AddOrUpdateValue(includeNewProvidersNewVersionKeyName, value);
            }
        }

        public bool showSortMostUsedCouriers
        {
            get
            {
                return this.GetValueOrDefault<bool>(showSortMostUsedCouriersKeyName, showSortMostUsedCouriersDefault);
            }
            set
            {
                this.AddOrUpdateValue(showSortMostUsedCouriersKeyName, value);
            }
        }

        /// <summary>
        /// Reads and writes the entry named startCheckClipboardEnabled; true before the first
        /// write.
        /// </summary>
        public bool startupCheckClipboardEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(startupCheckClipboardEnabledKeyName, startupCheckClipboardEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(startupCheckClipboardEnabledKeyName, value);
            }
        }

        /// <summary>
        /// True until the first write.
        /// </summary>
        public bool batteryOptimizationRequest
        {
            get
            {
                return this.GetValueOrDefault<bool>(batteryOptimizationRequestKeyName, batteryOptimizationRequestDefault);
            }
            set
            {
                this.AddOrUpdateValue(batteryOptimizationRequestKeyName, value);
            }
        }

        /// <summary>
        /// appReportEnabled and appReportEnabledTemp are separate entries; updating one never
        /// copies its value to the other.
        /// </summary>
        public bool appReportEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(appReportEnabledKeyName, appReportEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(appReportEnabledKeyName, value);
            }
        }

        public bool appReportEnabledTemp
        {
            get
            {
                return this.GetValueOrDefault<bool>(appReportEnabledTempKeyName, appReportEnabledTempDefault);
            }
            set
            {
                this.AddOrUpdateValue(appReportEnabledTempKeyName, value);
            }
        }

        /// <summary>
        /// isLocalEnabled is a boolean while isLocalEnabledPending below is a string, so each is
        /// saved with its own typed call under its own key.
        /// </summary>
        public bool isLocalEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(isLocalEnabledKeyName, isLocalEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(isLocalEnabledKeyName, value);
            }
        }

        public bool isLocalProEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(isLocalProEnabledKeyName, isLocalProEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(isLocalProEnabledKeyName, value);
            }
        }

        /// <summary>
        /// Empty string until written; the getter does not interpret its content.
        /// </summary>
        public string isLocalEnabledPending
        {
            get
            {
                return this.GetValueOrDefault<string>(isLocalEnabledPendingKeyName, isLocalEnabledPendingDefault);
            }
            set
            {
                this.AddOrUpdateValue(isLocalEnabledPendingKeyName, value);
            }
        }

        public string isLocalProEnabledPending
        {
            get
            {
                return this.GetValueOrDefault<string>(isLocalProEnabledPendingKeyName, isLocalProEnabledPendingDefault);
            }
            set
            {
                this.AddOrUpdateValue(isLocalProEnabledPendingKeyName, value);
            }
        }

        /// <summary>
        /// Empty until a caller stores an ID.
        /// </summary>
        public string localID
        {
            get
            {
                return this.GetValueOrDefault<string>(localIDKeyName, localIDDefault);
            }
            set
            {
                this.AddOrUpdateValue(localIDKeyName, value);
            }
        }

        /// <summary>
        /// Reads 15 until an int is written.
        /// </summary>
        public int localVersion
        {
            get
            {
                return this.GetValueOrDefault<int>(localVersionKeyName, localVersionDefault);
            }
            set
            {
                this.AddOrUpdateValue(localVersionKeyName, value);
            }
        }

        /// <summary>
        /// Returns the default text for ODClient until a value is saved, after which every read
        /// returns the saved value; no member deletes the key to bring the default back.
        /// </summary>
        public string ODClient
        {
            get
            {
                return this.GetValueOrDefault<string>(ODClientKeyName, ODClientDefault);
            }
            set
            {
                this.AddOrUpdateValue(ODClientKeyName, value);
            }
        }

        /// <summary>
        /// Same pattern as ODClient under its own key and default.
        /// </summary>
        public string ODClientS
        {
            get
            {
                return this.GetValueOrDefault<string>(ODClientSKeyName, ODClientSDefault);
            }
            set
            {
                this.AddOrUpdateValue(ODClientSKeyName, value);
            }
        }

        /// <summary>
        /// Google Drive counterpart of ODClient, with the same read-default-until-saved behaviour.
        /// </summary>
        public string GDClient
        {
            get
            {
                return this.GetValueOrDefault<string>(GDClientKeyName, GDClientDefault);
            }
            set
            {
                this.AddOrUpdateValue(GDClientKeyName, value);
            }
        }

        public string GDClientS
        {
            get
            {
                return this.GetValueOrDefault<string>(GDClientSKeyName, GDClientSDefault);
            }
            set
            {
                this.AddOrUpdateValue(GDClientSKeyName, value);
            }
        }

        /// <summary>
        /// Empty string until a backup text is written; the format of what is saved is up to the
        /// caller.
        /// </summary>
        public string onedriveLastBackup
        {
            get
            {
                return this.GetValueOrDefault<string>(onedriveLastBackupKeyName, onedriveLastBackupDefault);
            }
            set
            {
                this.AddOrUpdateValue(onedriveLastBackupKeyName, value);
            }
        }

        /// <summary>
        /// Login, automatic backup and sync flags for OneDrive each read false until written and
        /// are independent of one another.
        /// </summary>
        public bool onedriveLogin
        {
            get
            {
                return this.GetValueOrDefault<bool>(onedriveLoginKeyName, onedriveLoginDefault);
            }
            set
            {
                this.AddOrUpdateValue(onedriveLoginKeyName, value);
            }
        }

        public bool onedriveAutomaticBackup
        {
            get
            {
                return this.GetValueOrDefault<bool>(onedriveAutomaticBackupKeyName, onedriveAutomaticBackupDefault);
            }
            set
            {
                this.AddOrUpdateValue(onedriveAutomaticBackupKeyName, value);
            }
        }

        public bool onedriveSyncDevices
        {
            get
            {
                return this.GetValueOrDefault<bool>(onedriveSyncDevicesKeyName, onedriveSyncDevicesDefault);
            }
            set
            {
                this.AddOrUpdateValue(onedriveSyncDevicesKeyName, value);
            }
        }

        /// <summary>
        /// Saved as a plain string entry like every other setting here.
        /// </summary>
        public string onedriveStoredAccountKey
        {
            get
            {
                return this.GetValueOrDefault<string>(onedriveStoredAccountKeyKeyName, onedriveStoredAccountKeyDefault);
            }
            set
            {
                this.AddOrUpdateValue(onedriveStoredAccountKeyKeyName, value);
            }
        }

        public string onedriveUser
        {
            get
            {
                return this.GetValueOrDefault<string>(onedriveUserKeyName, onedriveUserDefault);
            }
            set
            {
                this.AddOrUpdateValue(onedriveUserKeyName, value);
            }
        }

        /// <summary>
        /// onedriveUser and onedriveEmail are stored as independent strings, empty until written.
        /// </summary>
        public string onedriveEmail
        {
            get
            {
                return this.GetValueOrDefault<string>(onedriveEmailKeyName, onedriveEmailDefault);
            }
            set
            {
                this.AddOrUpdateValue(onedriveEmailKeyName, value);
            }
        }

        /// <summary>
        /// Kept under its own key despite its place among the OneDrive properties; reads false
        /// until written.
        /// </summary>
        public bool securityEnabled
        {
            get
            {
                return this.GetValueOrDefault<bool>(securityEnabledKeyName, securityEnabledDefault);
            }
            set
            {
                this.AddOrUpdateValue(securityEnabledKeyName, value);
            }
        }

        /// <summary>
        /// Empty until a Google Drive backup text is written, independent of onedriveLastBackup.
        /// </summary>
        public string gdriveLastBackup
        {
            get
            {
                return this.GetValueOrDefault<string>(gdriveLastBackupKeyName, gdriveLastBackupDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveLastBackupKeyName, value);
            }
        }

        /// <summary>
        /// Google Drive flags mirror the OneDrive ones with their own keys and false defaults.
        /// </summary>
        public bool gdriveLogin
        {
            get
            {
                return this.GetValueOrDefault<bool>(gdriveLoginKeyName, gdriveLoginDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveLoginKeyName, value);
            }
        }

        public bool gdriveAutomaticBackup
        {
            get
            {
                return this.GetValueOrDefault<bool>(gdriveAutomaticBackupKeyName, gdriveAutomaticBackupDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveAutomaticBackupKeyName, value);
            }
        }

        public bool gdriveSyncDevices
        {
            get
            {
                return this.GetValueOrDefault<bool>(gdriveSyncDevicesKeyName, gdriveSyncDevicesDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveSyncDevicesKeyName, value);
            }
        }

        public string gdriveStoredAccountKey
        {
            get
            {
                return this.GetValueOrDefault<string>(gdriveStoredAccountKeyKeyName, gdriveStoredAccountKeyDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveStoredAccountKeyKeyName, value);
            }
        }

        /// <summary>
        /// Access and refresh keys are separate entries, so writing one leaves the other unchanged.
        /// </summary>
        public string gdriveStoredAccountAccessKey
        {
            get
            {
                return this.GetValueOrDefault<string>(gdriveStoredAccountAccessKeyKeyName, gdriveStoredAccountAccessKeyDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveStoredAccountAccessKeyKeyName, value);
            }
        }

        public string gdriveStoredAccountRefreshKey
        {
            get
            {
                return this.GetValueOrDefault<string>(gdriveStoredAccountRefreshKeyKeyName, gdriveStoredAccountRefreshKeyDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveStoredAccountRefreshKeyKeyName, value);
            }
        }

        public string gdriveUser
        {
            get
            {
                return this.GetValueOrDefault<string>(gdriveUserKeyName, gdriveUserDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveUserKeyName, value);
            }
        }

        public string gdriveEmail
        {
            get
            {
                return this.GetValueOrDefault<string>(gdriveEmailKeyName, gdriveEmailDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveEmailKeyName, value);
            }
        }

        /// <summary>
        /// Reads through the key text gdriveTokenLastAcess and returns the default text until a
        /// timestamp is written.
        /// </summary>
        public string gdriveTokenLastAccess
        {
            get
            {
                return this.GetValueOrDefault<string>(gdriveTokenLastAccessKeyName, gdriveTokenLastAccessDefault);
            }
            set
            {
                this.AddOrUpdateValue(gdriveTokenLastAccessKeyName, value);
            }
        }

        /// <summary>
        /// The only property whose getter guards the read. If the read throws, for example because
        /// the entry under theme was saved with a type other than int, the getter returns 0 instead
        /// of passing the exception on.
        /// </summary>
        public int theme
        {
            get
            {
                try
                {
                    return this.GetValueOrDefault<int>(themeKeyName, themeDefault);
                }
                catch
                {
                    // Returning the default leaves the saved entry in place, so later reads fall
                    // back the same way until a new int is assigned.
                    return themeDefault;
                }
            }
            set
            {
                this.AddOrUpdateValue(themeKeyName, value);
            }
        }

        /// <summary>
        /// themeDark and themeFromSystem are separate boolean entries; nothing here keeps them
        /// consistent with theme.
        /// </summary>
        public bool themeDark
        {
            get
            {
                return this.GetValueOrDefault<bool>(themeDarkKeyName, themeDarkDefault);
            }
            set
            {
                this.AddOrUpdateValue(themeDarkKeyName, value);
            }
        }

        public bool themeFromSystem
        {
            get
            {
                return this.GetValueOrDefault<bool>(themeFromSystemKeyName, themeFromSystemDefault);
            }
            set
            {
                this.AddOrUpdateValue(themeFromSystemKeyName, value);
            }
        }

        /// <summary>
        /// Holds the last saved exception text as a plain string, empty until written.
        /// </summary>
        public string excepLastExceptionMessage
        {
            get
            {
                return this.GetValueOrDefault<string>(excepLastExceptionMessageKeyName, excepLastExceptionMessageDefault);
            }
            set
            {
                this.AddOrUpdateValue(excepLastExceptionMessageKeyName, value);
            }
        }

        /// <summary>
        /// Empty string until a culture name is written; the getter does not fall back to the
        /// device culture.
        /// </summary>
        public string currentCulture
        {
            get
            {
                return this.GetValueOrDefault<string>(currentCultureKeyName, currentCultureDefault);
            }
            set
            {
                this.AddOrUpdateValue(currentCultureKeyName, value);
            }
        }

        /// <summary>
        /// Empty until some caller assigns an ID; the class never creates one.
        /// </summary>
        public string uniqueID
        {
            get
            {
                return this.GetValueOrDefault<string>(uniqueIDKeyName, uniqueIDDefault);
            }
            set
            {
                this.AddOrUpdateValue(uniqueIDKeyName, value);
            }
        }

        /// <summary>
        /// Both shortcut entries are independent strings, empty until written.
        /// </summary>
        public string shortcutHistoryID1
        {
            get
            {
                return this.GetValueOrDefault<string>(shortcutHistoryID1KeyName, shortcutHistoryID1Default);
            }
            set
            {
                this.AddOrUpdateValue(shortcutHistoryID1KeyName, value);
            }
        }

        public string shortcutHistoryID2
        {
            get
            {
                return this.GetValueOrDefault<string>(shortcutHistoryID2KeyName, shortcutHistoryID2Default);
            }
            set
            {
                this.AddOrUpdateValue(shortcutHistoryID2KeyName, value);
            }
        }

        /// <summary>
        /// Empty until a version text is written.
        /// </summary>
        public string actualVersion
        {
            get
            {
                return this.GetValueOrDefault<string>(actualVersionKeyName, actualVersionDefault);
            }
            set
            {
                this.AddOrUpdateValue(actualVersionKeyName, value);
            }
        }

        /// <summary>
        /// Empty until written, and separate from uniqueID.
        /// </summary>
        public string deviceID
        {
            get
            {
                return this.GetValueOrDefault<string>(deviceIDKeyName, deviceIDDefault);
            }
            set
            {
                this.AddOrUpdateValue(deviceIDKeyName, value);
            }
        }

        // for widget management

        public string widgetListProvider
        {
            // Widget list and package provider strings read empty until written.
            get
            {
                return this.GetValueOrDefault<string>(widgetListProviderKeyName, widgetListProviderDefault);
            }
            set
            {
                this.AddOrUpdateValue(widgetListProviderKeyName, value);
            }
        }

        public string widgetPackageProvider
        {
            get
            {
                return this.GetValueOrDefault<string>(widgetPackageProviderKeyName, widgetPackageProviderDefault);
            }
            set
            {
                this.AddOrUpdateValue(widgetPackageProviderKeyName, value);
            }
        }

        // Service

        public bool serviceLogin
        {
            // Reads false until written.
            get
            {
                return this.GetValueOrDefault<bool>(serviceLoginKeyName, serviceLoginDefault);
            }
            set
            {
                this.AddOrUpdateValue(serviceLoginKeyName, value);
            }
        }

        /// <summary>
        /// serviceUser and serviceUserName are separate strings, both empty until written.
        /// </summary>
        public string serviceUser
        {
            get
            {
                return this.GetValueOrDefault<string>(serviceUserKeyName, serviceUserDefault);
            }
            set
            {
                this.AddOrUpdateValue(serviceUserKeyName, value);
            }
        }

        public string serviceUserName
        {
            get
            {
                return this.GetValueOrDefault<string>(serviceUserNameKeyName, serviceUserNameDefault);
            }
            set
            {
                this.AddOrUpdateValue(serviceUserNameKeyName, value);
            }
        }

        /// <summary>
        /// Reads true until written, the only service setting that does.
        /// </summary>
        public bool serviceAmazonUpdateOrderNumbersFirst
        {
            get
            {
                return this.GetValueOrDefault<bool>(serviceAmazonUpdateOrderNumbersFirstKeyName, serviceAmazonUpdateOrderNumbersFirstDefault);
            }
            set
            {
                this.AddOrUpdateValue(serviceAmazonUpdateOrderNumbersFirstKeyName, value);
            }
        }
    }
}
