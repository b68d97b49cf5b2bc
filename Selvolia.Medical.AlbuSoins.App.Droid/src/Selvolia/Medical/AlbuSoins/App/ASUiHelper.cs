using System;
using System.Net.Http;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The app's dialogs and messages, shown through the factory's UIHelper.
    /// </summary>
    public static class ASUiHelper
    {
        public static void ShowInfoDialog(string _message)
        {
            Factory.Singleton.UIHelper.ShowDialog(GlobalConsts.SoftwareName, _message, "OK", null);
        }

        public static void ShowErrorDialog(string _message)
        {
            Factory.Singleton.UIHelper.ShowError(_message);
        }

        /// <summary>
        /// Shows why a server call failed: the server's own message for a refusal, else that the
        /// server could not be reached (an error, kept in the logs).
        /// </summary>
        public static void ShowRemoteError(Exception _ex)
        {
            bool refused = _ex is HttpRequestException http && http.StatusCode.HasValue;
            if (!refused)
            {
                Factory.Singleton.LogManager.AddError(_ex);
            }
            ShowErrorDialog(refused ? _ex.Message : "Le serveur est injoignable. Vérifiez votre connexion internet.");
        }

        /// <summary>
        /// Tells that the update from the server failed, with a retry button when _refresh is given.
        /// </summary>
        public static void ShowRefreshSnackBar(Action _refresh)
        {
            Factory.Singleton.UIHelper.ShowSnackBar("La mise à jour depuis le serveur a échoué.", _refresh != null ? "Réessayer" : null, _refresh);
        }
    }
}
