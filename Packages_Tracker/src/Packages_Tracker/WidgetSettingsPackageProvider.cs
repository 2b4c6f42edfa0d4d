/*
 * Per-widget package options parsed from its settings record.
 */
namespace Packages_Tracker
{
    public class WidgetSettingsPackageProvider
    {
        public int theme { get; set; }
        public string packageID { get; set; }
        public int widgetShowLastUpdate { get; set; }
    }
}
