/*
 * The three possible results of the packages web dialog: Done, Cancel or Nothing.
 */
using Java.Util;

namespace Packages_Tracker
{
    public enum DialogPackagesWebResult
    {
        Done, Cancel, Nothing
    }
}
