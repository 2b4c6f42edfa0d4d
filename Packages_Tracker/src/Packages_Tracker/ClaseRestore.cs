using Android.OS;
using AndroidX.AppCompat.App;
using Classes;
using Microsoft.Identity.Client;

namespace Packages_Tracker
{
    /// <summary>
    /// Rebuilds the static App state that is lost when Android recreates an activity.
    /// </summary>
    public static class ClaseRestore
    {
        /// <summary>
        /// Crash reporting starts first so failures during restore are recorded; everything else
        /// runs only on a real recreation (non-null bundle).
        /// </summary>
        public static void RestoreData(AppCompatActivity activity, Bundle savedInstanceState)
        {
            App.InitFBCrash(activity);

            if (savedInstanceState != null)
            {
                // Settings are kept if they survived, so values already loaded are not replaced.
                if (App.settings == null)
                {
                    App.settings = new Settings(activity);
                }

                // Si llego acá es porque la recreación de la activity no se dio (por algún motivo que todavía t.t)
                // como pierde toda la info, reconstruyo todo de nuevo.
                ClaseDB.InitializeDB();

                // Fonts are reloaded from the assets every time; a missing asset file makes this
                // throw.
                App.mFont = Android.Graphics.Typeface.CreateFromAsset(activity.Assets, "GoogleSans-Regular.ttf");
                App.mFontBold = Android.Graphics.Typeface.CreateFromAsset(activity.Assets, "GoogleSans-Bold.ttf");

                App.currentCulture = Helpers.GetCurrentCulture(activity);
                App.currentActivity = activity;
                // Runs after currentActivity is set, in case the purchase check relies on it.
                App.CheckStorePurchases(activity);

                // The sign-in client is built only once; the redirect URI must match the msal
                // scheme tied to CLIENT_ID.
                if (App.PCA == null)
                {
                    App.PCA = PublicClientApplicationBuilder.Create(App.CLIENT_ID)
                                                 .WithRedirectUri($"msal{App.CLIENT_ID}://auth")
                                                 .Build();

                    // The auth parent is only set while the client is being built, so an existing
                    // parent is kept.
                    if (App.AuthUIParent == null)
                    {
                        App.AuthUIParent = activity;
                    }
                }

                // Extraigo la lista de Delivers
                /* Por motivos de Xamarin, el vaciado de eventos provoca que
                 * se pierdan las asignaciones de metodos en runtime asignados
                 * en el constructor. Por tanto, debo volver a inicializar esa variable. */
                if (App.deliverCollection == null)
                {
                    App.deliverCollection = new FilteredClaseDeliverCollection();
                    App.deliverCollection.Init(global::Classes.IO.LoadDataDelivers(), false, false);
                }
            }
        }

        /// <summary>
        /// Restores the shared state, then picks the deliver whose id was saved under "Deliver_ID".
        /// </summary>
        public static void RestoreDataAppDeliver(AppCompatActivity activity, Bundle savedInstanceState)
        {
            App.InitFBCrash(activity);
            RestoreData(activity, savedInstanceState);

            // Selecciono el Deliver seleccionado
            if (savedInstanceState != null)
            {
                string deliver_id = savedInstanceState.GetString("Deliver_ID");

                // With no saved id, App.deliver is left unchanged.
                if (!string.IsNullOrEmpty(deliver_id))
                {
                    // Extraigo la lista de Delivers
                    /* Por motivos de Xamarin, el vaciado de eventos provoca que
                     * se pierdan las asignaciones de metodos en runtime asignados
                     * en el constructor. Por tanto, debo volver a inicializar esa variable. */
                    if (App.deliverCollection == null)
                    {
                        App.deliverCollection = new FilteredClaseDeliverCollection();
                        App.deliverCollection.Init(global::Classes.IO.LoadDataDelivers(), false, false);
                    }

                    // The result depends on GetItem when the id is no longer in the stored list.
                    App.deliver = App.deliverCollection.GetItem(deliver_id);
                }
            }
        }
    }
}
