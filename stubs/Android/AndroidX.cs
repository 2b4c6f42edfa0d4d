// Stand-in for the AndroidX libraries the app calls: Fragment (lifecycle, hosted in a container view),
// FragmentActivity/AppCompatActivity, FragmentManager/FragmentTransaction, DialogFragment (its dialog
// becomes the open dialog), AppCompat AlertDialog and Toolbar, RecyclerView (binds every item of its
// adapter when set and when notified), DiffUtil (computes with the app's callbacks), ItemTouchHelper
// (swipes come from the device), SwipeRefreshLayout, ViewPager, ConstraintLayout, CardView,
// NestedScrollView, CoordinatorLayout, ContextCompat.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        private FragmentManager childManager;
        private ViewGroup container;

        public FragmentActivity Activity { get; private set; }
        public Context Context => Activity;
        public View View { get; private set; }
        /// <summary>
        /// Outside an activity this falls back to the application's resources; in AndroidX,
        /// getResources throws IllegalStateException when the fragment is not attached.
        /// </summary>
        public virtual Android.Content.Res.Resources Resources => (Activity ?? Android.App.Application.Context).Resources;
        public LayoutInflater LayoutInflater => new LayoutInflater(Context);
        public FragmentManager FragmentManager { get; private set; }
        public FragmentManager ParentFragmentManager => FragmentManager;
        public FragmentManager ChildFragmentManager => childManager ??= new FragmentManager(Activity, this);
        public string Tag { get; private set; }
        public int Id { get; private set; }
        public bool IsAdded { get; private set; }
        public bool IsResumed { get; private set; }
        public bool IsVisible => IsAdded && View != null && View.Visibility == ViewStates.Visible;
        public Bundle Arguments { get; set; }
        public bool RetainInstance { get; set; }

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException("Fragment " + GetType().Name + " not attached to an activity.");
        public Context RequireContext() => RequireActivity();
        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void OnAttach(Context context) { }
        public virtual void OnInflate(Context context, IAttributeSet attrs, Bundle savedInstanceState) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        /// <summary>
        /// Ignored in this stub, and nothing here calls OnCreateOptionsMenu; in AndroidX the
        /// fragment's items are then added to the host's options menu.
        /// </summary>
        public void SetHasOptionsMenu(bool hasMenu) { }

        public void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);

        public void StartActivityForResult(Intent intent, int requestCode) =>
            RequireActivity().StartActivityForResult(intent, requestCode, (code, result, data) => OnActivityResult(code, (int)result, data));

        /// <summary>Runs the lifecycle up to the view, hosted in the container (null: no container).</summary>
        internal virtual void Attach(FragmentManager manager, ViewGroup container, int containerId, string tag)
        {
            FragmentManager = manager;
            Activity = manager.Activity;
            this.container = container;
            Id = containerId;
            Tag = tag;
            IsAdded = true;
            OnAttach(Activity);
            OnCreate(null);
            CreatingView();
            View = OnCreateView(LayoutInflater, container, null);
            if (View != null)
            {
                container?.AddView(View);
                OnViewCreated(View, null);
                OnViewStateRestored(null);
            }
            ViewDone();
            OnStart();
            Started();
            if (Activity.IsResumed) Resume();
        }

        internal virtual void CreatingView() { }
        internal virtual void ViewDone() { }
        internal virtual void Started() { }

        internal void Resume()
        {
            if (IsResumed || !IsAdded) return;
            IsResumed = true;
            OnResume();
            childManager?.ResumeAll();
        }

        internal void Pause()
        {
            if (!IsResumed) return;
            childManager?.PauseAll();
            IsResumed = false;
            OnPause();
        }

        internal virtual void Detach()
        {
            Pause();
            OnStop();
            childManager?.RemoveAll();
            if (View != null)
            {
                OnDestroyView();
                container?.RemoveView(View);
                View = null;
            }
            OnDestroy();
            OnDetach();
            IsAdded = false;
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager manager;

        public FragmentManager SupportFragmentManager => manager ??= new FragmentManager(this, null);

        internal bool IsResumed { get; private set; }

        internal override void Resumed() { IsResumed = true; manager?.ResumeAll(); }
        internal override void Paused() { manager?.PauseAll(); IsResumed = false; }
        internal override void Destroyed() => manager?.RemoveAll();
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> fragments = new();
        private readonly Fragment parent;

        internal FragmentManager(FragmentActivity activity, Fragment parent) { Activity = activity; this.parent = parent; }

        internal FragmentActivity Activity { get; }

        public IList<Fragment> Fragments => fragments.ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentByTag(string tag) => fragments.LastOrDefault(f => f.Tag == tag);
        public Fragment FindFragmentById(int id) => fragments.LastOrDefault(f => f.Id == id);
        /// <summary>
        /// Commits run at once here, so nothing is pending and this always returns false; AndroidX
        /// runs the queued transactions and returns true when there were any.
        /// </summary>
        public bool ExecutePendingTransactions() => false;
        /// <summary>
        /// Does nothing in this stub; AndroidX pops the latest back-stack entry.
        /// </summary>
        public void PopBackStack() { }

        internal ViewGroup Container(int id)
        {
            if (id == 0) return null;
            View root = parent != null ? parent.View : Activity.ContentView;
            return root?.FindViewById(id) as ViewGroup
                ?? throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + id.ToString("x") + " for fragment");
        }

        internal void Add(Fragment fragment, int containerId, string tag, ViewGroup container = null)
        {
            fragments.Add(fragment);
            fragment.Attach(this, container ?? Container(containerId), containerId, tag);
        }

        internal void Remove(Fragment fragment)
        {
            if (!fragments.Remove(fragment)) return;
            fragment.Detach();
        }

        internal void ResumeAll() { foreach (var f in fragments.ToList()) f.Resume(); }
        internal void PauseAll() { foreach (var f in fragments.ToList()) f.Pause(); }
        internal void RemoveAll() { foreach (var f in fragments.ToList()) Remove(f); }
    }

    /// <summary>Operations run when committed, in order.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<Action> operations = new();

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { operations.Add(() => manager.Add(fragment, containerViewId, tag)); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            operations.Add(() =>
            {
                foreach (var old in manager.Fragments.Where(f => f.Id == containerViewId)) manager.Remove(old);
                manager.Add(fragment, containerViewId, tag);
            });
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Remove(Fragment fragment) { operations.Add(() => manager.Remove(fragment)); return this; }
        /// <summary>
        /// The transaction is not recorded here, so Back never undoes it, unlike AndroidX.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) => this;
        public FragmentTransaction SetTransition(int transit) => this;
        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;

        /// <summary>
        /// Runs each operation right away and returns 0; AndroidX schedules the transaction on the
        /// main thread and returns its back-stack id, or a negative number when it was not added to
        /// the back stack.
        /// </summary>
        public int Commit() { foreach (var op in operations) op(); operations.Clear(); return 0; }
        public int CommitAllowingStateLoss() => Commit();
        public void CommitNow() => Commit();
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual void OnDismiss(IDialogInterface dialog) { }
        public virtual void OnCancel(IDialogInterface dialog) { }

        /// <summary>
        /// The dialog is made and shown before this returns; AndroidX commits a transaction, so the
        /// dialog appears only after the caller's current main-thread work.
        /// </summary>
        public void Show(FragmentManager manager, string tag) => manager.Add(this, 0, tag);
        public int Show(FragmentTransaction transaction, string tag) => transaction.Add(this, tag).Commit();
        public void Dismiss() => Dialog?.Dismiss();
        public void DismissAllowingStateLoss() => Dismiss();
        public void SetStyle(int style, int theme) { }

        // As on Android: the dialog is made before the view, gets the view if there is one, and shows
        // after OnStart.
        internal override void CreatingView()
        {
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
        }

        internal override void ViewDone()
        {
            if (View != null && Dialog.ContentView == null) Dialog.SetContentView(View);
        }

        internal override void Started()
        {
            Dialog.CancelEvent += (s, e) => OnCancel(Dialog);
            Dialog.OnGone = () =>
            {
                OnDismiss(Dialog);
                FragmentManager?.Remove(this);
            };
            Dialog.Show();
        }

        internal override void Detach()
        {
            base.Detach();
            if (Dialog != null && Dialog.IsShowing) { Dialog.OnGone = null; Dialog.Dismiss(); }
        }
    }

    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        public const int BehaviorResumeOnlyCurrentFragment = 1;
        private readonly FragmentManager manager;
        private readonly Dictionary<int, Fragment> pages = new();

        public FragmentPagerAdapter(FragmentManager fm) { manager = fm; }
        public FragmentPagerAdapter(FragmentManager fm, int behavior) : this(fm) { }

        public abstract Fragment GetItem(int position);

        /// <summary>As Android, keeps the pages within the offscreen limit (at least 1) of the current one created; only the current one is shown.</summary>
        internal override void Show(AndroidX.ViewPager.Widget.ViewPager pager, int position)
        {
            int limit = Math.Max(1, pager.OffscreenPageLimit);
            foreach (int p in pages.Keys.ToList())
                if (Math.Abs(p - position) > limit) { manager.Remove(pages[p]); pages.Remove(p); }
            for (int i = Math.Max(0, position - limit); i <= Math.Min(Count - 1, position + limit); i++)
                if (!pages.ContainsKey(i)) manager.Add(pages[i] = GetItem(i), pager.Id, "android:switcher:" + pager.Id + ":" + i, pager);
            foreach (var p in pages)
                if (p.Value.View != null) p.Value.View.Visibility = p.Key == position ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        /// <summary>
        /// Empty in this stub, so pages already made stay as they are; in AndroidX the ViewPager
        /// checks each page's position again.
        /// </summary>
        public void NotifyDataSetChanged() { }
        internal abstract void Show(ViewPager pager, int position);
    }

    public class ViewPager : ViewGroup
    {
        private PagerAdapter adapter;
        private int current;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public PagerAdapter Adapter
        {
            get => adapter;
            set { adapter = value; current = 0; adapter?.Show(this, 0); }
        }

        public int OffscreenPageLimit { get; set; }

        public int CurrentItem { get => current; set => SetCurrentItem(value, false); }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || item == current && ChildCount > 0) { current = item; return; }
            current = item;
            adapter.Show(this, item);
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar(toolbar);
    }

    public class ActionBar : Java.Lang.Object
    {
        private readonly AndroidX.AppCompat.Widget.Toolbar toolbar;
        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { this.toolbar = toolbar; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
        public string Title { get => toolbar?.Title; set { if (toolbar != null) toolbar.Title = value; } }
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
    }

    public class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(Activity);
    }

    public class AlertDialog : AppCompatDialog
    {
        public AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => Message = message;
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => Buttons[(DialogButtonType)whichButton] = (text, handler);
        public void SetView(Android.Views.View view) => SetContentView(view);

        public class Builder : global::Android.App.AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context, new AlertDialog(context)) { }
        }
    }
}

