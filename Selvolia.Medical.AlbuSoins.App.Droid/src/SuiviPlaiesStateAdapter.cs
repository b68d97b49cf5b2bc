/*
 * Lists SuiviPlaiesStateItem entries as three kinds of rows (section, checkbox and switch), each
 * inflated from its own layout but wrapped in one holder type. Every row shows the item's text.
 * Checkbox rows swap between a selected and a plain done icon, and switch rows mirror Selected on
 * the switch. GetItemViewType picks the layout from RowType, and OnBindViewHolder only touches the
 * widget that belongs to that row kind. The base adapter's OnItemClicked is handed to each holder
 * as its click callback.
 */
using System;
using System.Collections;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using static System.String;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class SuiviPlaiesStateAdapter : BaseRecyclerViewAdapter<SuiviPlaiesStateItem, SuiviPlaiesStateViewModel>
    {
        public SuiviPlaiesStateAdapter(LayoutInflater _inflater, IList _items, SuiviPlaiesStateViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            SuiviPlaiesStateVH vh = (SuiviPlaiesStateVH)holder;
            SuiviPlaiesStateItem item = GetItem(position);

            if (item != null)
            {
                vh.TvTitle.Text = item.Text;

                // Only the widget that exists in this row's layout is touched; section rows set
                // their title and nothing else.
                if (item.RowType == eSuiviPlaiesStateRowType.Checkbox)
                {
                    vh.IvCheck.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);
                }
                else if (item.RowType == eSuiviPlaiesStateRowType.Switch)
                {
                    vh.SwSwitch.Checked = item.Selected;
                }
            }
        }

        public override int GetItemViewType(int position)
        {
            SuiviPlaiesStateItem item = GetItem(position);

            if (item != null)
            {
                if (item.RowType == eSuiviPlaiesStateRowType.Section)
                {
                    return RowType.Section;
                }

                if (item.RowType == eSuiviPlaiesStateRowType.Checkbox)
                {
                    return RowType.Checkbox;
                }

                // Every kind other than Section and Checkbox gets the switch layout, not only
                // Switch; a missing item falls back to Section.
                return RowType.Switch;
            }

            return RowType.Section;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == RowType.Section)
            {
                return new SuiviPlaiesStateVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_state_section, parent, false), OnItemClicked);
            }

            if (viewType == RowType.Checkbox)
            {
                return new SuiviPlaiesStateVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_state_check, parent, false), OnItemClicked);
            }

            // There is no exception here: any unmatched view type inflates the switch layout,
            // matching the fallback in GetItemViewType.
            return new SuiviPlaiesStateVH(Inflater.Inflate(Resource.Layout.i_suivi_plaies_state_switch, parent, false), OnItemClicked);
        }

        private static class RowType
        {
            public const int Section = 0;
            public const int Switch = 1;
            public const int Checkbox = 2;
        }
    }

    public class SuiviPlaiesStateVH : ClickableViewHolder
    {
        public TextView TvTitle { get; set; }
        public ImageView IvCheck { get; set; }
        public Android.Support.V7.Widget.SwitchCompat SwSwitch { get; set; }

        /// <summary>
        /// All three views are looked up in every layout. A lookup whose id is absent from the
        /// inflated layout returns null, so callers must only use the view that matches the row
        /// kind.
        /// </summary>
        public SuiviPlaiesStateVH(View itemView, Action<int> onItemClick) : base(itemView, onItemClick)
        {
            // RowType Section
            TvTitle = itemView.FindViewById<TextView>(Resource.Id.tvStateText);

            // RowType Checkbox
            IvCheck = itemView.FindViewById<ImageView>(Resource.Id.ivwCheck);

            // RowType Switch
            SwSwitch = itemView.FindViewById<Android.Support.V7.Widget.SwitchCompat>(Resource.Id.swState);
        }
    }
}
