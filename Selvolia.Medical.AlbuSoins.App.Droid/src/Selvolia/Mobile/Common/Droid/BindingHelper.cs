using System;
using Android.App;
using Android.Views;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// Bindings the attributes do not cover.
    /// </summary>
    public static class BindingHelper
    {
        /// <summary>
        /// The field acts as a button: taking it (the tap that would focus it) runs the action.
        /// </summary>
        public static void BindFocusEvent(int _viewId, Activity _activity, Action _action)
        {
            _activity.FindViewById<View>(_viewId).Click += (sender, e) => _action();
        }
    }
}
