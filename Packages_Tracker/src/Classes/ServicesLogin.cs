/*
 * Lists the two services that a login can be made against.
 */
using Android.Content.PM;
using Android.Media;

namespace Classes
{
    public enum ServicesLogin { Amazon, eBay}
}
