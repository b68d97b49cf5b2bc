/*
 * Shows chart choices as icons. Each icon is resolved from the item's IconPath and drawn fully
 * opaque when selected, or at half alpha when not (255 versus 128). Clicks are handled by
 * ClickableViewHolder, which receives the adapter's OnItemClicked callback.
 */
using System.Collections;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class SelectChartAdapter : BaseRecyclerViewAdapter<SelectChartItem, ConstanteChartViewModel>
	{
		public SelectChartAdapter(LayoutInflater _inflater, IList _items, ConstanteChartViewModel _vm) : base(_inflater, _items, _vm)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);
			
			// The cast happens before the null check, so every holder bound here must be a
			// SelectChartVH, which OnCreateViewHolder ensures.
			var clickableHolder = (SelectChartVH)holder;
			var item = GetItem(position);
			
			if (item != null)
			{
				clickableHolder.Icon.SetImageResourceSafe(Resource.Drawable.Resolve(item.IconPath));
				clickableHolder.Icon.SetAlpha(item.Selected ? 255 : 128);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = Inflater.Inflate(Resource.Layout.i_select_chart, parent, false);
			// Click wiring is handed to the base holder through the OnItemClicked callback instead
			// of being set up here.
			return new SelectChartVH(view, OnItemClicked);
		}
	}
	public class SelectChartVH : ClickableViewHolder
	{
		public ImageView Icon { get; set; }

		public SelectChartVH(View itemView, System.Action<int> onItemClick) : base(itemView, onItemClick)
		{
			Icon = itemView.FindViewById<ImageView>(Resource.Id.ivIcon);
		}
	}
}
