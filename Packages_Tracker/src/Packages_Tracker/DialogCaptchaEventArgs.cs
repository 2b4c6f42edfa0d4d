using System;

namespace Packages_Tracker
{
    /// <summary>
    /// What the captcha dialog hands back: how it ended and the text the user typed.
    /// </summary>
    public class DialogCaptchaEventArgs : EventArgs
    {
        public DialogCaptchaResult Result { get; set; }
        public string txtCaptchaText { get; set; }
    }
}
