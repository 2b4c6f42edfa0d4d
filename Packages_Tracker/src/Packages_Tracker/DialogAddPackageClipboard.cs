/*
 * Shows a bottom-sheet dialog that offers to pass the numSeguimiento text to
 * MainActivity.ClipboardAdd, optionally with a provider name and icon. The constructor used sets
 * the mode. The two-argument form hides the provider row, the four-argument form shows it, and the
 * parameterless form produces no view. Add calls back into the activity and closes the sheet, and
 * Cancel only closes it.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomSheet;
using System;

namespace Packages_Tracker
{
    public class DialogAddPackageClipboard : BottomSheetDialogFragment
    {
        string numSeguimiento, nameProvider, imgProviderStr;
        MainActivity mActivity;
        /// <summary>
        /// defaultConstructor marks an instance with no activity or text, which OnCreateView checks
        /// before using either.
        /// </summary>
        bool showProvider, defaultConstructor;

        /// <summary>
        /// Leaves mActivity, numSeguimiento and the provider fields null.
        /// </summary>
        public DialogAddPackageClipboard()
        {
            defaultConstructor = true;
        }

        public DialogAddPackageClipboard(MainActivity activity, string numSeguimiento)
        {
            mActivity = activity;
            this.numSeguimiento = numSeguimiento;
            this.showProvider = false;
            this.defaultConstructor = false;
        }

        public DialogAddPackageClipboard(MainActivity activity, string numSeguimiento, string nameProvider, string imgProviderStr)
        {
            mActivity = activity;
            this.numSeguimiento = numSeguimiento;
            this.nameProvider = nameProvider;
            this.imgProviderStr = imgProviderStr;
            this.showProvider = true;
            this.defaultConstructor = false;
        }

        public override void OnStart()
        {
            base.OnStart();
            // On tablets the width is capped at 800 dp converted to pixels; elsewhere 0 means the
            // sheet falls back to MatchParent width.
            int maxWidth = App.IsTablet(Context) ? Converters.GetPixelsFromDps(Context, 800) : 0;
            Dialog.Window.SetLayout(maxWidth > 0 ? maxWidth : ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Without this guard, a parameterless instance would dereference the null
            // numSeguimiento below, so it returns no view instead.
            if (defaultConstructor)
            {
                return null;
            }

            View view = inflater.Inflate(Resource.Layout.dialog_add_package_clipboard, container, false);
            LinearLayout llProvider = view.FindViewById<LinearLayout>(Resource.Id.llProvider);
            TextView tvTitle = view.FindViewById<TextView>(Resource.Id.tvTitle);
            TextView tvTitlePackage = view.FindViewById<TextView>(Resource.Id.tvTitlePackage);
            TextView tvNumSeguimiento = view.FindViewById<TextView>(Resource.Id.tvNumSeguimiento);
            TextView tvProvider = view.FindViewById<TextView>(Resource.Id.tvProvider);
            ImageView ivProvider = view.FindViewById<ImageView>(Resource.Id.ivProvider);
            Button btAdd = view.FindViewById<Button>(Resource.Id.btAdd);
            Button btCancel = view.FindViewById<Button>(Resource.Id.btCancel);

            // A line break in the text swaps the title for the updates_clivapoard string.
            if (numSeguimiento.Contains("\n"))
            {
                tvTitle.Text = Resources.GetString(Resource.String.updates_clivapoard);
            }

            llProvider.Visibility = showProvider ? ViewStates.Visible : ViewStates.Gone;
            tvTitlePackage.Visibility = showProvider ? ViewStates.Gone : ViewStates.Visible;
            // tvProvider shows the provider name in provider mode, otherwise the raw text.
            tvProvider.Text = showProvider ? nameProvider : numSeguimiento;
            tvNumSeguimiento.Text = numSeguimiento;
            tvTitlePackage.Text = numSeguimiento;

            if (showProvider)
            {
                // The drawable is looked up by name at runtime; GetIdentifier returns 0 when no
                // drawable has that name.
                int resource = mActivity.Resources.GetIdentifier(imgProviderStr, "drawable", mActivity.PackageName);
                ivProvider.SetImageResource(resource);
            }

            btAdd.Click += delegate
            {
                mActivity.ClipboardAdd(numSeguimiento);
                Dismiss();
            };

            btCancel.Click += delegate
            {
                Dismiss();
            };

            return view;
        }
    }
}
