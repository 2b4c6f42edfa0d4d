using System.Collections.Generic;
using System.Linq;

namespace Classes
{
    /// <summary>
    /// The carriers' settings rows as the settings and the add screen list them, and the lookups
    /// the widgets make by a carrier's class name.
    /// </summary>
    public static partial class ClaseTrackersList
    {
        // List filters (listElementVisible) below App.maxElementsFilter.
        public const int FILTER_ALL = 0;
        public const int FILTER_DELIVERED = 1;
        public const int FILTER_ACTIVE = 2;
        public const int FILTER_WAITING = 3;
        public const int FILTER_ERROR = 4;

        // List sorts (listElementSort), in DialogListSort's order.
        public const int SORT_CREATED = 0;
        public const int SORT_DATE = 1;
        public const int SORT_PROVIDER = 2;
        public const int SORT_PACKAGE = 3;
        public const int SORT_STATE = 4;

        /// <summary>
        /// The store's carrier rows of the carriers this version has: only the shown ones when
        /// onlyVisible, and the web-only ones too when withOnlyWeb.
        /// </summary>
        public static List<ClaseDeliverDB> ListTrackersDB(bool onlyVisible, bool withOnlyWeb) =>
            ClaseDB.GetAllDeliversSettings(withOnlyWeb)
                .Where(d => trackers.Value.ContainsKey(d.NombreProvFix ?? "") && (!onlyVisible || d.Visible)).ToList();

        /// <summary>The class name of the carrier with this display name, "" with none.</summary>
        public static string GetItemTransform(string nombreProv) =>
            trackers.Value.Keys.FirstOrDefault(key => GetItem(key).nombreProv == nombreProv) ?? "";

        public static string GetPathImageSmall(string nameProvFix) => GetItem(nameProvFix)?.pathImageSmall ?? "";

        public static string GetColorBackground(string nameProvFix) => GetItem(nameProvFix)?.providerColorBackground ?? "";

        public static string GetColorForeground(string nameProvFix) => GetItem(nameProvFix)?.providerColorForeground ?? "";
    }
}
