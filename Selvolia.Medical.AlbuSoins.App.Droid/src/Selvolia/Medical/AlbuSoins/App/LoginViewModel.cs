/*
 * Drives the start screen. The login, password and remember-me fields are two-way bound, and
 * commands sign in, ask for a new password or open sign-up. ShowDisclaimer holds the first start
 * until the disclaimer is accepted, and keeps the callback so OnReload can show the dialog again
 * after the conditions screen. Sign-in and a sign-up result both end in SignedIn, which stores the
 * user's id and type, replaces the local practices with the account's, saves the remember-me
 * choice and opens the home screen. Sign-up steps copy Login and Password from this view model.
 */
using System;
using System.Windows.Input;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The start screen: the disclaimer on first start, then signing in against the server or
    /// going to sign-up.
    /// </summary>
    public class LoginViewModel : ViewModel
    {
        public const string ConditionsTitle = "Conditions d'utilisation";
        public const string ConditionsText = "Cette application aide les soignants à tenir le dossier de soins de leurs patients : notes, photos, constantes, soins et traitements.\n\n"
            + "Elle ne remplace ni le dossier médical, ni la prescription, ni l'avis d'un professionnel de santé. Les informations saisies restent sous la responsabilité de celui qui les saisit.\n\n"
            + "Les données de santé sont confidentielles : ne partagez un dossier qu'avec les intervenants qui suivent le patient et avec son accord.";
        private const string DisclaimerText = "Cette application ne remplace ni le dossier médical ni l'avis d'un professionnel de santé. En continuant, vous acceptez les conditions d'utilisation.";

        private Action disclaimerAccepted;
        private string login;
        private string password;
        private bool rememberUser;

        public LoginViewModel()
        {
            // Only the login is restored when remember-me was set. The password is not restored
            // and starts null.
            if (SettingsHelper.RememberUser)
            {
                rememberUser = true;
                login = SettingsHelper.RememberedLogin;
            }
        }

        /// <summary>
        /// The link the app was opened with, handed to the home screen.
        /// </summary>
        public string DeepLinkUri { get; set; }

        [TWPropertyBinding(UIComponentName = "edtLogin")]
        public string Login
        {
            get
            {
                return login;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref login, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtPassword")]
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref password, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "cbRememberUser")]
        public bool RememberUser
        {
            get
            {
                return rememberUser;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref rememberUser, value);
            }
        }

        [CommandBinding(UIComponentName = "llRememberUser")]
        public ICommand ToggleRememberUserCommand
        {
            get
            {
                // The toggle goes through the property, so the bound checkbox is notified.
                return BuildCommand(() => RememberUser = !RememberUser);
            }
        }

        [CommandBinding(UIComponentName = "btConnection")]
        public ICommand ConnectionCommand
        {
            get
            {
                return BuildCommand(Connect);
            }
        }

        [CommandBinding(UIComponentName = "btFogottenPassword")]
        public ICommand ForgottenPasswordCommand
        {
            get
            {
                return BuildCommand(AskNewPassword);
            }
        }

        [CommandBinding(UIComponentName = "btSubscription")]
        public ICommand SubscriptionCommand
        {
            get
            {
                return BuildCommand(() =>
                {
                    // Sign-up creates the account with the login and password typed here.
                    if (string.IsNullOrWhiteSpace(Login) || string.IsNullOrEmpty(Password))
                    {
                        Factory.UIHelper.ShowError("Saisissez l'identifiant et le mot de passe du compte à créer.");
                        return;
                    }
                    // The sign-up step's initiator copies Login and Password from this view model,
                    // which is why both are checked first.
                    Factory.Navigator.StartView(eViewKind.InscrClientType);
                });
            }
        }

        /// <summary>
        /// On first start, asks to accept the disclaimer (remembered) before going on; "Lire les
        /// conditions" shows them, and the disclaimer comes back on return.
        /// </summary>
        public void ShowDisclaimer(Action _onAccepted)
        {
            // Once the disclaimer has been accepted, the callback runs at once with no dialog.
            if (SettingsHelper.DisclaimerAccepted)
            {
                _onAccepted();
                return;
            }
            // The callback is kept so OnReload can ask again with the same continuation when the
            // user comes back from the conditions screen.
            disclaimerAccepted = _onAccepted;
            Factory.UIHelper.ShowDialog("Avertissement", DisclaimerText, "J'accepte", () =>
            {
                // The flag is set before the callback runs, so a later reload does not show the
                // dialog again.
                SettingsHelper.DisclaimerAccepted = true;
                disclaimerAccepted();
            }, "Lire les conditions", () => Factory.Navigator.StartView(eViewKind.TextDisplay));
        }

        internal override void OnReload()
        {
            // Nothing happens unless ShowDisclaimer was called and the disclaimer is still not
            // accepted.
            if (!SettingsHelper.DisclaimerAccepted && disclaimerAccepted != null)
            {
                ShowDisclaimer(disclaimerAccepted);
            }
        }

        /// <summary>
        /// Sign-up ended with an account: the user is signed in with it.
        /// </summary>
        public override void OnResult(object _vm)
        {
            // A sign-up step that ends with a null Account, such as a failed Subscribe, is
            // ignored.
            if (_vm is InscrViewModel inscr && inscr.Account != null)
            {
                SignedIn(inscr.Account);
            }
        }

        private async void Connect()
        {
            LoginResult account;
            try
            {
                // On failure the error is shown and the method returns before SignedIn, so no
                // setting changes.
                account = (await Factory.RemoteManager.AlbuSoins.GetItem<LoginResult>("Account/Login", new { Login, Password })).Data;
            }
            catch (Exception ex)
            {
                ASUiHelper.ShowRemoteError(ex);
                return;
            }
            SignedIn(account);
        }

        private async void AskNewPassword()
        {
            try
            {
                // The server's message is shown as it comes.
                ASUiHelper.ShowInfoDialog((await Factory.RemoteManager.AlbuSoins.GetItem<object>("Account/ForgottenPassword", new { Login })).Message);
            }
            catch (Exception ex)
            {
                ASUiHelper.ShowRemoteError(ex);
            }
        }

        private void SignedIn(LoginResult _account)
        {
            // The stored user id is the one ImportPatientListViewModel later sends to the server.
            SettingsHelper.UserId = _account.UserId;
            // The user is the author of what they add: their row, pushed with the timeline, names them in the timelines.
            Factory.DatabaseManager.InsertOrReplace(new Auteur { AuteurId = _account.UserId, FullName = _account.Login, SyncStatus = eSyncStatus.PushNeeded });
            // The account's practices, as the server keeps them.
            Factory.DatabaseManager.DeleteAll<Cabinet>();
            // The table is emptied first, so a practice removed on the server also disappears
            // here.
            Factory.DatabaseManager.InsertAll(_account.Cabinets);
            SettingsHelper.LoginType = _account.LoginType;
            SettingsHelper.RememberUser = RememberUser;
            // The remembered login is the one the server returned, not the typed text. It is
            // cleared to null when remember-me is off.
            SettingsHelper.RememberedLogin = RememberUser ? _account.Login : null;
            // The home screen opens only after every setting and table above has been written.
            Factory.Navigator.StartView(eViewKind.Home);
        }
    }
}
