/*
 * Builds each report row in code as a LinearLayout holding two TextViews, so no layout resource is
 * needed. The first TextView shows the entry's title and the second its text. Binding reads the
 * entry at the position, fills both views, and hides the second when the text is null or empty.
 * Taps go to the bound list through OnItemClicked.
 */
using System.Collections;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Shows a report's entries, each as its title and its text; an app's report screens bind
    /// their list through a subclass.
    /// </summary>
    public abstract class BaseReportAdapter<TVm> : BaseRecyclerViewAdapter<ReportItem, TVm> where TVm : class
    {
        protected BaseReportAdapter(LayoutInflater _inflater, IList _items, TVm _vm) : base(_inflater, _items, _vm)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType)
        {
            var row = new LinearLayout(_parent.Context);
            row.AddView(new TextView(_parent.Context));
            row.AddView(new TextView(_parent.Context));
            return new ClickableViewHolder(row, OnItemClicked);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder _holder, int _position)
        {
            base.OnBindViewHolder(_holder, _position);
            ReportItem item = GetItem(_position);
            // The holder's view is always the LinearLayout built above, so child 0 is the title
            // and child 1 is the text.
            var row = (ViewGroup)_holder.ItemView;
            ((TextView)row.GetChildAt(0)).Text = item?.Title;
            var text = (TextView)row.GetChildAt(1);
            text.Text = item?.Text;
            // Gone rather than Invisible, so a title-only entry takes no room for the missing
            // text.
            text.Visibility = string.IsNullOrEmpty(item?.Text) ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
