/*
 * Result of a captcha dialog: confirmed with Ok or dismissed with Cancel.
 */
using Java.Util;
using static Android.Content.ClipData;

namespace Packages_Tracker
{
    public enum DialogCaptchaResult
    {
        Ok, Cancel
    }
}
