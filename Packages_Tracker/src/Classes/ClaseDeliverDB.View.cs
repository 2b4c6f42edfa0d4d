namespace Classes
{
    /// <summary>What a carrier list row shows of a carrier's settings.</summary>
    public partial class ClaseDeliverDB
    {
        /// <summary>The drawable name of the carrier's logo.</summary>
        public string pathImageAndroid => PathImageSmall;

        /// <summary>The "new" badge shows for carriers that came with this version.</summary>
        public Android.Views.ViewStates isNewVisibility => New ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
    }
}
