using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;

namespace Packages_Tracker
{
    /// <summary>
    /// Shows a carrier's captcha image and asks for its text; Dismissed reports the text and
    /// whether the user confirmed it.
    /// </summary>
    public class DialogCaptcha : DialogFragment
    {
        private readonly string imagePath;
        private readonly string textBoxCaptcha;
        private DialogCaptchaResult result = DialogCaptchaResult.Cancel;
        private EditText mTxtCaptcha;
        public event DialogCaptchaEventHandler Dismissed;

        public DialogCaptcha(string imagePath, string textBoxCaptcha)
        {
            this.imagePath = imagePath;
            this.textBoxCaptcha = textBoxCaptcha;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_captcha, null);
            view.FindViewById<ImageView>(Resource.Id.imgCaptcha).SetImageBitmap(Android.Graphics.BitmapFactory.DecodeFile(imagePath));
            mTxtCaptcha = view.FindViewById<EditText>(Resource.Id.txtCaptcha);
            // The box starts empty; a question to answer (Post India's sum) is shown as its hint,
            // the marker of a plain captcha is not.
            if (textBoxCaptcha != "deliverCaptcha")
                mTxtCaptcha.Hint = textBoxCaptcha;

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetView(view);
            builder.SetPositiveButton(Resource.String.ok, (s, e) => result = DialogCaptchaResult.Ok);
            builder.SetNegativeButton(Resource.String.cancel, (s, e) => result = DialogCaptchaResult.Cancel);
            return builder.Create();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            Dismissed?.Invoke(this, new DialogCaptchaEventArgs() { Result = result, txtCaptchaText = mTxtCaptcha.Text });
        }

        public delegate void DialogCaptchaEventHandler(object sender, DialogCaptchaEventArgs args);
    }
}
