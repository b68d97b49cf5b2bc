// Stands in for Xamarin.Android's Mono.Android (Android.Views, .Animations); there is no Android here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Java.Lang;

namespace Android.Views
{
    /// <summary>Whether a view is visible, invisible (keeping its place) or gone.</summary>
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    /// <summary>What holds a view: a view group, itself perhaps held by another.</summary>
    public interface IViewParent
    {
        IViewParent Parent { get; }
    }

    /// <summary>A view keeps its state (id, visibility, enabled, tag, background...) and raises Click/LongClick.</summary>
    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
        private ViewPropertyAnimator animator;
        private EventHandler click;
        private EventHandler<LongClickEventArgs> longClick;

        public View(Context _context)
        {
            Context = _context;
        }

        /// <summary>Applies the layout attributes every view honours.</summary>
        public View(Context _context, IAttributeSet _attrs) : this(_context)
        {
            if (_attrs == null)
                return;
            if (_attrs.GetAttributeValue(AndroidNs, "id") is string id)
                Id = Resources.RefId(id);
            string v = _attrs.GetAttributeValue(AndroidNs, "visibility");
            if (v != null)
                Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (_attrs.GetAttributeValue(AndroidNs, "enabled") == "false")
                Enabled = false;
            if (_attrs.GetAttributeValue(AndroidNs, "clickable") == "true")
                Clickable = true;
            if (_attrs.GetAttributeValue(AndroidNs, "tag") is string tag)
                Tag = Resources.Text(tag);
            if (_attrs.GetAttributeValue(AndroidNs, "background") is string bg)
                Background = bg.StartsWith("#") || bg.StartsWith("@color/") ? new ColorDrawable(new Color(Resources.ColorValue(bg))) : Resources.RefId(bg) is int r && r != 0 ? Context.Resources.GetDrawable(r) : null;
        }

        public Context Context { get; }
        public Android.Content.Res.Resources Resources
        {
            get
            {
                return Context.Resources;
            }
        }
        public int Id { get; set; } = NoId;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public Drawable Background { get; set; }
        public float Alpha { get; set; } = 1f;
        public float ScaleX { get; set; } = 1f;
        public float TranslationY { get; set; }
        public float Rotation { get; set; }
        public float Elevation { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        /// <summary>Nothing is measured here: a view is as big as its layout params say in pixels, else 0.</summary>
        public int Width
        {
            get
            {
                // A match_parent (-1) or wrap_content (-2) size gives 0 here, unlike Android,
                // where Width and Height are the sizes set by the last layout pass, whatever the
                // params say.
                return LayoutParameters != null && LayoutParameters.Width > 0 ? LayoutParameters.Width : 0;
            }
        }
        public int Height
        {
            get
            {
                return LayoutParameters != null && LayoutParameters.Height > 0 ? LayoutParameters.Height : 0;
            }
        }

        public event EventHandler Click
        {
            add { click += value; Clickable = true; }
            remove { click -= value; }
        }

        public event EventHandler<LongClickEventArgs> LongClick
        {
            add { longClick += value; LongClickable = true; }
            remove { longClick -= value; }
        }

        public virtual bool PerformClick()
        {
            if (click == null)
                return false;
            click(this, EventArgs.Empty);
            return true;
        }

        public virtual bool PerformLongClick()
        {
            if (longClick == null)
                return false;
            var e = new LongClickEventArgs(true);
            longClick(this, e);
            return e.Handled;
        }

        public View FindViewById(int _id)
        {
            return FindViewTraversal(_id);
        }
        public T FindViewById<T>(int _id) where T : View
        {
            return (T)FindViewById(_id);
        }
        internal virtual View FindViewTraversal(int _id)
        {
            return _id != NoId && Id == _id ? this : null;
        }

        public ViewPropertyAnimator Animate()
        {
            return animator ?? (animator = new ViewPropertyAnimator(this));
        }
        public void SetBackgroundColor(Color _color)
        {
            Background = new ColorDrawable(_color);
        }
        public void SetBackgroundResource(int _resid)
        {
            Background = _resid == 0 ? null : Context.Resources.GetDrawable(_resid);
        }

        public virtual void SetPadding(int _left, int _top, int _right, int _bottom)
        {
            PaddingLeft = _left;
            PaddingTop = _top;
            PaddingRight = _right;
            PaddingBottom = _bottom;
        }

        /// <summary>Nothing is drawn here, so a redraw request has nothing to do.</summary>
        public virtual void Invalidate()
        {
        }

        /// <summary>Called once the inflater has added all of this view's children.</summary>
        protected virtual void OnFinishInflate()
        {
        }

        internal void FinishInflate()
        {
            OnFinishInflate();
        }

        /// <summary>Handed to LongClick handlers, which say whether they handled the long tap.</summary>
        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool _handled)
            {
                Handled = _handled;
            }

