/*
 * Shows a patient's details in a RecyclerView that mixes section headers and detail rows in one
 * layout. Each item shows either only the section title, or the detail container with its text, an
 * optional subtext and an optional icon. Any row, headers included, reports its click to the item
 * list by the position at the time of the tap.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Selvolia.Medical.AlbuSoins.App.Core;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using System.Collections;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class SeePatientAdapter : BaseRecyclerViewAdapter<SeePatientItem, SeePatientViewModel>
    {
        public SeePatientAdapter(LayoutInflater _inflater, IList _items, SeePatientViewModel _vm) : base(_inflater, _items, _vm) { }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var item = GetItem(position);

            if (item != null)
            {
                var vh = holder as SeePatientVH;

                // Both branches set the visibility of the header and of the container, because one
                // holder can show a section row and later a detail row.
                if (item.IsSection)
                {
                    vh.TvSection.Visibility = ViewStates.Visible;
                    vh.VDetailContainer.Visibility = ViewStates.Gone;

                    vh.TvSection.Text = item.CellTitle;
                }
                else
                {
                    vh.TvSection.Visibility = ViewStates.Gone;
                    vh.VDetailContainer.Visibility = ViewStates.Visible;

                    // The subtext is filled even when it is hidden, so ShowDetails alone decides
                    // whether it appears.
                    vh.TvSubtext.Visibility = item.ShowDetails ? ViewStates.Visible : ViewStates.Gone;

                    vh.TvText.Text = item.CellTitle;
                    vh.TvSubtext.Text = item.DetailText;

                    // An empty path clears the icon so a recycled row loses its old image. Unlike
                    // the header, the icon view stays visible.
                    if (string.IsNullOrEmpty(item.IconPath))
                    {
                        vh.IvIcon.SetImageDrawable(null);
                    }
                    else
                    {
                        vh.IvIcon.SetImageResourceSafe(Resource.Drawable.Resolve(item.IconPath));
                    }
                }
            }
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var vh = new SeePatientVH(Inflater.Inflate(Resource.Layout.i_see_patient, parent, false));
            vh.VClickable.Click += (sender, e) => (Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
            return vh;
        }
    }

    public class SeePatientVH : RecyclerView.ViewHolder
    {
        public TextView TvSection { get; set; }
        public View VDetailContainer { get; set; }
        public ImageView IvIcon { get; set; }
        public TextView TvText { get; set; }
        public TextView TvSubtext { get; set; }
        public View VClickable { get; set; }

        public SeePatientVH(View itemView) : base(itemView)
        {
            TvSection = itemView.FindViewById<TextView>(Resource.Id.tvwSeePatientSection);
            VDetailContainer = itemView.FindViewById(Resource.Id.llSeePatientItem);
            IvIcon = itemView.FindViewById<ImageView>(Resource.Id.ivwSeePatientIcon);
            TvText = itemView.FindViewById<TextView>(Resource.Id.tvwSeePatientMainText);
            TvSubtext = itemView.FindViewById<TextView>(Resource.Id.tvwSeePatientDetails);
            // The whole row is the click target, so section headers are clickable too.
            VClickable = itemView;
        }
    }
}
