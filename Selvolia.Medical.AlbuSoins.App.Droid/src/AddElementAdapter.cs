/*
 * Shows AddElementItem rows in a RecyclerView, each with its text and an icon only when it has an
 * icon path. OnCreateViewHolder inflates i_add_element and wires the row click once per holder.
 * OnBindViewHolder refills the same views every time a holder is reused for another row, and
 * clicks are sent to the item list by position.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Selvolia.Medical.AlbuSoins.App.Core;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using System.Collections;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class AddElementAdapter : BaseRecyclerViewAdapter<AddElementItem, ViewModel>
    {
        public AddElementAdapter(LayoutInflater _inflater, IList _items, ViewModel _vm) : base(_inflater, _items, _vm) { }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var item = GetItem(position);

            if (item != null)
            {
                var vh = (AddElementVH)holder;
                vh.TvName.Text = item.Text;

                // Holders are recycled, so an empty path must clear the drawable and hide the
                // view. Otherwise the icon of a previous row would stay on screen.
                if (string.IsNullOrEmpty(item.IconPath))
                {
                    vh.IvIcon.SetImageDrawable(null);
                    vh.IvIcon.Visibility = ViewStates.Gone;
                }
                else
                {
                    vh.IvIcon.SetImageResourceSafe(Resource.Drawable.Resolve(item.IconPath));
                    vh.IvIcon.Visibility = ViewStates.Visible;
                }
            }
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var vh = new AddElementVH(Inflater.Inflate(Resource.Layout.i_add_element, parent, false));
            // The position is read from AdapterPosition when the tap happens, not captured here,
            // because the same holder later shows other rows.
            vh.VClickable.Click += (sender, e) => (Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
            return vh;
        }
    }

    public class AddElementVH : RecyclerView.ViewHolder
    {
        public TextView TvName { get; set; }
        public ImageView IvIcon { get; set; }
        public View VClickable { get; set; }

        public AddElementVH(View itemView) : base(itemView)
        {
            TvName = itemView.FindViewById<TextView>(Resource.Id.tvwElementName);
            IvIcon = itemView.FindViewById<ImageView>(Resource.Id.ivwIcon);
            // The whole inflated row is the click target, not a child view.
            VClickable = itemView;
        }
    }
}
