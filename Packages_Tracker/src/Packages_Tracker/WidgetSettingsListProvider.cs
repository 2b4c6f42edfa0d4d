/*
 * Data holder for one list widget's options, filled by
 * WidgetSettingsParser.GetWidgetListProviderSettings; each property comes from one KEY=value field
 * of that widget's settings record, such as THEME or LSORT.
 */
namespace Packages_Tracker
{
    public class WidgetSettingsListProvider
    {
        public int theme { get; set; }
        public int listElementVisible { get; set; }
        public string listElementVisibleString { get; set; }
        public string listElementVisibleFixString { get; set; }
        public int listElementSortAscDesc { get; set; }
        public int listElementSort { get; set; }

        public int listElementShowLocation { get; set; }

        public int listElementShowEstimated  { get; set; }
        public int listElementShowError { get; set; }
        public int widgetShowLastUpdate { get; set; }
    }
}
