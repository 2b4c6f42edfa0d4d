using System;

namespace Packages_Tracker
{
    /// <summary>
    /// What a carrier's web dialog hands back when it closes: how it ended and the page it read.
    /// </summary>
    public class DialogPackagesWebEventArgs : EventArgs
    {
        public string StringResponse { get; set; }
        public DialogPackagesWebResult Result { get; set; }
    }
}
