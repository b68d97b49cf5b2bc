/*
 * Keeps a map from view kinds to activity types, filled through Register. It also keeps a list of
 * live activities in the order they first became current, maintained by SetCurrent. StartView
 * records the front screen's view model as the caller, then starts the mapped activity from the
 * front screen, or from the application context when none is set. CloseView and ViewModelBelow
 * find screens by the view model each one is bound to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Starts the activity registered for a view kind; the screen in front is the caller.
    /// </summary>
    public class DroidNavigator<TViewKind> : Navigator<TViewKind>
    {
        private readonly Dictionary<TViewKind, Type> screens = new Dictionary<TViewKind, Type>();
        private readonly List<Activity> opened = new List<Activity>();
        private Activity current;

        public void Register(TViewKind _viewKind, Type _activityType)
        {
            screens[_viewKind] = _activityType;
        }

        internal void SetCurrent(Activity _activity)
        {
            current = _activity;
            // Destroyed activities are pruned each time a screen comes to front, and a screen
            // returning to front keeps its first place in the list.
            opened.RemoveAll(a => a.IsDestroyed);
            if (!opened.Contains(_activity))
            {
                opened.Add(_activity);
            }
        }

        /// <summary>
        /// A kind with no screen in this build tells the user so and stays on the current screen.
        /// </summary>
        public override void StartView(TViewKind _viewKind)
        {
            Context context = (Context)current ?? Application.Context;
            if (!screens.TryGetValue(_viewKind, out Type activityType))
            {
                Toast.MakeText(context, "Cet écran n'est pas encore disponible.", ToastLength.Short).Show();
                return;
            }
            // Recorded before the new activity starts, so the caller is the screen being left.
            SetCaller((current as IBoundView)?.BoundViewModel);
            context.StartActivity(new Intent(context, activityType));
        }

        public override void CloseView(object _viewModel)
        {
            // Only the first screen that is bound to that view model and not already finishing is
            // finished; when none matches, nothing happens.
            opened.Find(a => !a.IsFinishing && (a as IBoundView)?.BoundViewModel == _viewModel)?.Finish();
        }

        protected override object ViewModelBelow(object _viewModel)
        {
            int index = opened.FindIndex(a => (a as IBoundView)?.BoundViewModel == _viewModel);
            // Looks among screens opened earlier, skipping finishing ones. With A, B and C opened
            // and B finishing, the screen below C is A. A view model with no screen gives index
            // -1, taken as 0, so the result is null.
            return opened.Take(index < 0 ? 0 : index).LastOrDefault(a => !a.IsFinishing) is IBoundView below ? below.BoundViewModel : null;
        }

        public override T GetCurrentView<T>()
        {
            return current as T;
        }
    }
}
