/*
 * Lists SuiviPlaiesEnumItem choices, each as a title with a check icon that uses its selected
 * drawable when the item's Selected flag is set. Holders are ClickableViewHolder instances built
 * with the adapter's OnItemClicked, so taps are routed through the base adapter and no handler is
 * wired in this class.
 */
using System.Collections;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class SuiviPlaiesEnumAdapter : BaseRecyclerViewAdapter<SuiviPlaiesEnumItem, ViewModel>
	{
		public SuiviPlaiesEnumAdapter(LayoutInflater _inflater, IList _items, ViewModel _vm) : base(_inflater, _items, _vm)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);
			
			// The cast relies on OnCreateViewHolder producing only SuiviPlaiesEnumVH holders.
			var clickableHolder = (SuiviPlaiesEnumVH)holder;
			var item = GetItem(position);
			
			if (item != null)
			{
				clickableHolder.TvTitle.Text = item.CellTitle;
				// The icon reflects Selected as of this bind; a change of selection appears once
				// the row is bound again.
				clickableHolder.IvCheck.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = Inflater.Inflate(Resource.Layout.i_suivi_plaies_state_check, parent, false);
			return new SuiviPlaiesEnumVH(view, OnItemClicked);
		}
	}
	
	public class SuiviPlaiesEnumVH : ClickableViewHolder
	{
		public TextView TvTitle { get; set; }
		public ImageView IvCheck { get; set; }

		public SuiviPlaiesEnumVH(View itemView, System.Action<int> onItemClick) : base(itemView, onItemClick)
		{
			TvTitle = itemView.FindViewById<TextView>(Resource.Id.tvStateText);
			IvCheck = itemView.FindViewById<ImageView>(Resource.Id.ivwCheck);
		}
	}
}
