// Stand-in for Android.Views: View (id, visibility, enabled, click), ViewGroup (children), LayoutInflater
// (builds views from Resources/layout/*.xml by tag name; custom views by class name, found by reflection,
// constructed with (Context, IAttributeSet)), menus (Resources/menu/*.xml), Window, IAttributeSet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.StandIn;

namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }
}

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum SoftInput { StateHidden = 2, StateAlwaysHidden = 3, AdjustResize = 16, AdjustPan = 32 }

    public enum GravityFlags { Center = 17, Start = 8388611, End = 8388613, Top = 48, Bottom = 80, Left = 3, Right = 5, CenterVertical = 16, CenterHorizontal = 1 }

    /// <summary>The attributes of a layout element, as the inflater read them.</summary>
    internal class XmlAttributeSet : Java.Lang.Object, Android.Util.IAttributeSet
    {
        private readonly List<XAttribute> attributes;
        public XmlAttributeSet(XElement e) { attributes = e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
        public int AttributeCount => attributes.Count;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(string namespaceUri, string name) =>
            attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
    }

    public class View : Java.Lang.Object
    {
        public interface IOnClickListener { void OnClick(View v); }
        public interface IOnLongClickListener { bool OnLongClick(View v); }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        private IOnClickListener clickListener;

        public View(Context context) { Context = context; }
        public View(Context context, Android.Util.IAttributeSet attrs) : this(context) { }

        public Context Context { get; }
        public virtual int Id { get; set; } = -1;
        public ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool Selected { get; set; }
        public float Alpha { get; set; } = 1f;
        public Java.Lang.Object Tag { get; set; }
        // A view inflated in a layout gets its layout's params, which all carry margins.
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.MarginLayoutParams(-1, -2);
        public IViewParent Parent { get; internal set; }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        /// <summary>
        /// Left and Top are always 0 in this stub, unlike Android, where they give the view's
        /// position in its parent after layout.
        /// </summary>
        public int Left => 0;
        public int Top => 0;
        /// <summary>
        /// Width and Height give the layout params' width and height, so they can be MatchParent
        /// (-1) or WrapContent (-2). On Android, Width and Height are the laid-out size in pixels,
        /// which is 0 before layout.
        /// </summary>
        public int Width => LayoutParameters?.Width ?? 0;
        public int Height => LayoutParameters?.Height ?? 0;
        public int MeasuredHeight => Height < 0 ? 0 : Height;
        public int MeasuredWidth => Width < 0 ? 0 : Width;
        public float TranslationX { get; set; }
        public bool FocusedByDefault { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int ScrollY { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        /// <summary>
        /// The window token is always null here, even for a view inside an activity. On Android it
        /// is set while the view is attached to a window.
        /// </summary>
        public Android.OS.IBinder WindowToken => null;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;

        public void SetOnClickListener(IOnClickListener l) => clickListener = l;

        /// <summary>The device's tap.</summary>
        public virtual bool PerformClick()
        {
            // A disabled view ignores PerformClick in this stub, unlike Android, where
            // performClick still calls the click listener.
            if (!Enabled) return false;
            OnClicked();
            bool handled = Click != null || clickListener != null;
            Click?.Invoke(this, EventArgs.Empty);
            clickListener?.OnClick(this);
            return handled;
        }

        /// <summary>What a tap changes in the view itself (a checkbox toggles) before listeners run.</summary>
        protected internal virtual void OnClicked() { }

        public bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return args.Handled;
        }

        public virtual View FindViewById(int id) => Id == id ? this : null;
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void SetBackgroundColor(Android.Graphics.Color color) { }
        public void SetBackgroundResource(int resid) { }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void RequestLayout() { }
        public void Invalidate() { }
        public bool RequestFocus() => true;
        public void ClearFocus() { }
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { }
        public bool Post(Action action) { Device.MainLoop.Post(_ => action(), null); return true; }

        /// <summary>
        /// The mode is dropped and the size is returned as is. Android packs the mode into the top
        /// two bits of the spec.
        /// </summary>
        public static int MeasureSpecMakeMeasureSpec(int size, MeasureSpecMode mode) => size;
    }

    [System.Flags]
    public enum StatusBarVisibility { Visible = 0, LightStatusBar = 8192 }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }

    public interface IViewParent { }

    public class ViewGroup : View, IViewParent
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width;
            public int Height;
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin, TopMargin, RightMargin, BottomMargin;
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }

        private readonly List<View> children = new();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public IReadOnlyList<View> Children => children;

        public virtual void AddView(View child)
        {
            (child.Parent as ViewGroup)?.RemoveView(child);
            children.Add(child);
            child.Parent = this;
        }

        public void AddView(View child, LayoutParams layoutParams) { child.LayoutParameters = layoutParams; AddView(child); }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view)) view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (View v in children) v.Parent = null;
            children.Clear();
        }

        public override View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (View child in children)
            {
                View found = child.FindViewById(id);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly Dictionary<string, Type> types = new();
        private readonly Context context;

        public LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View view = Build(ResourceTable.LoadXml("layout", resource).Root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private View Build(XElement e)
        {
            // On Android, the inflater handles merge and include. This stub throws on them.
            if (e.Name.LocalName == "merge" || e.Name.LocalName == "include")
                throw new NotSupportedException("<" + e.Name.LocalName + "> is not read by the stand-in inflater");
            Type type = FindType(e.Name.LocalName);
            var attrs = new XmlAttributeSet(e);
            ConstructorInfo withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
            View view = withAttrs != null
                ? (View)withAttrs.Invoke(new object[] { context, attrs })
                : (View)Activator.CreateInstance(type, context);
            // Only id, visibility, background and text are read from a layout element. Android
            // applies every attribute it knows.
            string id = attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "id");
            if (id != null) view.Id = ResourceTable.Reference(id);
            string visibility = attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "visibility");
            if (visibility == "gone") view.Visibility = ViewStates.Gone;
            else if (visibility == "invisible") view.Visibility = ViewStates.Invisible;
            string background = attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "background");
            if (background != null && background.StartsWith("@drawable/")) view.Background = context.GetDrawable(ResourceTable.Reference(background));
            string text = attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "text");
            if (text != null && view is Android.Widget.TextView tv) tv.Text = ResourceTable.Text(text);
            foreach (XElement child in e.Elements())
            {
                if (view is ViewGroup group) group.AddView(Build(child));
                else throw new InvalidOperationException(e.Name.LocalName + " cannot hold child views");
            }
            return view;
        }

        /// <summary>Framework views by simple name (Android.Widget, Android.Views, Android.Webkit); other
        /// views by full class name, as Java writes it (com.google.android.material..., androidx...,
        /// packages_tracker.MyView), matched without regard to case against loaded assemblies.</summary>
        internal static Type FindType(string tag)
        {
            lock (types)
            {
                if (types.TryGetValue(tag, out Type found)) return found;
                var candidates = new List<string>();
                if (!tag.Contains('.'))
                    candidates.AddRange(new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => ns + tag));
                else
                {
                    candidates.Add(tag);
                    if (tag.StartsWith("com.google.")) candidates.Add(tag.Substring("com.google.".Length));
                    if (tag.StartsWith("com.")) candidates.Add(tag.Substring("com.".Length));
                }
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(t => t != null).ToArray(); }
                    found = all.FirstOrDefault(t => typeof(View).IsAssignableFrom(t)
                        && candidates.Any(c => string.Equals(t.FullName, c, StringComparison.OrdinalIgnoreCase)));
                    if (found != null) break;
                }
                // This stub throws InvalidOperationException when a tag matches no view type,
                // where Android throws InflateException.
                if (found == null) throw new InvalidOperationException("Binary XML: Error inflating class " + tag);
                types[tag] = found;
                return found;
            }
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        bool IsChecked { get; }
        bool IsVisible { get; }
        IMenuItem SetChecked(bool check);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetTitle(string title);
        IMenuItem SetEnabled(bool enabled);
    }

    public interface IMenu
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void Clear();
    }

    internal class MenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
        public string TitleFormatted { get; set; }
        public bool IsChecked { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public IMenuItem SetChecked(bool check) { IsChecked = check; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetTitle(string title) { TitleFormatted = title; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public override string ToString() => TitleFormatted;
    }

    internal class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new();
        private readonly Context context;
        public Menu(Context context) { this.context = context; }
        public int Size() => Items.Count;
        public IMenuItem GetItem(int index) => Items[index];
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem { ItemId = itemId, TitleFormatted = title };
            Items.Add(item);
            return item;
        }
        public void Clear() => Items.Clear();

        internal void Inflate(int menuRes)
        {
            foreach (XElement item in ResourceTable.LoadXml("menu", menuRes).Root.Elements("item"))
            {
                string title = (string)item.Attribute(ResourceTable.AndroidNs + "title");
                // Every item gets group 0 and order 0, and nested menus and other item attributes
                // are ignored.
                Add(0, ResourceTable.Reference((string)item.Attribute(ResourceTable.AndroidNs + "id")), 0, title == null ? null : ResourceTable.Text(title));
            }
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        /// <summary>
        /// This stub ignores the context it is given.
        /// </summary>
        public MenuInflater(Context context) { }
        public void Inflate(int menuRes, IMenu menu) => ((Menu)menu).Inflate(menuRes);
    }

    [Flags]
    public enum WindowManagerFlags { TranslucentStatus = 0x4000000, DrawsSystemBarBackgrounds = unchecked((int)0x80000000), KeepScreenOn = 0x80 }

    public class Window : Java.Lang.Object
    {
        private readonly Context context;
        /// <summary>
        /// DecorView here is a bare View with no children. On Android it is a ViewGroup that holds
        /// the activity's content.
        /// </summary>
        public Window(Context context) { this.context = context; DecorView = new View(context); }
        public View DecorView { get; }
        public void AddFlags(WindowManagerFlags flags) { }
        public void ClearFlags(WindowManagerFlags flags) { }
        public void SetStatusBarColor(Android.Graphics.Color color) { }
        public void SetNavigationBarColor(Android.Graphics.Color color) { }
        public void SetLayout(int width, int height) { }
        public void SetSoftInputMode(SoftInput mode) { }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1 }

    public enum ShowFlags { Implicit = 1, Forced = 2 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}
