/*
 * Binds the general settings screen to the shared App.settings object. Each switch and dropdown
 * starts from a setting, and its handler writes the new value straight back. Changes that affect
 * the main list also set App.refreshMainList. When isLocalProEnabled is off, the days and swipe
 * options show lock icons, and the clipboard and swipe switches are disabled and dimmed to 30%
 * opacity. SetSwipe redraws the left and right swipe previews from the chosen actions, both on
 * creation and after each swipe choice.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using AndroidX.Fragment.App;

using Google.Android.Material.MaterialSwitch;
using Google.Android.Material.TextField;

namespace Packages_Tracker
{
    public class SettingsGeneralFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// mTxtDelivNumDaysText and the swipe preview views are fields because SetDelivNumDays and
        /// SetSwipe update them after OnCreateView.
        /// </summary>
        private MaterialAutoCompleteTextView mTxtDelivNumDaysText;
        private MaterialAutoCompleteTextView mTxtSwipeLeftText;
        private MaterialAutoCompleteTextView mTxtSwipeRightText;
        private RelativeLayout mSwipeLeftBackground, mSwipeRightBackground;
        private ImageView mSwipeLeftIcon, mSwipeRightIcon;

        public SettingsGeneralFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.settingsgenerallayout, container, false);

            MaterialSwitch mChkStartUpdate = view.FindViewById<MaterialSwitch>(Resource.Id.chkStartUpdate);
            MaterialSwitch mChkStartUpdateCaptcha = view.FindViewById<MaterialSwitch>(Resource.Id.chkStartUpdateCaptcha);
            MaterialSwitch mChkStartClipboard = view.FindViewById<MaterialSwitch>(Resource.Id.chkStartClipboard);
            MaterialSwitch mChkShowUpdatedItems = view.FindViewById<MaterialSwitch>(Resource.Id.chkShowUpdatedItems);
            MaterialSwitch mChkListElementsShowNumSeg = view.FindViewById<MaterialSwitch>(Resource.Id.chkListElementsShowNumSeg);
            MaterialSwitch mChkListElementsShowArchived = view.FindViewById<MaterialSwitch>(Resource.Id.chkListElementsShowArchived);
            TextInputLayout mTxtDelivNumDays = view.FindViewById<TextInputLayout>(Resource.Id.txtDelivNumDays);
            ImageView mDelivNumDaysImgAdLock = view.FindViewById<ImageView>(Resource.Id.imgJustDelivNumDaysAdLock);
            mTxtDelivNumDaysText = view.FindViewById<MaterialAutoCompleteTextView>(Resource.Id.txtDelivNumDaysText);
            ImageView mSwipeImgAdLock = view.FindViewById<ImageView>(Resource.Id.imgSwipeAdLock);
            MaterialSwitch mChkSwipe = view.FindViewById<MaterialSwitch>(Resource.Id.chkSwipe);
            FrameLayout mFrameSwipeNotEnabled = view.FindViewById<FrameLayout>(Resource.Id.frameSwipeNotEnabled);
            TextInputLayout mTxtSwipeLeft = view.FindViewById<TextInputLayout>(Resource.Id.txtSwipeLeft);
            TextInputLayout mTxtSwipeRight = view.FindViewById<TextInputLayout>(Resource.Id.txtSwipeRight);
            mTxtSwipeLeftText = view.FindViewById<MaterialAutoCompleteTextView>(Resource.Id.txtSwipeLeftText);
            mTxtSwipeRightText = view.FindViewById<MaterialAutoCompleteTextView>(Resource.Id.txtSwipeRightText);
            mSwipeLeftBackground = view.FindViewById<RelativeLayout>(Resource.Id.rl_background_swipeleft);
            mSwipeRightBackground = view.FindViewById<RelativeLayout>(Resource.Id.rl_background_swiperight);
            mSwipeLeftIcon = view.FindViewById<ImageView>(Resource.Id.iv_swiped_left);
            mSwipeRightIcon = view.FindViewById<ImageView>(Resource.Id.iv_swiped_right);

            // The captcha switch is enabled only while start update is on, and this handler keeps
            // the two in step.
            mChkStartUpdate.Checked = App.settings.startUpdateEnabled;
            mChkStartUpdate.Click += (o, e) =>
            {
                App.settings.startUpdateEnabled = mChkStartUpdate.Checked;
                mChkStartUpdateCaptcha.Enabled = App.settings.startUpdateEnabled;
            };

            mChkStartUpdateCaptcha.Enabled = App.settings.startUpdateEnabled;
            mChkStartUpdateCaptcha.Checked = App.settings.startUpdateCaptchaEnabled;
            mChkStartUpdateCaptcha.Click += (o, e) =>
            {
                App.settings.startUpdateCaptchaEnabled = mChkStartUpdateCaptcha.Checked;
            };

            mChkStartClipboard.Enabled = App.settings.isLocalProEnabled;

            // The overlay over the swipe options shows unless both pro and swipe are on; for
            // example, pro on with swipe off still shows it.
            mFrameSwipeNotEnabled.Visibility = App.settings.isLocalProEnabled && App.settings.listElementSwipeEnabled ? ViewStates.Gone : ViewStates.Visible;

            mChkShowUpdatedItems.Checked = App.settings.showUpdatedItems;
            mChkListElementsShowNumSeg.Checked = App.settings.listElementNumSegVisible;
            mChkListElementsShowArchived.Checked = App.settings.listElementArchivedVisible;

            mChkSwipe.Checked = App.settings.listElementSwipeEnabled;

            mChkSwipe.Enabled = App.settings.isLocalProEnabled;
            // The swipe dropdowns are usable only when pro and the swipe switch are both on.
            mTxtSwipeLeft.Enabled = App.settings.isLocalProEnabled && mChkSwipe.Checked;
            mTxtSwipeRight.Enabled = App.settings.isLocalProEnabled && mChkSwipe.Checked;
            mTxtSwipeLeftText.Enabled = App.settings.isLocalProEnabled && mChkSwipe.Checked;
            mTxtSwipeRightText.Enabled = App.settings.isLocalProEnabled && mChkSwipe.Checked;

            mDelivNumDaysImgAdLock.Visibility = App.settings.isLocalProEnabled ? ViewStates.Gone : ViewStates.Visible;
            mSwipeImgAdLock.Visibility = App.settings.isLocalProEnabled ? ViewStates.Gone : ViewStates.Visible;

            mChkStartClipboard.Alpha = App.settings.isLocalProEnabled ? 1 : (float)0.3;
            mChkStartClipboard.Checked = App.settings.startupCheckClipboardEnabled;
            mChkSwipe.Alpha = App.settings.isLocalProEnabled ? 1 : (float)0.3;

            mChkStartClipboard.Click += (o, e) =>
            {
                App.settings.startupCheckClipboardEnabled = mChkStartClipboard.Checked;
            };

            // Settings that change how list items look also set App.refreshMainList.
            mChkShowUpdatedItems.Click += (o, e) =>
            {
                App.settings.showUpdatedItems = mChkShowUpdatedItems.Checked;
                App.refreshMainList = true;
            };

            mChkListElementsShowNumSeg.Click += (o, e) =>
            {
                App.settings.listElementNumSegVisible = mChkListElementsShowNumSeg.Checked;
                App.refreshMainList = true;
            };

            mChkListElementsShowArchived.Click += (o, e) =>
            {
                App.settings.listElementArchivedVisible = mChkListElementsShowArchived.Checked;
                App.refreshMainList = true;
            };

            // The swipe switch is disabled without pro, so this handler runs only in pro mode and
            // can set the overlay and dropdowns from Checked alone.
            mChkSwipe.Click += (o, e) =>
            {
                App.settings.listElementSwipeEnabled = mChkSwipe.Checked;
                mFrameSwipeNotEnabled.Visibility = mChkSwipe.Checked ? ViewStates.Gone : ViewStates.Visible;
                mTxtSwipeLeft.Enabled = mChkSwipe.Checked;
                mTxtSwipeRight.Enabled = mChkSwipe.Checked;
                mTxtSwipeLeftText.Enabled = mChkSwipe.Checked;
                mTxtSwipeRightText.Enabled = mChkSwipe.Checked;
            };
            // Draws the swipe previews from the stored actions before the dropdowns are set up.
            SetSwipe();

            // Seven labels for 1 to 7 days, with the singular word only for 1; position i holds
            // i+1 days.
            List<string> dr = new() { "1 " + Resources.GetString(Resource.String.txtDay), "2 " + Resources.GetString(Resource.String.txtDays), "3 " + Resources.GetString(Resource.String.txtDays), "4 " + Resources.GetString(Resource.String.txtDays), "5 " + Resources.GetString(Resource.String.txtDays), "6 " + Resources.GetString(Resource.String.txtDays), "7 " + Resources.GetString(Resource.String.txtDays) };
            MaterialAutoCompleteTextView acdr = mTxtDelivNumDays.EditText as MaterialAutoCompleteTextView;
            acdr.SetSimpleItems(dr.ToArray());

            // A stored day count maps to index days-1, so 3 shows dr[2], "3 " + txtDays, and a
            // value outside 1..7 throws. Passing false to SetText skips filtering the dropdown
            // against the shown text.
            acdr.SetText(dr[App.settings.listElementJustDeliveredDays - 1], false);
            acdr.ItemClick += (o, e) =>
            {
                // Position is zero-based, so picking the fifth entry (position 4) stores 5 days.
                App.settings.listElementJustDeliveredDays = e.Position + 1;
            };

            // Order matters: the stored swipe values are indices into this list (0 delete, 1
            // update, 2 mark delivered, as the main list acts on them), so a value outside 0..2
            // throws on SetText.
            List<string> sl = new() { Resources.GetString(Resource.String.menu_delete), Resources.GetString(Resource.String.swipe_update), Resources.GetString(Resource.String.swipe_mark_delivered) };
            MaterialAutoCompleteTextView actl = mTxtSwipeLeft.EditText as MaterialAutoCompleteTextView;
            MaterialAutoCompleteTextView acsr = mTxtSwipeRight.EditText as MaterialAutoCompleteTextView;
            actl.SetSimpleItems(sl.ToArray());
            acsr.SetSimpleItems(sl.ToArray());

            // Both sides use the same three actions, and the stored index picks the label.
            actl.SetText(sl[App.settings.listElementSwipeLeft], false);
            acsr.SetText(sl[App.settings.listElementSwipeRight], false);

            // Each choice stores the list position directly and redraws the previews.
            actl.ItemClick += (o, e) =>
            {
                App.settings.listElementSwipeLeft = e.Position;
                SetSwipe();
            };

            acsr.ItemClick += (o, e) =>
            {
                App.settings.listElementSwipeRight = e.Position;
                SetSwipe();
            };

            return view;
        }

        /// <summary>
        /// Formats the stored day count for the text field: 1 gives "1 " + txtDay, and any other
        /// value, such as 4, gives "4 " + txtDays.
        /// </summary>
        public void SetDelivNumDays()
        {
            mTxtDelivNumDaysText.Text = (App.settings.listElementJustDeliveredDays == 1) ? "1 " + Resources.GetString(Resource.String.txtDay) : App.settings.listElementJustDeliveredDays.ToString() + " " + Resources.GetString(Resource.String.txtDays);
        }

        /// <summary>
        /// Hides the soft keyboard, removes any fragment already tagged "dialog", then shows the
        /// days dialog under that tag in a transaction added to the back stack.
        /// </summary>
        private void TxtDelivNumDaysChange()
        {
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            View view = Activity.CurrentFocus;
            if (view != null) imm.HideSoftInputFromWindow(view.WindowToken, 0);

            FragmentTransaction fragmentTransaction = Activity.SupportFragmentManager.BeginTransaction();
            var prev = Activity.SupportFragmentManager.FindFragmentByTag("dialog");
            if (prev != null) fragmentTransaction.Remove(prev);
            fragmentTransaction.AddToBackStack(null);
            DialogJustDelivDays dialog = new(App.settings.listElementJustDeliveredDays, Activity, this);
            dialog.Show(fragmentTransaction, "dialog");
        }

        /// <summary>
        /// Same sequence as TxtDelivNumDaysChange but opens the swipe dialog; this version passes
        /// true and the right-side version passes false.
        /// </summary>
        private void TxtSwipeLeftChange()
        {
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            View view = Activity.CurrentFocus;
            if (view != null) imm.HideSoftInputFromWindow(view.WindowToken, 0);

            FragmentTransaction fragmentTransaction = Activity.SupportFragmentManager.BeginTransaction();
            var prev = Activity.SupportFragmentManager.FindFragmentByTag("dialog");
            if (prev != null) fragmentTransaction.Remove(prev);
            fragmentTransaction.AddToBackStack(null);
            DialogListSwipe dialog = new(Activity, true);
            dialog.Show(fragmentTransaction, "dialog");
        }

        private void TxtSwipeRightChange()
        {
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            View view = Activity.CurrentFocus;
            if (view != null) imm.HideSoftInputFromWindow(view.WindowToken, 0);

            FragmentTransaction fragmentTransaction = Activity.SupportFragmentManager.BeginTransaction();
            var prev = Activity.SupportFragmentManager.FindFragmentByTag("dialog");
            if (prev != null) fragmentTransaction.Remove(prev);
            fragmentTransaction.AddToBackStack(null);
            DialogListSwipe dialog = new(Activity, false);
            dialog.Show(fragmentTransaction, "dialog");
        }

        /// <summary>
        /// Background colors come from App.GetColorSwipeBackgroundEnabled as strings parsed by
        /// Color.ParseColor, which throws on a string it cannot parse. Icons come from
        /// App.GetResourceSwipeIconColored. Both are looked up by the stored action index.
        /// </summary>
        public void SetSwipe()
        {
            mSwipeLeftBackground.SetBackgroundColor(Color.ParseColor(App.GetColorSwipeBackgroundEnabled(App.settings.listElementSwipeLeft)));
            mSwipeRightBackground.SetBackgroundColor(Color.ParseColor(App.GetColorSwipeBackgroundEnabled(App.settings.listElementSwipeRight)));
            mSwipeLeftIcon.SetImageResource(App.GetResourceSwipeIconColored(App.settings.listElementSwipeLeft));
            mSwipeRightIcon.SetImageResource(App.GetResourceSwipeIconColored(App.settings.listElementSwipeRight));
        }
    }
}
