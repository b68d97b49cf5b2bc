using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// A part of a screen: inflates its layout and looks its views up into its public fields.
    /// </summary>
    public abstract class FragmentBase<TFactory, TViewKind, TDb, TLog, TKey> : Fragment, IView<TFactory, TViewKind, TDb, TLog, TKey>
        where TFactory : Factory<TFactory, TViewKind, TDb, TLog, TKey>
    {
        protected abstract int LayoutRessourceId { get; }

        /// <summary>
        /// The fragment's view model, for its screen's (FragmentedActivity hands them to its own).
        /// </summary>
        internal virtual object BoundViewModel
        {
            get
            {
                return null;
            }
        }

        protected virtual void FindFragmentViews(View _view)
        {
        }

        public override View OnCreateView(LayoutInflater _inflater, ViewGroup _container, Bundle _savedInstanceState)
        {
            View view = _inflater.Inflate(LayoutRessourceId, _container, false);
            FindFragmentViews(view);
            return view;
        }
    }

    /// <summary>
    /// A fragment with its own view model, bound to its public view fields as an activity's is.
    /// </summary>
    public abstract class FragmentBase<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey> : FragmentBase<TFactory, TViewKind, TDb, TLog, TKey>
        where TView : FragmentBase<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey>
        where TViewModel : class, new()
        where TFactory : Factory<TFactory, TViewKind, TDb, TLog, TKey>
    {
        private IDisposable binding;

        public abstract TFactory Factory { get; }

        /// <summary>
        /// Created with the fragment, so its screen can reach it before the fragment is shown.
        /// </summary>
        public TViewModel ViewModel { get; } = new TViewModel();

        internal override object BoundViewModel
        {
            get
            {
                return ViewModel;
            }
        }

        public override void OnViewCreated(View _view, Bundle _savedInstanceState)
        {
            base.OnViewCreated(_view, _savedInstanceState);
            binding = ((DroidBinder)Factory.Binder).Bind(this, ViewModel, Activity);
        }

        public override void OnDestroy()
        {
            binding?.Dispose();
            (ViewModel as IViewModel)?.OnDestroyed();
            base.OnDestroy();
        }
    }
}
