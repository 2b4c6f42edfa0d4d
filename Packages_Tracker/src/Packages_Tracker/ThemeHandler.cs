using Android.Content;
using Android.Util;
using static Android.Provider.Telephony;

namespace Packages_Tracker
{
    public static class ThemeHandler
    {
        /// <summary>The values of App.settings.theme.</summary>
        public enum Themes { Light = 0, Dark = 1, Blue = 2 }

        /// <summary>
        /// Applies the stored theme (or the system's, when the setting follows it) to an activity;
        /// it must run before SetContentView.
        /// </summary>
        public static void SetActivityTheme(Android.App.Activity activity)
        {
            if (App.settings.themeFromSystem)
                App.settings.theme = GetSystemTheme(activity);
            switch (App.settings.theme)
            {
                case (int)Themes.Dark:
                    activity.SetTheme(Resource.Style.DarkTheme);
                    break;
                case (int)Themes.Blue:
                    activity.SetTheme(Resource.Style.BlueTheme);
                    break;
                default:
                    activity.SetTheme(Resource.Style.LightTheme);
                    break;
            }
        }

        /// <summary>
        /// Verifica se o tema do sistema é compatível com o aplicativo
        /// </summary>
        public static bool SystemThemeCompatible() {
            // Only API levels above 28 (Android 10 and later) count as supporting a system-wide
            // light or dark theme.
            return (int)Android.OS.Build.VERSION.SdkInt > 28;
        }

        /// <summary>
        /// Verifica o tema do sistema
        /// </summary>
        public static int GetSystemTheme(Context context)
        {
            // Masks UiMode down to the night bits; an undefined night mode falls to the default
            // and is treated as light.
            switch (context.Resources.Configuration.UiMode & Android.Content.Res.UiMode.NightMask)
            {
                case Android.Content.Res.UiMode.NightNo:
                    return 0;
                case Android.Content.Res.UiMode.NightYes:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Retorna o ID do recurso de cor relativo ao componente
        /// </summary>
        public static int GetAttribColorResource(Context context, int attribResource) {

            // Resolves a theme attribute to the resource ID it points at; the result is 0 if the
            // attribute holds a raw value rather than a reference.
            var out1 = new TypedValue();
            context.Theme.ResolveAttribute(attribResource, out1, true);
            return out1.ResourceId;
        }
           
    }
}
