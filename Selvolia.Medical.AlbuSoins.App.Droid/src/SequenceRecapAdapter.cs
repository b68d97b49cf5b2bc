/*
 * Adapts the sequence recap list through TimelineAdapter with a SequenceRecapViewModel. Both
 * overrides only call the base class, so TimelineAdapter alone creates and binds every row.
 */
using Android.Views;
using System.Collections;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class SequenceRecapAdapter : TimelineAdapter<SequenceRecapViewModel>
    {
        public SequenceRecapAdapter(LayoutInflater _inflater, IList _items, SequenceRecapViewModel _vm) : base(_inflater, _items, _vm) { }

        public override void OnBindViewHolder(RecyclerView.ViewHolder _holder, int _position)
        {
            base.OnBindViewHolder(_holder, _position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType)
        {
            return base.OnCreateViewHolder(_parent, _viewType);
        }
    }
}