            public bool Handled { get; set; }
        }
    }

    /// <summary>A view holding child views, which FindViewById searches too; the base of every layout.</summary>
    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context _context) : base(_context) { }
        public ViewGroup(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }

        public int ChildCount
        {
            get
            {
                return children.Count;
            }
        }
        public View GetChildAt(int _index)
        {
            return _index >= 0 && _index < children.Count ? children[_index] : null;
        }

        public void AddView(View _child)
        {
            AddView(_child, -1);
        }
        public void AddView(View _child, int _index)
        {
            AddView(_child, _index, _child.LayoutParameters ?? GenerateDefaultLayoutParams());
        }
        public void AddView(View _child, LayoutParams _params)
        {
            AddView(_child, -1, _params);
        }

        public virtual void AddView(View _child, int _index, LayoutParams _params)
        {
            // Android throws Java.Lang.IllegalStateException with this message. This stub throws
            // InvalidOperationException, so a catch for the Java type will not see it.
            if (_child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call RemoveView() on the child's parent first.");
            _child.LayoutParameters = _params;
            _child.Parent = this;
            children.Insert(_index < 0 ? children.Count : _index, _child);
        }

        public virtual void RemoveView(View _view)
        {
            if (children.Remove(_view))
                _view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (View c in children)
                c.Parent = null;
            children.Clear();
        }

        public virtual LayoutParams GenerateLayoutParams(IAttributeSet _attrs)
        {
            return new LayoutParams(_attrs);
        }
        protected virtual LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        internal override View FindViewTraversal(int _id)
        {
            View found = base.FindViewTraversal(_id);
            for (int i = 0; found == null && i < children.Count; i++)
                found = children[i].FindViewTraversal(_id);
            return found;
        }

        /// <summary>A child's width and height in its parent, read from the layout's layout_width and layout_height.</summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int _width, int _height)
            {
                Width = _width;
                Height = _height;
            }

            public LayoutParams(IAttributeSet _attrs) : this(Size(_attrs?.GetAttributeValue(AndroidNs, "layout_width")), Size(_attrs?.GetAttributeValue(AndroidNs, "layout_height"))) { }

            public int Width { get; set; }
            public int Height { get; set; }

            /// <summary>match_parent/fill_parent = -1, wrap_content (or none) = -2, "56dp"/"56px" = pixels.</summary>
            internal static int Size(string _value)
            {
                // A missing layout_width or layout_height falls back to wrap_content here, whereas
                // Android throws when a layout element omits either.
                if (_value == null || _value == "wrap_content")
                    return WrapContent;
                if (_value == "match_parent" || _value == "fill_parent")
                    return MatchParent;
                // Only the leading digits and dots are read, so any unit other than px (sp, in,
                // mm) is taken as dp. A reference such as @dimen/... leaves nothing to parse, so
                // float.Parse throws. Android converts each unit and resolves dimension resources.
                string n = new string(_value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
                float px = float.Parse(n, System.Globalization.CultureInfo.InvariantCulture);
                return (int)(_value.EndsWith("px") ? px : TypedValue.ApplyDimension(ComplexUnitType.Dip, px, Android.Content.Res.Resources.Instance.DisplayMetrics));
            }
        }
    }

    /// <summary>Thrown when a layout's XML cannot be built into views: an unknown tag, a failing view constructor or a misplaced merge.</summary>
    public class InflateException : System.Exception
    {
        public InflateException(string _message, System.Exception _inner = null) : base(_message, _inner)
        {
        }
    }

    /// <summary>Builds view trees from the app's layout XML, expanding &lt;merge&gt; and &lt;include&gt;.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public LayoutInflater(Context _context)
        {
            Context = _context;
        }

        public static LayoutInflater From(Context _context)
        {
            return new LayoutInflater(_context);
        }

        public Context Context { get; }

        public View Inflate(int _resource, ViewGroup _root)
        {
            return Inflate(_resource, _root, _root != null);
        }

        public View Inflate(int _resource, ViewGroup _root, bool _attachToRoot)
        {
            XElement e = Resources.Layout(_resource).Root;
            if (e.Name.LocalName == "merge")
            {
                if (_root == null || !_attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(e, _root);
                return _root;
            }
            var attrs = new AttributeSet(e);
            View v = Build(e, attrs);
            if (_root == null)
                return v;
            ViewGroup.LayoutParams p = _root.GenerateLayoutParams(attrs);
            if (!_attachToRoot)
            {
                v.LayoutParameters = p;
                return v;
            }
            _root.AddView(v, p);
            return _root;
        }

        private View Build(XElement _element, AttributeSet _attrs)
        {
            Type type = Find(_element.Name.LocalName);
            View v;
            try
            {
                v = (View)Activator.CreateInstance(type, Context, _attrs);
            }
            catch (TargetInvocationException ex)
            {
                throw new InflateException("Error inflating class " + _element.Name.LocalName, ex.InnerException);
            }
            if (v is ViewGroup g)
                AddChildren(_element, g);
            v.FinishInflate();
            return v;
        }

        private void AddChildren(XElement _element, ViewGroup _parent)
        {
            foreach (XElement c in _element.Elements())
            {
                // Android gives focus to the enclosing view for a requestFocus tag, but this stub
                // drops the tag.
                if (c.Name.LocalName == "requestFocus")
                    continue;
                if (c.Name.LocalName != "include")
                {
                    var attrs = new AttributeSet(c);
                    _parent.AddView(Build(c, attrs), _parent.GenerateLayoutParams(attrs));
                    continue;
                }
                var inc = new AttributeSet(c);
                XElement root = Resources.Layout(Resources.RefId(inc.GetAttributeValue(null, "layout"))).Root;
                if (root.Name.LocalName == "merge")
                {
                    AddChildren(root, _parent);
                    continue;
                }
                var rootAttrs = new AttributeSet(root);
                View v = Build(root, rootAttrs);
                // Android's include also carries its android:visibility over to the included view,
                // but here only the id carries over.
                if (inc.GetAttributeValue(View.AndroidNs, "id") is string id)
                    v.Id = Resources.RefId(id);
                _parent.AddView(v, _parent.GenerateLayoutParams(inc.GetAttributeValue(View.AndroidNs, "layout_width") != null ? inc : rootAttrs));
            }
        }

        /// <summary>Short tags name Android.Views/Android.Widget classes; a dotted tag is a full class name (case-insensitive, or its Java package form).</summary>
        private static Type Find(string _tag)
        {
            lock (types)
            {
                if (types.TryGetValue(_tag, out Type t))
                    return t;
                Assembly own = typeof(View).Assembly;
                if (!_tag.Contains('.'))
                    t = own.GetType("Android.Widget." + _tag) ?? own.GetType("Android.Views." + _tag);
                else
                {
                    string tag = _tag.ToLowerInvariant();
                    Type[] all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                        .SelectMany(a => { try { return a.GetExportedTypes(); } catch (System.Exception) { return Type.EmptyTypes; } })
                        .Where(x => typeof(View).IsAssignableFrom(x) && !x.IsAbstract).ToArray();
                    t = all.FirstOrDefault(x => x.FullName.ToLowerInvariant() == tag) ?? all.FirstOrDefault(x => ("." + tag).EndsWith("." + x.FullName.ToLowerInvariant()));
                }
                if (t == null)
                    throw new InflateException("Error inflating class " + _tag + ": no such view class");
                types[_tag] = t;
                return t;
            }
        }

        /// <summary>The attributes of one element of a layout's XML, handed to the view built from it.</summary>
        private sealed class AttributeSet : Java.Lang.Object, IAttributeSet
        {
            private readonly XAttribute[] attributes;

            public AttributeSet(XElement _element)
            {
                attributes = _element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
            }

            public string GetAttributeValue(string _namespace, string _name)
            {
                return attributes.FirstOrDefault(a => a.Name.LocalName == _name && a.Name.NamespaceName == (_namespace ?? ""))?.Value;
            }
        }
    }

    /// <summary>Whether a menu item shows in the toolbar: never, if there is room, or always.</summary>
    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
    }

    /// <summary>Told when its menu item is picked; true when it handled the click.</summary>
    public interface IMenuItemOnMenuItemClickListener
    {
        bool OnMenuItemClick(IMenuItem _item);
    }

    /// <summary>An item of an options menu: its id, group, order, title, icon, visibility and how it shows.</summary>
    public interface IMenuItem
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        string Title { get; }
        bool IsVisible { get; }
        /// <summary>The drawable resource id of the icon (0 for none).</summary>
        int IconId { get; }
        ShowAsAction ShowAsAction { get; }
        IMenuItem SetTitle(string _title);
        IMenuItem SetIcon(int _iconRes);
        IMenuItem SetVisible(bool _visible);
        IMenuItem SetShowAsActionFlags(ShowAsAction _actionEnum);
        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener _listener);
    }

    /// <summary>An activity's options menu, which the app fills in OnCreateOptionsMenu.</summary>
    public interface IMenu
    {
        IMenuItem Add(int _groupId, int _itemId, int _order, string _title);
        IMenuItem FindItem(int _id);
        IMenuItem GetItem(int _index);
        int Size();
        void SetGroupVisible(int _group, bool _visible);
    }

    /// <summary>The options menu the host makes for an activity, with its items kept in order.</summary>
    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItem> items = new List<MenuItem>();

        /// <summary>Items are kept sorted by order, in insertion order within one order.</summary>
        public IMenuItem Add(int _groupId, int _itemId, int _order, string _title)
        {
            var item = new MenuItem(_groupId, _itemId, _order, _title);
            items.Insert(items.Count(i => i.Order <= _order), item);
            return item;
        }

        public IMenuItem FindItem(int _id)
        {
            return items.FirstOrDefault(i => i.ItemId == _id);
        }
        public IMenuItem GetItem(int _index)
        {
            return items[_index];
        }
        public int Size()
        {
            return items.Count;
        }

        public void SetGroupVisible(int _group, bool _visible)
        {
            foreach (MenuItem i in items.Where(i => i.GroupId == _group))
                i.SetVisible(_visible);
        }
    }

    /// <summary>An item of the host's options menu: when picked, its own click listener gets it first.</summary>
    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        private IMenuItemOnMenuItemClickListener listener;

        public MenuItem(int _groupId, int _itemId, int _order, string _title)
        {
            GroupId = _groupId;
            ItemId = _itemId;
            Order = _order;
            Title = _title;
        }

        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string Title { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public int IconId { get; private set; }
        public ShowAsAction ShowAsAction { get; private set; }

        public IMenuItem SetTitle(string _title) { Title = _title; return this; }
        public IMenuItem SetIcon(int _iconRes) { IconId = _iconRes; return this; }
        public IMenuItem SetVisible(bool _visible) { IsVisible = _visible; return this; }
        public IMenuItem SetShowAsActionFlags(ShowAsAction _actionEnum) { ShowAsAction = _actionEnum; return this; }
        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener _listener) { listener = _listener; return this; }

        /// <summary>True when the item's own click listener consumed the click.</summary>
        internal bool Invoke()
        {
            return listener != null && listener.OnMenuItemClick(this);
        }
    }

    /// <summary>
    /// View.Animate(): property changes, start and end actions gather into one pending animation that the
    /// host runs on its next pump, jumping to the end values.
    /// </summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View view;
        private readonly List<Action<View>> changes = new List<Action<View>>();
        private IRunnable startAction;
        private IRunnable endAction;
        private bool posted;

        internal ViewPropertyAnimator(View _view)
        {
            view = _view;
        }

        public long Duration { get; private set; } = 300;

        public ViewPropertyAnimator SetDuration(long _duration)
        {
            Duration = _duration;
            return this;
        }

        public ViewPropertyAnimator Alpha(float _value)
        {
            return Change(v => v.Alpha = _value);
        }
        public ViewPropertyAnimator ScaleX(float _value)
        {
            return Change(v => v.ScaleX = _value);
        }
        public ViewPropertyAnimator TranslationY(float _value)
        {
            return Change(v => v.TranslationY = _value);
        }
        public ViewPropertyAnimator Rotation(float _value)
        {
            return Change(v => v.Rotation = _value);
        }

        public ViewPropertyAnimator WithStartAction(IRunnable _runnable)
        {
            startAction = _runnable;
            return Schedule();
        }

        public ViewPropertyAnimator WithEndAction(IRunnable _runnable)
        {
            endAction = _runnable;
            return Schedule();
        }

        private ViewPropertyAnimator Change(Action<View> _change)
        {
            changes.Add(_change);
            return Schedule();
        }

        private ViewPropertyAnimator Schedule()
        {
            if (!posted)
            {
                posted = true;
                AndroidHost.Post(Run, 0);
            }
            return this;
        }

        private void Run()
        {
            IRunnable start = startAction, end = endAction;
            Action<View>[] todo = changes.ToArray();
            changes.Clear();
            startAction = endAction = null;
            posted = false;
            start?.Run();
            foreach (Action<View> c in todo)
                c(view);
            end?.Run();
        }
    }

    /// <summary>Makes circular reveal animations of a view.</summary>
    public static class ViewAnimationUtils
    {
        public static Animator CreateCircularReveal(View _view, int _centerX, int _centerY, float _startRadius, float _endRadius)
        {
            // Every argument is ignored, and the returned animator changes no property of the
            // view. In Android, the reveal clips the view to a circle that grows or shrinks
            // between the two radii.
            return new RevealAnimator();
        }

        /// <summary>A circular reveal, which leaves no property of the view changed at its end.</summary>
        private sealed class RevealAnimator : Animator
        {
        }
    }

    /// <summary>An activity's window: its root view, which holds the content view, and its status bar color.</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Context _context)
        {
            DecorView = new Android.Widget.FrameLayout(_context) { Id = 16908290 };
        }

        /// <summary>The window's root: the activity's content view is its child.</summary>
        public View DecorView { get; }
        public Color StatusBarColor { get; private set; }

        public void SetStatusBarColor(Color _color)
        {
            StatusBarColor = _color;
        }
    }
}
