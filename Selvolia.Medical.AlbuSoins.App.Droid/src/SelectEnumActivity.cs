/*
 * Base class for screens that pick an enum value from a list. Subclasses get an OK action in the
 * menu and the rvEnums RecyclerView taken from their layout.
 */
using Android.App;
using Android.Views;
using Selvolia.Medical.AlbuSoins.App.Core;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Droid;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class SelectEnumActivity<TView, TViewModel> : BackingResultActivity<TView, TViewModel>
        where TView : ActivityBase<TView, TViewModel>
        where TViewModel : ViewModel, new()
    {
        public RecyclerView rvEnums;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Item id 601 is the OK action; BackingResultActivity handles it by calling SaveAction.
            menu.Add(0, 601, 0, "OK")
                .SetShowAsActionFlags(ShowAsAction.Always);

            return base.OnCreateOptionsMenu(menu);
        }

        protected override void FindActivityViews()
        {
            // Each subclass's layout needs a view with id rvEnums; otherwise this field stays
            // null.
            rvEnums = FindViewById<RecyclerView>(Resource.Id.rvEnums);
        }
    }
}
