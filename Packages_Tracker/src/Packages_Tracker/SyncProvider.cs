/*
 * Names the two cloud storage providers that syncing can use.
 */
using Java.Util;

namespace Packages_Tracker
{
    public enum SyncProvider
    {
        OneDrive, GDrive
    }
}
