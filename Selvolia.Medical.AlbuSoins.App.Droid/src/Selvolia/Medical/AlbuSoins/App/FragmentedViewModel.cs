using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The view model of a screen made of fragments, which reaches theirs by position.
    /// </summary>
    public abstract class FragmentedViewModel : ViewModel
    {
        private IList<object> fragmentViewModels = new List<object>();

        public object GetFragmentViewModel(int _position)
        {
            return fragmentViewModels[_position];
        }

        /// <summary>
        /// The screen hands its fragments' view models, in the fragments' order.
        /// </summary>
        internal virtual void SetFragmentViewModels(IList<object> _viewModels)
        {
            fragmentViewModels = _viewModels;
        }
    }
}
