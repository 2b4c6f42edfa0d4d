// Stand-in for Android.Widget (text, buttons, checkable views, images, progress, layouts, lists,
// Toast, RemoteViews) and Android.Views.MotionEvent/GestureDetector: views keep their state; a tap
// toggles checkable views; toasts and widget views are recorded for the device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Util;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public virtual string Text { get; set; } = "";
        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(Text); set => Text = value?.ToString(); }
        public string Hint { get; set; }
        public float TextSize { get; set; } = 14f;
        public Android.Graphics.Typeface Typeface { get; set; }
        public GravityFlags Gravity { get; set; }
        public Android.Graphics.Color CurrentTextColor { get; private set; }

        /// <summary>
        /// The buffer type is ignored and plain text is kept.
        /// </summary>
        public void SetText(string text, BufferType type) => Text = text;
        public void SetText(int resid) => Text = Context.GetString(resid);
        public void SetTextColor(Android.Graphics.Color color) => CurrentTextColor = color;
        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) => Typeface = tf;
        /// <summary>
        /// The unit is ignored, so TextSize gives back the number passed in. On Android, TextSize
        /// returns the size converted to pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public void Append(string text) => Text += text;

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;

        public override string Text
        {
            get => base.Text;
            set { base.Text = value; AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs()); }
        }

        /// <summary>
        /// The cursor is not tracked, and an index past the text does not throw as it does on
        /// Android.
        /// </summary>
        public void SetSelection(int index) { }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>The choices shown in the drop-down.</summary>
        public IList<string> Items { get; protected set; } = new List<string>();

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public void SetText(string text, bool filter) => Text = text;

        /// <summary>The device picks the choice at a position; a disabled field takes no pick.</summary>
        public bool PerformItemClick(int position)
        {
            if (!Enabled || position < 0 || position >= Items.Count) return false;
            Text = Items[position];
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, this, position, position));
            return true;
        }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }
        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }

        private bool isChecked;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public void SetChecked(bool value) => Checked = value;
        public virtual void Toggle() => Checked = !Checked;
        protected internal override void OnClicked() => Toggle();
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>A tap checks a radio button; it does not uncheck it.</summary>
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>The drawable resource shown (0 for none or a bitmap).</summary>
        public int ImageResource { get; private set; }

        public void SetImageResource(int resId) => ImageResource = resId;
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) => ImageResource = drawable?.ResourceId ?? 0;
        public void SetImageBitmap(Android.Graphics.Bitmap bm) => ImageResource = 0;
        /// <summary>
        /// Color filters are dropped, so nothing records them.
        /// </summary>
        public void SetColorFilter(Android.Graphics.Color color) { }
        public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode) { }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Progress is not clamped to 0..Max here, unlike Android, where setProgress clamps it.
        /// </summary>
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight;
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// ScrollTo does nothing and ScrollY keeps its value. On Android it moves the content and
        /// updates the scroll position.
        /// </summary>
        public void ScrollTo(int x, int y) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>Shown toasts are recorded for the device.</summary>
    public class Toast : Java.Lang.Object
    {
        private readonly string text;
        private Toast(string text) { this.text = text; }
        /// <summary>
        /// The context and duration are ignored. Show adds the text to Device.Toasts instead of
        /// displaying it.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));
        public void Show() => Android.StandIn.Device.Toasts.Add(text);
    }

    /// <summary>The views of a widget as the app described them: each call is kept per view id.</summary>
    public class RemoteViews : Java.Lang.Object
    {
        /// <summary>
        /// The package name is ignored.
        /// </summary>
        public RemoteViews(string packageName, int layoutId) { LayoutId = layoutId; }

        public int LayoutId { get; }

        /// <summary>View id → property → value ("text", "visibility", "image", ...).</summary>
        public Dictionary<int, Dictionary<string, object>> Values { get; } = new();

        private void Set(int viewId, string property, object value)
        {
            if (!Values.TryGetValue(viewId, out var props)) Values[viewId] = props = new Dictionary<string, object>();
            props[property] = value;
        }

        public void SetTextViewText(int viewId, string text) => Set(viewId, "text", text);
        public void SetTextColor(int viewId, Android.Graphics.Color color) => Set(viewId, "textColor", color);
        public void SetViewVisibility(int viewId, ViewStates visibility) => Set(viewId, "visibility", visibility);
        public void SetImageViewResource(int viewId, int srcId) => Set(viewId, "image", srcId);
        public void SetImageViewBitmap(int viewId, Android.Graphics.Bitmap bitmap) => Set(viewId, "image", bitmap);
        public void SetInt(int viewId, string methodName, int value) => Set(viewId, methodName, value);
        public void SetOnClickPendingIntent(int viewId, Android.App.PendingIntent pendingIntent) => Set(viewId, "click", pendingIntent);
        public void SetOnClickFillInIntent(int viewId, Intent fillInIntent) => Set(viewId, "fillIn", fillInIntent);
        public void SetPendingIntentTemplate(int viewId, Android.App.PendingIntent pendingIntentTemplate) => Set(viewId, "template", pendingIntentTemplate);
        public void SetRemoteAdapter(int viewId, Intent intent) => Set(viewId, "adapter", intent);
        public void SetEmptyView(int viewId, int emptyViewId) => Set(viewId, "emptyView", emptyViewId);
    }

    public class RemoteViewsService : Android.App.Service
    {
        public interface IRemoteViewsFactory
        {
            void OnCreate();
            void OnDataSetChanged();
            void OnDestroy();
            int Count { get; }
            RemoteViews GetViewAt(int position);
            RemoteViews LoadingView { get; }
            int ViewTypeCount { get; }
            long GetItemId(int position);
            bool HasStableIds { get; }
        }

        public virtual IRemoteViewsFactory OnGetViewFactory(Intent intent) => null;
        public override Android.OS.IBinder OnBind(Intent intent) => null;
    }
}

namespace Android.Text
{
    public class AfterTextChangedEventArgs : EventArgs { }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }
}

namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    /// <summary>A touch of the device: a tap on a list's item is at x 0, y = the item's position.</summary>
    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y, long eventTime = 0) { Action = action; this.x = x; this.y = y; EventTime = eventTime; }
        private readonly float x, y;
        public MotionEventActions Action { get; }
        /// <summary>Milliseconds since the finger went down.</summary>
        public long EventTime { get; }
        public float GetX() => x;
        public float GetY() => y;
    }

    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
            void OnLongPress(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual void OnLongPress(MotionEvent e) { }
        }

        private readonly IOnGestureListener listener;
        public GestureDetector(Android.Content.Context context, IOnGestureListener listener) { this.listener = listener; }

        /// <summary>A finger held down longer than the long-press timeout is a long press, not a tap.</summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down) return listener.OnDown(e);
            if (e.Action != MotionEventActions.Up) return false;
            // Android fires OnLongPress from a timer while the finger is still down. This stub
            // decides only at Up, and any Up at or after 500 ms counts as a long press.
            if (e.EventTime < 500) return listener.OnSingleTapUp(e);
            listener.OnLongPress(e);
            return true;
        }
    }
}
