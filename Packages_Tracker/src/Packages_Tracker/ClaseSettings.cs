namespace Packages_Tracker
{
    /// <summary>
    /// The values App.settings.theme takes (as the theme dialog numbers them).
    /// </summary>
    public static class ClaseSettings
    {
        public const int THEME_LIGHT = 0;
        public const int THEME_DARK = 1;
        public const int THEME_BLACK = 2;
    }
}
