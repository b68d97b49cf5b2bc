// Stands in for Xamarin.Android's support libraries (Android.Support.V4/V7/Design), bound like Mono.Android; there is no Android here.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>Lifecycle: OnAttach, OnCreate, OnCreateView, OnViewCreated, then OnResume/OnPause with the activity.</summary>
    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }
        public Context Context
        {
            get
            {
                return Activity;
            }
        }
        public View View { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public bool IsAdded { get; internal set; }
        public int Id { get; internal set; }
        public string Tag { get; internal set; }

        public virtual void OnAttach(Context _context) { }
        public virtual void OnCreate(Bundle _savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater _inflater, ViewGroup _container, Bundle _savedInstanceState)
        {
            return null;
        }
        public virtual void OnViewCreated(View _view, Bundle _savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle _savedInstanceState) { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
    }

    /// <summary>Asks for permissions from an activity; the device grants every one, answering through OnRequestPermissionsResult.</summary>
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity _activity, string[] _permissions, int _requestCode)
        {
            AndroidHost.RequestPermissions(_activity, _permissions, _requestCode);
        }
    }

    /// <summary>An activity that holds fragments and passes its resume, pause and destroy on to them.</summary>
    public class FragmentActivity : Activity
    {
        private FragmentManager fragmentManager;

        public FragmentManager SupportFragmentManager
        {
            get
            {
                return fragmentManager ?? (fragmentManager = new FragmentManager(this));
            }
        }

        internal override void PerformResume()
        {
            base.PerformResume();
            fragmentManager?.Each(f => f.OnResume());
        }

        internal override void PerformPause()
        {
            fragmentManager?.Each(f => f.OnPause());
            base.PerformPause();
        }

        internal override void PerformDestroy()
        {
            fragmentManager?.Each(f => f.OnDestroy());
            base.PerformDestroy();
        }
    }

    /// <summary>Holds an activity's fragments: adds each into its container view, driving its lifecycle, and removes it.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity activity;
        private readonly List<Fragment> fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity _activity)
        {
            activity = _activity;
        }

        public IList<Fragment> Fragments
        {
            get
            {
                return fragments.ToList();
            }
        }
        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        internal void Each(Action<Fragment> _action)
        {
            fragments.ToList().ForEach(_action);
        }

        internal void Add(Fragment _fragment, int _containerId, string _tag)
        {
            var container = _containerId == 0 ? null : activity.FindViewById(_containerId) as ViewGroup
                ?? throw new ArgumentException("No view found for id 0x" + _containerId.ToString("x") + " for fragment " + _fragment.GetType().Name);
            Add(_fragment, container, _tag);
        }

        internal void Add(Fragment _fragment, ViewGroup _container, string _tag)
        {
            _fragment.Activity = activity;
            _fragment.FragmentManager = this;
            _fragment.Id = _container?.Id ?? 0;
            _fragment.Tag = _tag;
            _fragment.IsAdded = true;
            fragments.Add(_fragment);
            _fragment.OnAttach(activity);
            _fragment.OnCreate(null);
            View v = _fragment.OnCreateView(activity.LayoutInflater, _container, null);
            _fragment.View = v;
            if (v != null)
            {
                _container?.AddView(v);
                _fragment.OnViewCreated(v, null);
            }
            _fragment.OnActivityCreated(null);
            if (activity.resumed)
                _fragment.OnResume();
        }

        internal void Remove(Fragment _fragment)
        {
            if (!fragments.Remove(_fragment))
                return;
            if (activity.resumed)
                _fragment.OnPause();
            (_fragment.View?.Parent as ViewGroup)?.RemoveView(_fragment.View);
            _fragment.OnDestroyView();
            _fragment.OnDestroy();
            _fragment.IsAdded = false;
        }
    }

    /// <summary>Commit applies the operations at once.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<Action> operations = new List<Action>();

        internal FragmentTransaction(FragmentManager _manager)
        {
            manager = _manager;
        }

        public FragmentTransaction Replace(int _containerViewId, Fragment _fragment, string _tag = null)
        {
            return Op(() =>
            {
                foreach (Fragment f in manager.Fragments.Where(f => f.Id == _containerViewId))
                    manager.Remove(f);
                manager.Add(_fragment, _containerViewId, _tag);
            });
        }

        private FragmentTransaction Op(Action _operation)
        {
            operations.Add(_operation);
            return this;
        }

        public int Commit()
        {
            operations.ForEach(o => o());
            operations.Clear();
            return -1;
        }
    }

    /// <summary>Each page is the fragment GetItem gives, added to the pager through the fragment manager.</summary>
    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager manager;

        public FragmentStatePagerAdapter(FragmentManager _fm)
        {
            manager = _fm;
        }

        public abstract Fragment GetItem(int _position);

        public override Java.Lang.Object InstantiateItem(ViewGroup _container, int _position)
        {
            Fragment f = GetItem(_position);
            if (!f.IsAdded)
                manager.Add(f, _container, null);
            return f;
        }
    }
}

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    /// <summary>Gives a ViewPager its page count, its pages and their titles.</summary>
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public virtual ICharSequence GetPageTitleFormatted(int _position)
        {
            return null;
        }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup _container, int _position)
        {
            throw new NotSupportedException("Required method InstantiateItem was not overridden");
        }
    }

    /// <summary>Instantiates every page of its adapter; the current item is the page shown.</summary>
    public class ViewPager : ViewGroup
    {
        private PagerAdapter adapter;
        private int instantiated;

        public ViewPager(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public int CurrentItem { get; private set; }

        public PagerAdapter Adapter
        {
            get
            {
                return adapter;
            }
            set
            {
                adapter = value;
                instantiated = 0;
                CurrentItem = 0;
                if (value != null)
                    Populate();
            }
        }

        public void SetCurrentItem(int _item)
        {
            SetCurrentItem(_item, true);
        }

        public void SetCurrentItem(int _item, bool _smoothScroll)
        {
            if (adapter == null || adapter.Count == 0)
                return;
            int item = System.Math.Max(0, System.Math.Min(_item, adapter.Count - 1));
            if (item == CurrentItem)
                return;
            CurrentItem = item;
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        internal void Populate()
        {
            for (; instantiated < adapter.Count; instantiated++)
                adapter.InstantiateItem(this, instantiated);
            if (CurrentItem >= adapter.Count)
                CurrentItem = System.Math.Max(0, adapter.Count - 1);
        }

        /// <summary>Tells PageSelected handlers the position of the page now shown.</summary>
        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int _position)
            {
                Position = _position;
            }

            public int Position { get; }
        }
    }

    /// <summary>Sets a view's elevation on any Android version.</summary>
    public static class ViewCompat
    {
        public static void SetElevation(View _view, float _elevation)
        {
            _view.Elevation = _elevation;
        }
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>Reads a color resource and checks a permission, which the device always grants.</summary>
    public static class ContextCompat
    {
        public static int GetColor(Context _context, int _id)
        {
            return _context.Resources.GetColor(_id);
        }

        /// <summary>The device grants every permission.</summary>
        public static Android.Content.PM.Permission CheckSelfPermission(Context _context, string _permission)
        {
            return Android.Content.PM.Permission.Granted;
        }
    }
}

