using System.Collections.Generic;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Starts screens and hands data between their view models: the view model of the screen that
    /// calls StartView initialises the started one (AddInitiator), and a finished screen's view
    /// model goes to the screen below it (OnResult).
    /// </summary>
    public abstract class Navigator<TViewKind>
    {
        private object caller;
        // The screens a screen above has left, with that one's view model when it left with a result.
        private readonly Dictionary<object, object> returns = new Dictionary<object, object>();

        /// <summary>
        /// Starts the screen of that kind; the platform calls SetCaller with the current screen's
        /// view model first.
        /// </summary>
        public abstract void StartView(TViewKind _viewKind);

        /// <summary>
        /// Closes the screen of that view model, which goes to the screen below as a result.
        /// </summary>
        public abstract void CloseView(object _viewModel);

        /// <summary>
        /// The screen in front, as T (null when it is not a T).
        /// </summary>
        public abstract T GetCurrentView<T>() where T : class;

        /// <summary>
        /// The view model of the screen under that view model's screen (null when none).
        /// </summary>
        protected abstract object ViewModelBelow(object _viewModel);

        protected void SetCaller(object _callerViewModel)
        {
            caller = _callerViewModel;
        }

        /// <summary>
        /// A started screen created its view model: runs its initiator for the caller, once.
        /// </summary>
        public void InitViewModel(object _viewModel)
        {
            var callerViewModel = caller;
            caller = null;
            if (callerViewModel != null && _viewModel is IViewModel vm)
            {
                vm.Initialize(callerViewModel);
            }
        }

        /// <summary>
        /// A screen leaves: its view model is destroyed and, with a result, kept for the screen
        /// below it; a result already waiting there is not wiped by a screen that leaves without one.
        /// </summary>
        public void ViewFinished(object _viewModel, bool _withResult)
        {
            (_viewModel as IViewModel)?.OnDestroyed();
            object below = ViewModelBelow(_viewModel);
            if (below != null && (_withResult || !returns.ContainsKey(below)))
            {
                returns[below] = _withResult ? _viewModel : null;
            }
        }

        /// <summary>
        /// A screen hands a result it got on to the screen below it, which gets it once in front again,
        /// even when this screen then leaves without a result.
        /// </summary>
        public void HandResultDown(object _viewModel, object _result)
        {
            object below = ViewModelBelow(_viewModel);
            if (below != null)
            {
                returns[below] = _result;
            }
        }

        /// <summary>
        /// A screen is in front again: after a screen above it finished, it gets that one's result
        /// and reloads.
        /// </summary>
        public void ViewResumed(object _viewModel)
        {
            if (_viewModel == null || !returns.Remove(_viewModel, out object result))
            {
                return;
            }
            if (_viewModel is IViewModel vm)
            {
                if (result != null)
                {
                    vm.OnResult(result);
                }
                vm.Reload();
            }
        }
    }
}
