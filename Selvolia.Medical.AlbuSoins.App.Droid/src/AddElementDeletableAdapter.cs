/*
 * Shows a list of AddElementItem rows, each with a name and an icon, inside a swipeable cell. A
 * tap on a row passes its position to the item list's OnItemClicked. A long press toggles the
 * SwipeLayout that forms the row's root view, which reveals the delete control. A tap on that
 * control passes the item to the view model's OnDeleteItem. Handlers are wired once per holder and
 * read AdapterPosition when the click happens, so a recycled holder acts on the row it currently
 * shows.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System.Collections;
using Selvolia.Mobile.Common.Droid;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class AddElementDeletableAdapter : BaseRecyclerViewAdapter<AddElementItem, IDeletableViewModel>
	{
		public AddElementDeletableAdapter(LayoutInflater _inflater, IList _items, IDeletableViewModel _vm) : base(_inflater, _items, _vm)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);
			var item = GetItem(position);
			if (item != null)
			{
				AddElementDeletableVH rcHolder = (AddElementDeletableVH)holder;
				rcHolder.TvName.Text = item.Text;
				// The icon path is turned into a drawable id through Resource.Drawable.Resolve
				// before it is set.
				rcHolder.IvIcon.SetImageResourceSafe(Resource.Drawable.Resolve(item.IconPath));
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = Inflater.Inflate(Resource.Layout.i_add_element_deletable, parent, false);
			var vh = new AddElementDeletableVH(view);
			vh.VClickable.Click += (sender, e) => (Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
			// The cast assumes that the root of the inflated i_add_element_deletable layout is a
			// SwipeLayout.
			vh.VClickable.LongClick += (sender, e) => ((SwipeLayout)vh.ItemView).Toggle();
			vh.VDelete.Click += (sender, e) =>
			{
				// The item is looked up when the click happens; the null check skips the delete
				// when no item is found at that position.
				var item = GetItem(vh.AdapterPosition);
				if (item != null)
					ViewModel.OnDeleteItem(item);
			};
			return vh;
		}
	}
	public class AddElementDeletableVH : RecyclerView.ViewHolder
	{
		public TextView TvName { get; set; }
		public ImageView IvIcon { get; set; }
		public View VClickable { get; set; }
		public View VDelete { get; set; }

		public AddElementDeletableVH(View itemView) : base(itemView)
		{
			TvName = itemView.FindViewById<TextView>(Resource.Id.tvText);
			IvIcon = itemView.FindViewById<ImageView>(Resource.Id.ivIcon);
			VClickable = itemView.FindViewById<View>(Resource.Id.flElement);
			VDelete = ItemView.FindViewById<View>(Resource.Id.flElementDelete);
		}
	}
}
