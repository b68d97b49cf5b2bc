using Android.OS;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// A sign-up screen: it closes once the server created the account, handing its view model
    /// to the login screen, which signs the user in.
    /// </summary>
    public abstract class InscrActivityBase<TView, TViewModel> : NotMainActivity<TView, TViewModel>
        where TView : ActivityBase<TView, TViewModel>
        where TViewModel : InscrViewModel, new()
    {
        protected override void OnCreate(Bundle _bundle)
        {
            base.OnCreate(_bundle);
            BuildBinding(vm => vm.Account, account => Finish(), account => account != null);
        }
    }
}
