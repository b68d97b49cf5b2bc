using System;
using System.Collections.Generic;
using System.Windows.Input;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// What the navigator and the platform call on a screen's view model.
    /// </summary>
    public interface IViewModel
    {
        bool Initialize(object _caller);
        void OnResult(object _vm);
        void Reload();
        void OnDestroyed();
    }

    /// <summary>
    /// The base of the screens' view models: data from the caller (initiators), commands, results.
    /// </summary>
    public abstract class ViewModel<TFactory, TViewKind, TDb, TLog, TKey> : ReactiveObject, IViewModel
        where TFactory : Factory<TFactory, TViewKind, TDb, TLog, TKey>
    {
        private readonly List<KeyValuePair<Type, Action<object>>> initiators = new List<KeyValuePair<Type, Action<object>>>();

        public TFactory Factory
        {
            get
            {
                return Factory<TFactory, TViewKind, TDb, TLog, TKey>.Singleton;
            }
        }

        public virtual string ScreenTitle
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Registers how this view model takes its data from a calling view model of type TCaller.
        /// </summary>
        protected void AddInitiator<TCaller>(Action<TCaller> _initiator)
        {
            initiators.Add(new KeyValuePair<Type, Action<object>>(typeof(TCaller), vm => _initiator((TCaller)vm)));
        }

        /// <summary>
        /// Runs the first initiator registered for the caller's type; false when none fits.
        /// </summary>
        public bool Initialize(object _caller)
        {
            foreach (var initiator in initiators)
            {
                if (initiator.Key.IsInstanceOfType(_caller))
                {
                    initiator.Value(_caller);
                    return true;
                }
            }
            return false;
        }

        protected ICommand BuildCommand(Action _action)
        {
            return new ActionCommand(_action);
        }

        /// <summary>
        /// Called when the screen shows again after the screen above it finished, after OnResult.
        /// </summary>
        public virtual void Reload()
        {
        }

        public virtual void OnDestroyed()
        {
        }

        /// <summary>
        /// Receives the view model of the screen that finished above this one.
        /// </summary>
        public virtual void OnResult(object _vm)
        {
        }

        /// <summary>
        /// A command that runs its action, always allowed.
        /// </summary>
        private sealed class ActionCommand : ICommand
        {
            private readonly Action action;

            public ActionCommand(Action _action)
            {
                action = _action;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object _parameter)
            {
                return true;
            }

            public void Execute(object _parameter)
            {
                action();
            }
        }
    }
}
