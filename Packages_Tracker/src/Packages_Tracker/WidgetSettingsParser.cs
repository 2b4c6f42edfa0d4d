/*
 * Stores per-widget settings as records in two strings on App.settings, one for list widgets and
 * one for package widgets. A record is comma-separated KEY=value pairs ended by ';', e.g.
 * "ID=5,THEME=1,PACKID=ab,LSLASTUPD=1;". Set replaces a widget's record or appends a new one, Get
 * parses a record into a settings object (null when the id has none), and Clean rebuilds a string
 * keeping only records of the given ids. All of them locate records through FindRecordIndex and
 * read values through GetDataFromSetting.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Packages_Tracker
{
    public static class WidgetSettingsParser
    {
        /// <summary>
        /// Writes every list option into one record. String values are written as is and must not
        /// contain ',' or ';' for the record to parse back.
        /// </summary>
        public static void SetWidgetListProviderSettings(int id, int theme, int listElementVisible, string listElementVisibleString, string listElementVisibleFixString,
                                                            int listElementSort, int listElementSortAscDesc, int listElementShowLocation, int listElementShowEstimated,
                                                            int listElementShowError, int widgetShowLasUpdate)
        {
            string localSetting = "ID=" + id.ToString() + ",THEME=" + theme.ToString() + ",LELEMVIS=" + listElementVisible.ToString() +
                                    ",LELEMVISS=" + listElementVisibleString +
                                    ",LELEMVISFIXS=" + listElementVisibleFixString +
                                    ",LSORT=" + listElementSort.ToString() +
                                    ",LSORTAD=" + listElementSortAscDesc.ToString() +
                                    ",LELOC=" + listElementShowLocation.ToString() + 
                                     ",LEESTIM=" + listElementShowEstimated.ToString() +
                                     ",LEERROR=" + listElementShowError.ToString() +
                                     ",LSLASTUPD=" + widgetShowLasUpdate.ToString() +
                                     ";";

            string totalSettings = App.settings.widgetListProvider;
            string localSettingSearch = "ID=" + id.ToString();

            // The search matches only at the start of a record, with the id followed by ','.
            int recordIndex = FindRecordIndex(totalSettings, localSettingSearch);
            if (recordIndex >= 0)
            {
                string totalSettingCorrected = totalSettings.Substring(recordIndex);
                // Cuts the old record up to and including its ';'.
                totalSettingCorrected = totalSettingCorrected.Substring(0, totalSettingCorrected.IndexOf(";") + 1);

                // String.Replace substitutes every occurrence of the old record text with the new
                // one.
                App.settings.widgetListProvider = App.settings.widgetListProvider.Replace(totalSettingCorrected, localSetting);
            }
            else
            {
                // New records go at the end, so the string keeps creation order.
                App.settings.widgetListProvider += localSetting;
            }            
        }

        /// <summary>
        /// Returns null when the id has no record. A missing key yields "", and Convert.ToInt32
        /// throws FormatException on it rather than returning 0.
        /// </summary>
        public static WidgetSettingsListProvider GetWidgetListProviderSettings(int id)
        {
            string totalSettings = App.settings.widgetListProvider;
            string localSettingSearch = "ID=" + id.ToString();
            

            int recordIndex = FindRecordIndex(totalSettings, localSettingSearch);
            if (recordIndex >= 0)
            {
                WidgetSettingsListProvider wSettings = new WidgetSettingsListProvider();

                string totalSettingCorrected = totalSettings.Substring(recordIndex);
                // Drops the ';' and appends ',', so every value, the last included, ends in ',' as
                // GetDataFromSetting needs.
                totalSettingCorrected = totalSettingCorrected.Substring(0, totalSettingCorrected.IndexOf(";")) + ",";

                wSettings.theme = Convert.ToInt32(GetDataFromSetting(totalSettingCorrected, "THEME"));
                // Keys are found by first substring match, which relies on write order: LELEMVIS=
                // comes before LELEMVISS and LELEMVISFIXS, and LSORT= before LSORTAD, so each
                // shorter key hits its own field first.
                wSettings.listElementVisible = Convert.ToInt32(GetDataFromSetting(totalSettingCorrected, "LELEMVIS"));
                wSettings.listElementVisibleString = GetDataFromSetting(totalSettingCorrected, "LELEMVISS");
                wSettings.listElementVisibleFixString = GetDataFromSetting(totalSettingCorrected, "LELEMVISFIXS");
                wSettings.listElementSort = Convert.ToInt32(GetDataFromSetting(totalSettingCorrected, "LSORT"));
                wSettings.listElementSortAscDesc = Convert.ToInt32(GetDataFromSetting(totalSettingCorrected, "LSORTAD"));
                wSettings.listElementShowLocation = Convert.ToInt32(GetDataFromSetting(totalSettingCorrected, "LELOC"));
                wSettings.listElementShowEstimated = Convert.ToInt32(GetDataFromSetting(totalSettingCorrected, "LEESTIM"));
                wSettings.listElementShowError = Convert.ToInt32(GetDataFromSetting(totalSettingCorrected, "LEERROR"));
                wSettings.widgetShowLastUpdate = Convert.ToInt32(GetDataFromSetting(totalSettingCorrected, "LSLASTUPD"));

                // The derived string is filled only when the raw one is set and the derived one is
                // empty.
                if (!string.IsNullOrEmpty(wSettings.listElementVisibleString) && string.IsNullOrEmpty(wSettings.listElementVisibleFixString))
                {
                    wSettings.listElementVisibleFixString = global::Classes.ClaseTrackersList.GetItemTransform(wSettings.listElementVisibleString);
                }

                return wSettings;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Rebuilds the list-widget string from scratch with only the records of the given ids, in
        /// the order of ids. Ids without a record add nothing, and an empty array clears every
        /// record.
        /// </summary>
        public static void CleanSettingsListProvider(int[] ids)
        {
            // Perform this loop procedure for each App Widget that belongs to this provider
            string newSettings = "";

            string totalSettings = App.settings.widgetListProvider;

            for (int i = 0; i < ids.Length; i++)
            {

                string localSettingSearch = "ID=" + ids[i].ToString();
            

                int recordIndex = FindRecordIndex(totalSettings, localSettingSearch);
                if (recordIndex >= 0)
                {

                    string totalSettingCorrected = totalSettings.Substring(recordIndex);
                    totalSettingCorrected = totalSettingCorrected.Substring(0, totalSettingCorrected.IndexOf(";") + 1);

                    newSettings += totalSettingCorrected;
         
                }


            }

            App.settings.widgetListProvider = newSettings;
        }

        /// <summary>
        /// Same record layout with only THEME, PACKID and LSLASTUPD; packageID is written as is.
        /// </summary>
        public static void SetWidgetPackageProviderSettings(int id, int theme, string packageID, int widgetShowLasUpdate)
        {
            string localSetting = "ID=" + id.ToString() + ",THEME=" + theme.ToString() + ",PACKID=" + packageID + ",LSLASTUPD=" + widgetShowLasUpdate.ToString() + ";";
            

            string totalSettings = App.settings.widgetPackageProvider;
            string localSettingSearch = "ID=" + id.ToString();

            // Same matching and replace rules as the list provider's records.
            int recordIndex = FindRecordIndex(totalSettings, localSettingSearch);
            if (recordIndex >= 0)
            {
                string totalSettingCorrected = totalSettings.Substring(recordIndex);
                totalSettingCorrected = totalSettingCorrected.Substring(0, totalSettingCorrected.IndexOf(";") + 1);

                App.settings.widgetPackageProvider = App.settings.widgetPackageProvider.Replace(totalSettingCorrected, localSetting);
            }
            else
            {
                App.settings.widgetPackageProvider += localSetting;
            }             
        }

        /// <summary>
        /// Parsing here is lenient: THEME and LSLASTUPD fall back to 0 when missing or not numeric,
        /// and PACKID is "" when absent.
        /// </summary>
        public static WidgetSettingsPackageProvider GetWidgetPackageProviderSettings(int id)
        {
            string totalSettings = App.settings.widgetPackageProvider;
            string localSettingSearch = "ID=" + id.ToString();

            int recordIndex = FindRecordIndex(totalSettings, localSettingSearch);
            if (recordIndex >= 0)
            {
                WidgetSettingsPackageProvider wSettings = new WidgetSettingsPackageProvider();

                string totalSettingCorrected = totalSettings.Substring(recordIndex);
                totalSettingCorrected = totalSettingCorrected.Substring(0, totalSettingCorrected.IndexOf(";")) + ",";

                int theme;

                try
                {
                    // An empty THEME maps to "0" before converting; a non-numeric value throws and
                    // is caught.
                    theme = Convert.ToInt32(!string.IsNullOrEmpty(GetDataFromSetting(totalSettingCorrected, "THEME")) ? GetDataFromSetting(totalSettingCorrected, "THEME") : "0");
                }
                catch
                {
                    theme = 0;
                }

                int widgetShowLastUpdate;

                try
                {
                    // A missing LSLASTUPD gives "", which throws in Convert.ToInt32 and becomes 0.
                    widgetShowLastUpdate = Convert.ToInt32(GetDataFromSetting(totalSettingCorrected, "LSLASTUPD"));
                }
                catch
                {
                    widgetShowLastUpdate = 0;
                }

                wSettings.theme = theme;
                wSettings.packageID = GetDataFromSetting(totalSettingCorrected, "PACKID");
                wSettings.widgetShowLastUpdate = widgetShowLastUpdate;

                return wSettings;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Same pruning as CleanSettingsListProvider, applied to the package-widget records.
        /// </summary>
        public static void CleanSettingsPackageProvider(int[] ids)
        {
            // Perform this loop procedure for each App Widget that belongs to this provider
            string newSettings = "";

            string totalSettings = App.settings.widgetPackageProvider;

            for (int i = 0; i < ids.Length; i++)
            {

                string localSettingSearch = "ID=" + ids[i].ToString();


                int recordIndex = FindRecordIndex(totalSettings, localSettingSearch);
                if (recordIndex >= 0)
                {

                    string totalSettingCorrected = totalSettings.Substring(recordIndex);
                    totalSettingCorrected = totalSettingCorrected.Substring(0, totalSettingCorrected.IndexOf(";") + 1);

                    newSettings += totalSettingCorrected;

                }


            }

            App.settings.widgetPackageProvider = newSettings;
        }


        /// <summary>
        /// Returns the index where the record for the id starts, or -1. Matching "ID=n," at the
        /// start or ";ID=n," elsewhere keeps ID=1 from matching ID=12; in "ID=12,...;ID=1,...;" a
        /// search for ID=1 returns the index just after the first ';'.
        /// </summary>
        private static int FindRecordIndex(string totalSettings, string localSettingSearch)
        {
            if (totalSettings.StartsWith(localSettingSearch + ",", StringComparison.Ordinal))
                return 0;
            int index = totalSettings.IndexOf(";" + localSettingSearch + ",", StringComparison.Ordinal);
            // +1 skips the ';', so the index points at the record's 'I'.
            return index < 0 ? -1 : index + 1;
        }

        /// <summary>
        /// Returns the text between the first '=' after the label's first occurrence and the next
        /// ','; e.g. THEME in "ID=5,THEME=2,PACKID=ab," gives "2". The setting must end with ',' or
        /// Substring throws, and an absent label gives "".
        /// </summary>
        private static string GetDataFromSetting(string setting, string label)
        {
            if (setting.Contains(label))
            {
                string settingCorrected = setting.Substring(setting.IndexOf(label));
                settingCorrected = settingCorrected.Substring(settingCorrected.IndexOf("=") + 1);
                settingCorrected = settingCorrected.Substring(0, settingCorrected.IndexOf(","));

                return settingCorrected;
            }
            else
            {
                return "";
            }
        }
    }
}
