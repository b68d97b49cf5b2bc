using System;
using System.Collections;
using Android.Support.V7.Widget;
using Android.Views;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Shows a bound list; the binder creates it with (LayoutInflater, IList, view model).
    /// </summary>
    public abstract class BaseRecyclerViewAdapter<TItem, TVm> : RecyclerView.Adapter where TVm : class
    {
        protected BaseRecyclerViewAdapter(LayoutInflater _inflater, IList _items, TVm _viewModel)
        {
            Inflater = _inflater;
            Items = _items;
            ViewModel = _viewModel;
        }

        public LayoutInflater Inflater { get; }
        public IList Items { get; }
        public TVm ViewModel { get; }

        public override int ItemCount
        {
            get
            {
                return Items?.Count ?? 0;
            }
        }

        /// <summary>
        /// The item at that position, or the default for a position no longer in the list.
        /// </summary>
        public TItem GetItem(int _position)
        {
            return _position >= 0 && _position < ItemCount ? (TItem)Items[_position] : default;
        }

        /// <summary>
        /// Nothing is common to every row; subclasses bind theirs.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder _holder, int _position)
        {
        }

        /// <summary>
        /// A row was tapped: the list runs its click action.
        /// </summary>
        public void OnItemClicked(int _position)
        {
            (Items as IAppReactiveList)?.OnItemClicked(_position);
        }
    }

    /// <summary>
    /// A row whose tap gives its current position to the click action.
    /// </summary>
    public class ClickableViewHolder : RecyclerView.ViewHolder
    {
        public ClickableViewHolder(View _itemView, Action<int> _onItemClick) : base(_itemView)
        {
            _itemView.Click += (sender, e) => _onItemClick(AdapterPosition);
        }
    }
}