namespace Android.Support.V4.Content.Res
{
    /// <summary>Gets a drawable resource; the theme passed is not used.</summary>
    public static class ResourcesCompat
    {
        public static Drawable GetDrawable(Resources _res, int _id, Resources.Theme _theme)
        {
            return _res.GetDrawable(_id);
        }
    }
}

namespace Android.Support.V4.Widget
{
    /// <summary>A layout the user pulls down to refresh its content: PerformRefresh sets Refreshing and raises Refresh.</summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }

        public event EventHandler Refresh;

        public bool Refreshing { get; set; }
        public int[] ColorSchemeResources { get; private set; }

        public void SetColorSchemeResources(params int[] _colorResIds)
        {
            ColorSchemeResources = _colorResIds;
        }

        /// <summary>The user's pull-down gesture: starts refreshing and raises Refresh.</summary>
        public void PerformRefresh()
        {
            if (!Enabled || Refreshing)
                return;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Android.Support.V7.App
{
    using Android.Support.V7.Widget;

    /// <summary>What an AppCompatDelegate calls back on its activity; it asks for nothing here.</summary>
    public interface IAppCompatCallback
    {
    }

    /// <summary>Its title is the toolbar's title once a toolbar is set as the action bar.</summary>
    public class ActionBar : Java.Lang.Object
    {
        private readonly Toolbar toolbar;
        private string title;

        internal ActionBar(Toolbar _toolbar, string _title)
        {
            toolbar = _toolbar;
            Title = toolbar?.Title ?? _title;
        }

        public string Title
        {
            get
            {
                return toolbar != null ? toolbar.Title : title;
            }
            set
            {
                if (toolbar != null)
                    toolbar.Title = value;
                else
                    title = value;
            }
        }

        public float Elevation { get; set; }
        public int HomeAsUpIndicator { get; private set; }
        public bool DisplayHomeAsUpEnabled { get; private set; }

        public void SetHomeAsUpIndicator(int _resId)
        {
            HomeAsUpIndicator = _resId;
        }
        public void SetDisplayHomeAsUpEnabled(bool _showHomeAsUp)
        {
            DisplayHomeAsUpEnabled = _showHomeAsUp;
        }
    }

    /// <summary>Gives an activity a support action bar, titled with the activity's title, which a toolbar can become.</summary>
    public class AppCompatDelegate : Java.Lang.Object
    {
        private readonly Activity activity;

        private AppCompatDelegate(Activity _activity)
        {
            activity = _activity;
            SupportActionBar = new ActionBar(null, _activity.Title);
        }

        public static AppCompatDelegate Create(Activity _activity, IAppCompatCallback _callback)
        {
            return new AppCompatDelegate(_activity);
        }

        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Toolbar _toolbar)
        {
            SupportActionBar = new ActionBar(_toolbar, SupportActionBar?.Title ?? activity.Title);
        }
    }
}

namespace Android.Support.V7.Widget
{
    /// <summary>The support library's text view; the same as TextView here.</summary>
    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>The support library's edit box; the same as EditText here.</summary>
    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>The support library's image view; the same as ImageView here.</summary>
    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>The support library's check box; the same as CheckBox here.</summary>
    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>An on/off switch: a tap checks or unchecks it.</summary>
    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>The bar at the top of a screen, with its title from the layout's app:title or from the action bar.</summary>
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
            if (_attrs?.GetAttributeValue("http://schemas.android.com/apk/res-auto", "title") is string t)
                Title = Resources.Text(t);
        }

