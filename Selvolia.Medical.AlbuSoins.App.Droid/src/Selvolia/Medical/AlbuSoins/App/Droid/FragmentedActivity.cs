using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// A screen made of fragments, whose view models its own reaches.
    /// </summary>
    public abstract class FragmentedActivity<TView, TViewModel> : ActivityBase<TView, TViewModel>
        where TView : ActivityBase<TView, TViewModel>
        where TViewModel : FragmentedViewModel, new()
    {
        /// <summary>
        /// The fragments, created before the screen (OnCreate), in their order.
        /// </summary>
        public abstract IEnumerable<FragmentBase<Factory, eViewKind, DatabaseManager, LogManager, Guid>> Fragments { get; }

        protected override void OnViewModelInstanciated(Bundle _bundle)
        {
            base.OnViewModelInstanciated(_bundle);
            ViewModel.SetFragmentViewModels(Fragments.Select(f => f.BoundViewModel).ToList());
        }
    }
}
