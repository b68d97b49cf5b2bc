/*
 * Binds the generic timeline adapter to TimelineViewModel and forwards the pin, edit and delete
 * actions that the base adapter raises for an item straight to the matching view model methods.
 */
using System.Collections;
using Android.Views;
using Selvolia.Mobile.Common.Droid;
using Selvolia.Medical.AlbuSoins.App;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class TimelineAdapter : TimelineAdapter<TimelineViewModel>
	{
		public TimelineAdapter(LayoutInflater _inflater, IList _items, TimelineViewModel _vm) : base(_inflater, _items, _vm)
		{
		}

		override protected void OnPinClicked(TimelineItem _item)
		{
			ViewModel.OnPinClicked(_item);
		}

		override protected void OnEditClicked(TimelineItem _item)
		{
			ViewModel.OnEditItem(_item);
		}

		override protected void OnDeleteClicked(TimelineItem _item)
		{
			ViewModel.OnDeleteItem(_item);
		}
	}
}
