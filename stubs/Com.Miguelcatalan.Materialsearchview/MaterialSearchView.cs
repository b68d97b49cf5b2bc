// Stands in for the Xamarin binding of MiguelCatalan's MaterialSearchView (Com.Miguelcatalan.Materialsearchview); there is no Android here.
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Miguelcatalan.Materialsearchview
{
    /// <summary>
    /// A search bar over the toolbar: hidden until its menu item is picked (or ShowSearch); the shell
    /// types with SetQuery, which reports each change to the listener.
    /// </summary>
    public class MaterialSearchView : FrameLayout
    {
        private IOnQueryTextListener listener;

        public MaterialSearchView(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
            Visibility = ViewStates.Gone;
        }

        public bool IsSearchOpen { get; private set; }
        public string Query { get; private set; } = "";

        public void SetOnQueryTextListener(IOnQueryTextListener _listener)
        {
            listener = _listener;
        }

        /// <summary>Picking the item opens the search.</summary>
        public void SetMenuItem(IMenuItem _menuItem)
        {
            _menuItem.SetOnMenuItemClickListener(new OpenOnClick(this));
        }

        public void SetMenuItem(IMenuItem _menuItem, IOnQueryTextListener _listener)
        {
            SetOnQueryTextListener(_listener);
            SetMenuItem(_menuItem);
        }

        public void ShowSearch()
        {
            Visibility = ViewStates.Visible;
            IsSearchOpen = true;
        }

        /// <summary>Clears the text (reported as a change) and hides the bar.</summary>
        public void CloseSearch()
        {
            if (!IsSearchOpen)
                return;
            SetQuery("", false);
            Visibility = ViewStates.Gone;
            IsSearchOpen = false;
        }

        /// <summary>Sets the text; on submit a listener that does not handle it closes the search.</summary>
        public void SetQuery(string _query, bool _submit)
        {
            string q = _query ?? "";
            if (q != Query)
            {
                Query = q;
                listener?.OnQueryTextChange(q);
            }
            if (_submit && q.Length > 0 && (listener == null || !listener.OnQueryTextSubmit(q)))
                CloseSearch();
        }

        /// <summary>Told of each change of the search text and of its submission; the share-patient screen implements it.</summary>
        public interface IOnQueryTextListener
        {
            bool OnQueryTextChange(string _newText);
            bool OnQueryTextSubmit(string _query);
        }

        /// <summary>The menu item's click listener that opens the search bar.</summary>
        private sealed class OpenOnClick : Java.Lang.Object, IMenuItemOnMenuItemClickListener
        {
            private readonly MaterialSearchView view;

            public OpenOnClick(MaterialSearchView _view)
            {
                view = _view;
            }

            public bool OnMenuItemClick(IMenuItem _item)
            {
                view.ShowSearch();
                return true;
            }
        }
    }
}