        public string Title { get; set; }
        public int TitleMarginStart { get; private set; }

        public void SetTitleMarginStart(int _margin)
        {
            TitleMarginStart = _margin;
        }
    }

    /// <summary>Lays a RecyclerView's rows out in a line; its orientation and direction are kept, not acted on.</summary>
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context _context) : this(_context, Vertical, false) { }

        public LinearLayoutManager(Context _context, int _orientation, bool _reverseLayout)
        {
            Orientation = _orientation;
            ReverseLayout = _reverseLayout;
        }

        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
    }

    /// <summary>
    /// Setting an adapter or any Notify* call asks the adapter for every item; the holders' ItemViews
    /// become its children (holders of the same view type are reused, as recycling does).
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        private readonly List<ViewHolder> holders = new List<ViewHolder>();
        private Adapter adapter;
        private LayoutManager layout;

        public RecyclerView(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }

        /// <summary>The first row shown (nothing scrolls here; the position is kept).</summary>
        public int ScrollPosition { get; private set; }

        public void ScrollToPosition(int _position)
        {
            ScrollPosition = _position;
        }
        public void SetLayoutManager(LayoutManager _layout)
        {
            layout = _layout;
        }
        public LayoutManager GetLayoutManager()
        {
            return layout;
        }

        public void SetAdapter(Adapter _adapter)
        {
            adapter?.owners.Remove(this);
            holders.Clear();
            adapter = _adapter;
            adapter?.owners.Add(this);
            Bind();
        }

        internal void Bind()
        {
            var pool = holders.ToList();
            holders.Clear();
            RemoveAllViews();
            int count = adapter?.ItemCount ?? 0;
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                ViewHolder h = pool.FirstOrDefault(p => p.ItemViewType == type);
                if (h != null)
                    pool.Remove(h);
                else
                {
                    h = adapter.OnCreateViewHolder(this, type);
                    h.ItemViewType = type;
                }
                h.AdapterPosition = h.LayoutPosition = i;
                adapter.OnBindViewHolder(h, i);
                holders.Add(h);
                AddView(h.ItemView);
            }
            foreach (ViewHolder p in pool)
                p.AdapterPosition = p.LayoutPosition = NoPosition;
        }

        /// <summary>How a RecyclerView lays out its rows; the list keeps it and lays nothing out.</summary>
        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        /// <summary>Gives a RecyclerView its rows: their count and view types, a holder for each, and the binding of each holder to its item.</summary>
        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> owners = new List<RecyclerView>();

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType);
            public abstract void OnBindViewHolder(ViewHolder _holder, int _position);
            public virtual int GetItemViewType(int _position)
            {
                return 0;
            }
            public virtual long GetItemId(int _position)
            {
                return -1;
            }

            /// <summary>As on the phone, the rows are rebound with the next layout pass, after the work that asked it.</summary>
            public void NotifyDataSetChanged()
            {
                owners.ToList().ForEach(r => AndroidHost.Post(r.Bind, 0));
            }
        }

        /// <summary>The view of one row of a RecyclerView, with the position it is bound to and its view type.</summary>
        public abstract class ViewHolder : Java.Lang.Object
        {
            public ViewHolder(View _itemView)
            {
                ItemView = _itemView ?? throw new ArgumentNullException(nameof(_itemView), "itemView may not be null");
            }

            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = NoPosition;
            public int LayoutPosition { get; internal set; } = NoPosition;
            public int ItemViewType { get; internal set; }
        }
    }
}

