/*
 * Lists SuiviPlaiesItem entries as two kinds of rows, section headers and content rows. Each kind
 * has its own layout, but both share one holder type that looks up both text views. Content rows
 * show their text in black when filled and gray otherwise; section rows turn bold and green when
 * filled and stay normal and gray otherwise. The three colours are read from resources once in the
 * constructor. Each holder is given the base adapter's OnItemClicked as its click callback.
 */
using System;
using System.Collections;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class SuiviPlaiesAdapter : BaseRecyclerViewAdapter<SuiviPlaiesItem, AddSuiviPlaiesViewModel>
    {
        /// <summary>
        /// Resolved once per adapter against the inflater's context, so binding does not look up
        /// resources for every row.
        /// </summary>
        Color Green;
        Color Gray;
        Color Black;

        public SuiviPlaiesAdapter(LayoutInflater _inflater, IList _items, AddSuiviPlaiesViewModel _vm) : base(_inflater, _items, _vm)
        {
            Green = new Color(ContextCompat.GetColor(Inflater.Context, Resource.Color.green));
            Gray = new Color(ContextCompat.GetColor(Inflater.Context, Resource.Color.gray));
            Black = new Color(ContextCompat.GetColor(Inflater.Context, Resource.Color.black));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            SuiviPlaiesVH vh = (SuiviPlaiesVH)holder;
            SuiviPlaiesItem item = GetItem(position);

            if (item != null)
            {
                if (item.IsContent)
                {
                    vh.tvRow.Text = item.Text;
                    vh.tvRow.SetTextColor(item.IsFilled ? Black : Gray);
                }
                else
                {
                    vh.tvSection.Text = item.Text;
                    if (item.IsFilled)
                    {
                        // Both branches set typeface and colour because holders are recycled;
                        // setting only the filled case would leave a bold green header on an
                        // unfilled section.
                        vh.tvSection.SetTypeface(null, TypefaceStyle.Bold);
                        vh.tvSection.SetTextColor(Green);
                    }
                    else
                    {
                        vh.tvSection.SetTypeface(null, TypefaceStyle.Normal);
                        vh.tvSection.SetTextColor(Gray);
                    }
                }
            }
        }

        public override int GetItemViewType(int position)
        {
            // A missing item counts as a content row. Content items map to Row and all others to
            // Section, and these values select the layout in OnCreateViewHolder.
            return GetItem(position) != null ? (GetItem(position).IsContent ? RowType.Row : RowType.Section) : RowType.Row;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == RowType.Row)
            {
                return new SuiviPlaiesVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_row, parent, false), OnItemClicked);
            }

            if (viewType == RowType.Section)
            {
                return new SuiviPlaiesVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_section, parent, false), OnItemClicked);
            }

            // Only reached if a view type outside RowType is passed in.
            throw new ArgumentException($"Aucun correspondance pour le viewType ({viewType}).");
        }

        private static class RowType
        {
            public const int Section = 0;
            public const int Row = 1;
        }
    }

    public class SuiviPlaiesVH : ClickableViewHolder
    {
        public TextView tvSection { get; set; }
        public TextView tvRow { get; set; }

        public SuiviPlaiesVH(View itemView, Action<int> onItemClick) : base(itemView, onItemClick)
        {
            tvSection = itemView.FindViewById<TextView>(Resource.Id.tvSection);
            tvRow = itemView.FindViewById<TextView>(Resource.Id.tvRow);
        }
    }
}
