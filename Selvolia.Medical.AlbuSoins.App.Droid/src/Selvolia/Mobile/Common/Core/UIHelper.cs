using System;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// What view models ask of the screen; the platform implements the abstract members.
    /// </summary>
    public abstract class UIHelper
    {
        public void RunOnUiThread(Action _action)
        {
            RunOnUiThread(_action, 0);
        }

        /// <summary>
        /// Posts the action to the UI thread, to run after that delay.
        /// </summary>
        public abstract void RunOnUiThread(Action _action, int _delayMs);

        /// <summary>
        /// A modal dialog with a message and one or two buttons; a null action only closes it.
        /// </summary>
        public abstract void ShowDialog(string _title, string _message, string _positiveText, Action _positive, string _negativeText = null, Action _negative = null);

        /// <summary>
        /// A list of choices; the action gets the index picked.
        /// </summary>
        public abstract void ShowSelectionDialog(string _title, string[] _choices, Action<int> _onSelected);

        /// <summary>
        /// A short message that does not block the screen (a toast).
        /// </summary>
        public abstract void ShowInfoNotModal(string _message, bool shortDuration = true);

        /// <summary>
        /// A message at the bottom of the screen, with an action button when _actionText is given.
        /// </summary>
        public abstract void ShowSnackBar(string _message, string _actionText, Action _action);

        /// <summary>
        /// Scrolls the current screen's list bound under that name to its top.
        /// </summary>
        public abstract void ScrollTopOfList(string _listName);

        public abstract void SetScreenTitle(string _title);

        /// <summary>
        /// Points at the target view with a title and a text; _done runs once it is dismissed.
        /// </summary>
        public abstract void ShowTuto(object _target, string _title, string _text, Action _done);

        /// <summary>
        /// Sends the text through another app the user picks (mail, messages...).
        /// </summary>
        public abstract void ShareText(string _subject, string _text);

        public void ShowError(string _message)
        {
            ShowDialog("Erreur", _message, "OK", null);
        }

        /// <summary>
        /// Asks to confirm deleting _what ("cet élément"), with an optional warning below.
        /// </summary>
        public void ShowConfirmDeleteDialog(string _what, Action _yes, Action _no, string _extra)
        {
            string message = $"Voulez-vous vraiment supprimer {_what} ?";
            if (!string.IsNullOrEmpty(_extra))
            {
                message += "\n\n" + _extra;
            }
            ShowDialog("Suppression", message, "Supprimer", _yes, "Annuler", _no);
        }
    }
}
