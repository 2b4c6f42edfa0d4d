using Android.Content;

namespace Packages_Tracker
{
    /// <summary>
    /// Small lookups on the device.
    /// </summary>
    public static class Helpers
    {
        /// <summary>The device's culture name ("es-ES"), "en-US" when the device names none.</summary>
        public static string GetCurrentCulture(Context context)
        {
            string name = System.Globalization.CultureInfo.CurrentCulture.Name;
            return name.Length >= 2 ? name : "en-US";
        }
    }
}
