/*
 * Adapts the shared timeline adapter for choosing which timeline entries to export. Export rows
 * use their own layout and get a light gray background when selected, white otherwise. The left
 * icon is kept and animated. The other icon hooks, the swipe hooks and the pin border hook are
 * overridden with empty bodies, so they do nothing here. A tap on a row goes straight to the item
 * list's OnItemClicked, and every other view type is created by the base adapter.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Object = Java.Lang.Object;
using Java.Lang;
using System.Collections;
using Android.Graphics;
using Android.Views.Animations;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class ExportTimelineSelectionAdapter : TimelineAdapter<ExportTimelineSelectionViewModel>
	{
		public ExportTimelineSelectionAdapter(LayoutInflater _inflater, IList _items, ExportTimelineSelectionViewModel _vm) : base(_inflater, _items, _vm)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder _holder, int _position)
		{
			base.OnBindViewHolder(_holder, _position);

			// Color the background of selected items in light gray
			var item = GetItem(_position);
			// Only export rows are recolored; holders of other types created by the base adapter
			// pass through unchanged.
			if (item != null && _holder is ExportTimelineRowVH)
			{
				((ExportTimelineRowVH)_holder).VClickable.SetBackgroundResource(item.Selected ? Resource.Color.lightergray : Resource.Color.white);
			}
		}

		override protected void SetLeftIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
		{
			// Delegates to the base class's AnimateLeftIcon instead of setting a static icon.
			AnimateLeftIcon(_position, _item, _vh);
		}

		override protected void SetRightIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
		{
		}

		override protected void SetEventStarIcon(TimelineItem _item, TimelineRowVH _vh)
		{
		}

		override protected void SetSectionStarIcon(TimelineItem _item, TimelineSectionVH _vh)
		{
		}

		override protected void SetSwipeIcons(TimelineItem _item, TimelineRowVH _vh)
		{
		}

		override protected void SetEventEditedIcon(TimelineItem _item, TimelineRowVH _vh)
		{
		}

		override protected void SetBorderOnPinCell(TimelineItem _item, TimelineRowVH _vh, int _position)
		{
		}
		/// <summary>
		/// Left empty, so no swipe state is changed for export rows.
		/// </summary>
		override protected void DisableSwipe(TimelineItem _item, TimelineRowVH _vh)
		{
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType)
		{
			// Only plain rows get the export layout; any other view type falls back to the base
			// adapter's holder.
			if (_viewType == TimelineRowType.Row)
			{
				var view = Inflater.Inflate(Resource.Layout.i_timeline_export_row, _parent, false);
				var vh = new ExportTimelineRowVH(view);
				// Don't animate on click (keep the animation of the listener)
				vh.VClickable.Click += (sender, e) => (Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
				return vh;
			}
			else
				return base.OnCreateViewHolder(_parent, _viewType);
		}
	}

	/// <summary>
	/// Pairs a selection flag with a stable id. Deriving from Java.Lang.Object lets it be stored
	/// where a Java object is required.
	/// </summary>
	class ImageTag : Java.Lang.Object
	{
		public bool Selected { get; set; }
		public long StableId { get; set; }

		public ImageTag()
		{
		}

		public ImageTag(bool _selected, long _stableId)
		{
			this.Selected = _selected;
			this.StableId = _stableId;
		}
	}

	/// <summary>
	/// Adds nothing to TimelineRowVH, but its distinct type lets OnBindViewHolder tell export rows
	/// apart from other holders.
	/// </summary>
	public class ExportTimelineRowVH : TimelineRowVH
	{
		public ExportTimelineRowVH(View _itemView) : base(_itemView)
		{
		}
	}
}