namespace AndroidX.AppCompat.View
{
    public class ActionMode : Java.Lang.Object
    {
        public string Title { get; set; }
        public void Finish() { }
        public void Invalidate() { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Title { get; set; }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id).ToArgb();
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);
    }

    /// <summary>Shares a file of the app's data folder: its uri is the file's own.</summary>
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// Builds the uri from the file name alone, whatever folder the file is in; AndroidX maps
        /// the file through the provider's configured paths and throws IllegalArgumentException for
        /// one outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/" + file.Name);
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : Android.Widget.FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Does nothing here; AndroidX's NestedScrollView scrolls its content to the offset.
        /// </summary>
        public void ScrollTo(int x, int y) { }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : Android.Widget.FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior() { }
            protected Behavior(Context context, IAttributeSet attrs) { }
            public virtual bool LayoutDependsOn(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
            public virtual bool OnDependentViewChanged(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
        }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool Refreshing { get; set; }
        public event EventHandler Refresh;

        public virtual bool CanChildScrollUp() => false;
        public void SetColorSchemeResources(params int[] colorResIds) { }
        public void SetProgressBackgroundColorSchemeResource(int colorRes) { }

        /// <summary>The device's pull-to-refresh.</summary>
        public void PerformRefresh()
        {
            if (!Enabled || CanChildScrollUp()) return;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}
