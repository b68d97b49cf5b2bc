/*
 * Implements the shared UI helper on Android by asking, at each call, for the screen in front
 * through the function given at construction. Dialogs, toasts and sharing fall back to the
 * application context when no activity is in front. Snackbars, list scrolling and screen titles
 * act only through a current activity. Delayed work is posted to a handler bound to the main
 * looper.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Widget;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Dialogs, toasts and snackbars on the screen in front.
    /// </summary>
    public class DroidUIHelper : UIHelper
    {
        private readonly Func<Activity> currentActivity;
        /// <summary>
        /// Bound to the main looper, so posted actions run on the UI thread whichever thread posts
        /// them.
        /// </summary>
        private readonly Handler handler = new Handler(Looper.MainLooper);

        public DroidUIHelper(Func<Activity> _currentActivity)
        {
            currentActivity = _currentActivity;
        }

        private Context Context
        {
            get
            {
                return (Context)currentActivity() ?? Application.Context;
            }
        }

        public override void RunOnUiThread(Action _action, int _delayMs)
        {
            // The delay is in milliseconds; 0 queues the action behind work already waiting on the
            // UI thread.
            handler.PostDelayed(_action, _delayMs);
        }

        /// <summary>
        /// Modal: only its buttons close it.
        /// </summary>
        public override void ShowDialog(string _title, string _message, string _positiveText, Action _positive, string _negativeText = null, Action _negative = null)
        {
            var builder = new AlertDialog.Builder(Context).SetTitle(_title).SetMessage(_message).SetCancelable(false)
                .SetPositiveButton(_positiveText, (sender, e) => _positive?.Invoke());
            // A null negative text gives a one-button dialog, and _negative is then never called.
            if (_negativeText != null)
            {
                builder.SetNegativeButton(_negativeText, (sender, e) => _negative?.Invoke());
            }
            builder.Show();
        }

        public override void ShowSelectionDialog(string _title, string[] _choices, Action<int> _onSelected)
        {
            // e.Which is the index of the tapped choice in _choices; this dialog can be cancelled,
            // in which case _onSelected does not run.
            new AlertDialog.Builder(Context).SetTitle(_title).SetItems(_choices, (sender, e) => _onSelected(e.Which)).Show();
        }

        public override void ShowInfoNotModal(string _message, bool shortDuration = true)
        {
            Toast.MakeText(Context, _message, shortDuration ? ToastLength.Short : ToastLength.Long).Show();
        }

        public override void ShowSnackBar(string _message, string _actionText, Action _action)
        {
            // Without an action text the snackbar shows for the long duration; with one it stays
            // until it is dismissed or its action is tapped.
            var snackbar = Snackbar.Make(currentActivity()?.Window.DecorView, _message, _actionText == null ? Snackbar.LengthLong : Snackbar.LengthIndefinite);
            if (_actionText != null)
            {
                snackbar.SetAction(_actionText, view => _action?.Invoke());
            }
            snackbar.Show();
        }

        public override void ShareText(string _subject, string _text)
        {
            Context.StartActivity(new Intent(Intent.ActionSend).SetType("text/plain").PutExtra(Intent.ExtraSubject, _subject).PutExtra(Intent.ExtraText, _text));
        }

        public override void ScrollTopOfList(string _listName)
        {
            // The list is found by reflection as a public field with that name on the current
            // activity; no activity, no such field or a value that is not a RecyclerView leaves
            // everything as it is.
            Activity activity = currentActivity();
            (activity?.GetType().GetField(_listName)?.GetValue(activity) as RecyclerView)?.ScrollToPosition(0);
        }

        public override void SetScreenTitle(string _title)
        {
            (currentActivity() as IBoundView)?.SetScreenTitle(_title);
        }

        /// <summary>
        /// A tutorial step is a dialog naming what to touch.
        /// </summary>
        public override void ShowTuto(object _target, string _title, string _text, Action _done)
        {
            // The dialog cannot be cancelled, so _done runs only when the user taps OK.
            new AlertDialog.Builder(Context).SetTitle(_title).SetMessage(_text).SetCancelable(false)
                .SetPositiveButton("OK", (sender, e) => _done?.Invoke()).Show();
        }
    }
}