namespace Android.Support.Design.Widget
{
    /// <summary>The round action button floating over a screen, an image button here.</summary>
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }

        public void SetVisibility(ViewStates _visibility)
        {
            Visibility = _visibility;
        }
    }

    /// <summary>The layout holding a screen's toolbar; its children's layout params carry their scroll flags.</summary>
    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet _attrs)
        {
            return new LayoutParams(_attrs);
        }

        /// <summary>Scroll flags come from app:layout_scrollFlags (e.g. "scroll|enterAlways").</summary>
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            private static readonly string[] names = { "scroll", "exitUntilCollapsed", "enterAlways", "enterAlwaysCollapsed", "snap" };

            public LayoutParams(IAttributeSet _attrs) : base(_attrs)
            {
                string flags = _attrs?.GetAttributeValue("http://schemas.android.com/apk/res-auto", "layout_scrollFlags") ?? "";
                foreach (string f in flags.Split('|'))
                    if (Array.IndexOf(names, f.Trim()) is int i && i >= 0)
                        ScrollFlags |= 1 << i;
            }

            public int ScrollFlags { get; set; }
        }
    }

    /// <summary>
    /// Its first child is the strip holding one view per tab (tapping one selects it). Set up with a
    /// ViewPager, its tabs are the pages' titles and selecting a tab switches the page, and back.
    /// </summary>
    public class TabLayout : HorizontalScrollView
    {
        private readonly LinearLayout strip;
        private readonly List<Tab> tabs = new List<Tab>();
        private IOnTabSelectedListener listener;
        private Tab selected;
        private Android.Support.V4.View.ViewPager pager;

        public TabLayout(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
            strip = new LinearLayout(_context);
            AddView(strip);
        }

        public int SelectedTabPosition
        {
            get
            {
                return selected?.Position ?? -1;
            }
        }
        public Tab GetTabAt(int _index)
        {
            return _index >= 0 && _index < tabs.Count ? tabs[_index] : null;
        }
        public Tab NewTab()
        {
            return new Tab(this);
        }

        public void AddTab(Tab _tab)
        {
            _tab.Position = tabs.Count;
            tabs.Add(_tab);
            strip.AddView(_tab.view);
            if (tabs.Count == 1)
                SelectTab(_tab);
        }

        public void RemoveAllTabs()
        {
            tabs.Clear();
            strip.RemoveAllViews();
            selected = null;
        }

        public void SetOnTabSelectedListener(IOnTabSelectedListener _listener)
        {
            listener = _listener;
        }

        public void SetupWithViewPager(Android.Support.V4.View.ViewPager _viewPager)
        {
            if (pager != null)
                pager.PageSelected -= OnPageSelected;
            pager = _viewPager;
            RemoveAllTabs();
            if (pager?.Adapter == null)
                return;
            for (int i = 0; i < pager.Adapter.Count; i++)
                AddTab(NewTab().SetText(pager.Adapter.GetPageTitleFormatted(i)?.ToString()));
            SelectTab(GetTabAt(pager.CurrentItem));
            pager.PageSelected += OnPageSelected;
        }

        private void OnPageSelected(object _sender, Android.Support.V4.View.ViewPager.PageSelectedEventArgs _e)
        {
            if (SelectedTabPosition != _e.Position)
                SelectTab(GetTabAt(_e.Position));
        }

        internal void SelectTab(Tab _tab)
        {
            if (_tab == selected)
            {
                if (_tab != null)
                    listener?.OnTabReselected(_tab);
                return;
            }
            Tab old = selected;
            selected = _tab;
            if (old != null)
                listener?.OnTabUnselected(old);
            if (_tab == null)
                return;
            listener?.OnTabSelected(_tab);
            if (pager != null && pager.CurrentItem != _tab.Position)
                pager.SetCurrentItem(_tab.Position);
        }

        /// <summary>Told when a tab of a TabLayout is selected, unselected or selected again.</summary>
        public interface IOnTabSelectedListener
        {
            void OnTabSelected(Tab _tab);
            void OnTabUnselected(Tab _tab);
            void OnTabReselected(Tab _tab);
        }

        /// <summary>One tab of a TabLayout: a text view in the strip that selects the tab when tapped.</summary>
        public sealed class Tab : Java.Lang.Object
        {
            private readonly TabLayout parent;
            internal readonly TextView view;

            internal Tab(TabLayout _parent)
            {
                parent = _parent;
                view = new TextView(_parent.Context);
                view.Click += (sender, e) => Select();
            }

            public int Position { get; internal set; } = -1;

            public Tab SetText(string _text)
            {
                view.Text = _text;
                return this;
            }

            public void Select()
            {
                parent.SelectTab(this);
            }
        }
    }

    /// <summary>Shown snackbars are held by the host, which shows their text and action; PerformAction is the user tapping the action.</summary>
    public sealed class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthLong = 0;
        private Action<Android.Views.View> action;

        private Snackbar(string _text)
        {
            Text = _text;
        }

        public string Text { get; }
        public string ActionText { get; private set; }

        public static Snackbar Make(Android.Views.View _view, string _text, int _duration)
        {
            return new Snackbar(_text);
        }

        public Snackbar SetAction(string _text, Action<Android.Views.View> _clickHandler)
        {
            ActionText = _text;
            action = _clickHandler;
            return this;
        }

        /// <summary>Runs the action, which dismisses the snackbar: a second tap finds none.</summary>
        public void PerformAction()
        {
            Action<Android.Views.View> tapped = action ?? throw new InvalidOperationException("The snackbar has no action.");
            action = null;
            tapped(null);
        }

        public void Show()
        {
            AndroidHost.Show(this);
        }
    }
}
