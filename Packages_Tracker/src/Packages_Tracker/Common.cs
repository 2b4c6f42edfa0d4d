namespace Packages_Tracker.Common
{
    /// <summary>
    /// The namespace five dialogs import (`using Packages_Tracker.Common`); none of them uses a
    /// member of it.
    /// </summary>
    internal static class CommonNamespace
    {
    }
}
