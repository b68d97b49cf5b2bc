/*
 * Lists CabinetListItem entries by name, each with a check icon that switches to its selected
 * drawable when the item is marked Selected. Selection is not changed here: a tap on the row
 * forwards the holder's current AdapterPosition to the item list's OnItemClicked. The check icon
 * reflects Selected only as of the last bind.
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
	public class CabinetsAdapter : BaseRecyclerViewAdapter<CabinetListItem, ViewModel>
	{
		public CabinetsAdapter(LayoutInflater _inflater, IList _items, ViewModel _vm) : base(_inflater, _items, _vm)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);
			var item = GetItem(position);
			if (item != null)
			{
				CabinetViewHolder rcHolder = (CabinetViewHolder)holder;
				rcHolder.TvName.Text = item.Name;
				rcHolder.IvCheck.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = Inflater.Inflate(Resource.Layout.i_cabinet, parent, false);
			var holder = new CabinetViewHolder(view);
			// The position is read when the click happens rather than captured now, because the
			// holder is reused for other rows.
			holder.VClickable.Click += (sender, e) => (Items as IAppReactiveList).OnItemClicked(holder.AdapterPosition);
			return holder;
		}
	}

	public class CabinetViewHolder : RecyclerView.ViewHolder
	{
		public TextView TvName { get; set; }
		public View VClickable { get; set; }
		public ImageView IvCheck { get; set; }

		public CabinetViewHolder(View itemView) : base(itemView)
		{
			TvName = itemView.FindViewById<TextView>(Resource.Id.fullName);
			// The tappable area is the view with id flSharePatient in the i_cabinet layout.
			VClickable = itemView.FindViewById<View>(Resource.Id.flSharePatient);
			IvCheck = itemView.FindViewById<ImageView>(Resource.Id.ivwCheck);
		}
	}
}
