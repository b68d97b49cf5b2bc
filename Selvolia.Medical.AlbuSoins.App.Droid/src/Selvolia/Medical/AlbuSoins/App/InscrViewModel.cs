using ReactiveUI;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A sign-up step, with the login and password typed on the login screen; sign-up ends when
    /// the server created the account.
    /// </summary>
    public abstract class InscrViewModel : ViewModel
    {
        private LoginResult account;

        protected InscrViewModel()
        {
            AddInitiator<LoginViewModel>(vm =>
            {
                Login = vm.Login;
                Password = vm.Password;
            });
        }

        public string Login { get; private set; }

        public string Password { get; private set; }

        public LoginResult Account
        {
            get
            {
                return account;
            }
            protected set
            {
                this.RaiseAndSetIfChanged(ref account, value);
            }
        }
    }
}
