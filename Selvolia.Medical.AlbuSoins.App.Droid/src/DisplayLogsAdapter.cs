/*
 * Shows error log entries in a RecyclerView with their date and message. Sticky section headers
 * and fast-scroll bubbles are derived from each entry's date. Row clicks go to the item list by
 * position. The delete view passes the entry found at tap time to the view model's OnDeleteItem.
 */
using Android.Views;
using Android.Widget;
using Selvolia.Medical.AlbuSoins.App.Core;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;
using System.Collections;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class DisplayLogsAdapter : BaseRecyclerViewAdapter<DisplayLogsItem, DisplayLogsViewModel>, IStickyIndexAdapter
	{
		public DisplayLogsAdapter(LayoutInflater _inflater, IList _items, DisplayLogsViewModel _vm) : base(_inflater, _items,_vm)
		{
		}

		public string GetSectionText(int pos) => GetStickyText(pos);
		/// <summary>
		/// The bubble pads the sticky text with one space on each side, so a missing item yields
		/// two spaces.
		/// </summary>
		public string GetFastScrollBubleText(int pos) => " " + GetStickyText(pos) + " ";

		string GetStickyText(int pos)
		{
			var item = GetItem(pos);
			// Formats the entry date with DateFormat.ErrorLogSticky. A missing item gives an empty
			// string, so headers and bubbles never receive null.
			return item != null ? item.ErrorLog.ErrorDt.ToString(DateFormat.ErrorLogSticky) ?? "" : "";
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);

			var item = GetItem(position);

			if (item != null)
			{
				var vh = holder as DisplayLogsVH;
				// The row uses the short date format, while headers use the sticky format.
				vh.TvDate.Text = item.ErrorLog.ErrorDt.ToString(DateFormat.ErrorLogShort);
				vh.TvMessage.Text = item.ErrorLog.ErrorMsg;
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var vh = new DisplayLogsVH(Inflater.Inflate(Resource.Layout.i_display_logs_item, parent, false));
			vh.VClickable.Click += (sender, e) => (Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
			// The entry is resolved at tap time, so a recycled holder deletes the row it currently
			// shows.
			vh.VDelete.Click += (sender, e) =>
			{
				var item = GetItem(vh.AdapterPosition);

				if (item != null)
					ViewModel.OnDeleteItem(item);
			};

			return vh;
		}
	}

	public class DisplayLogsVH : RecyclerView.ViewHolder
	{
		public TextView TvDate { get; set; }
		public TextView TvMessage { get; set; }
		public View VDelete { get; set; }
		public View VClickable { get; set; }
		public DisplayLogsVH(View itemView) : base(itemView)
		{
            TvDate = itemView.FindViewById<TextView>(Resource.Id.tvLogDate);
			TvMessage = itemView.FindViewById<TextView>(Resource.Id.tvLogMessage);
			VClickable = itemView.FindViewById(Resource.Id.flErrorLog);
			VDelete = itemView.FindViewById(Resource.Id.flErrorLogDelete);
		}
	}
}
