/*
 * Lists treatments in swipeable rows that show a title, a subtitle and a selection check, with the
 * title in bold for treatments planned for today. A row tap forwards its position to the item
 * list's OnItemClicked, and a long press toggles the SwipeLayout root to reveal the actions. The
 * see and delete actions hand the item to the view model's OnSeeItem and OnDeleteItem. Every
 * handler is attached once per holder and looks up the item by AdapterPosition when the click
 * happens.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Core;
using System.Collections;
using Selvolia.Mobile.Common.Droid;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class TreatmentsAdapter : BaseRecyclerViewAdapter<TreatmentItem, SelectTreatmentViewModel>
	{
		public TreatmentsAdapter(LayoutInflater _inflater, IList _items, SelectTreatmentViewModel _vm) : base(_inflater, _items, _vm)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);

			var vh = (TreatmentsVH)holder;
			var item = GetItem(position);

			if (item != null)
			{
				vh.TvTitle.Text = item.Title;
				// Passing null as the typeface keeps the current font family and changes only the
				// style.
				vh.TvTitle.SetTypeface(null, item.PlannedForToday ? TypefaceStyle.Bold : TypefaceStyle.Normal);
				vh.TvSubtitle.Text = item.Subtitle;
				
				vh.IvSelected.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = Inflater.Inflate(Resource.Layout.i_treatment, parent, false);
			var vh = new TreatmentsVH(view);
			vh.VClickable.Click += (sender, e) => (Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
			// The cast assumes that the root of the i_treatment layout is a SwipeLayout.
			vh.VClickable.LongClick += (sender, e) => ((SwipeLayout)vh.ItemView).Toggle();
			vh.VSee.Click += (sender, e) =>
			{
				// The null check skips the action when no item is found at the holder's position.
				var item = GetItem(vh.AdapterPosition);
				if (item != null)
					ViewModel.OnSeeItem(item);
			};
			vh.VDelete.Click += (sender, e) =>
			{
				var item = GetItem(vh.AdapterPosition);
				if (item != null)
					ViewModel.OnDeleteItem(item);
			};
			return vh;
		}
	}
	public class TreatmentsVH : RecyclerView.ViewHolder
	{
		public TextView TvTitle { get; set; }
		public TextView TvSubtitle { get; set; }
		public ImageView IvSelected { get; set; }
		public View VClickable { get; set; }
		public View VSee { get; set; }
		public View VDelete { get; set; }

		public TreatmentsVH(View itemView) : base(itemView)
		{
			TvTitle = itemView.FindViewById<TextView>(Resource.Id.tvTitle);
			TvSubtitle = itemView.FindViewById<TextView>(Resource.Id.tvSubtitle);
			IvSelected = itemView.FindViewById<ImageView>(Resource.Id.ivSelected);
			VClickable = itemView.FindViewById<View>(Resource.Id.flTreatment);
			// The non-generic FindViewById is enough here because these views are kept as plain
			// View.
			VSee = itemView.FindViewById(Resource.Id.treatmentSeeButton);
			VDelete = itemView.FindViewById(Resource.Id.treatmentDeleteButton);
		}
	}
}
