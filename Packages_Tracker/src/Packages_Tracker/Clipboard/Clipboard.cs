/*
 * A started Android service that, on each start, gets the system clipboard manager and registers a
 * listener for changes to the primary clip. The listener reads the current clip and does nothing
 * more with it. Binding is not offered, since OnBind returns null.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using System;
using Android.Content.Res;
using System.Security.Cryptography;
using Android.Content.Res.Loader;
using Android;
using Android.Webkit;
using Java.Lang;

namespace Packages_Tracker.Clipboard
{
    public class Clipboard : Service
    {
        ClipboardManager mCM;

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            mCM = GetSystemService("clipboard") as ClipboardManager; ;
            mCM.AddPrimaryClipChangedListener(new ClipBoardChangedListener(mCM));
            return base.OnStartCommand(intent, flags, startId);
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }

    public class ClipBoardChangedListener : Java.Lang.Object, ClipboardManager.IOnPrimaryClipChangedListener
    {
        private ClipboardManager mCM;
        /// <summary>
        /// The manager is kept because the change callback takes no arguments, so the clip can only
        /// be read through it.
        /// </summary>
        public ClipBoardChangedListener(ClipboardManager mCM)
        {
            this.mCM = mCM;
        }

        public void OnPrimaryClipChanged()
        {
            var clip = mCM.PrimaryClip;
            return;
        }
    }
}
