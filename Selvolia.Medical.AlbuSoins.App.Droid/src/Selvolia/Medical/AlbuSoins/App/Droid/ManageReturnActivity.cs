using Android.OS;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// A screen that asks before leaving what the user changed on it unsaved.
    /// </summary>
    public abstract class ManageReturnActivity<TView, TViewModel> : NotMainActivity<TView, TViewModel>
        where TView : ActivityBase<TView, TViewModel>
        where TViewModel : ViewModel, new()
    {
        private bool modified;

        /// <summary>
        /// What would be left unsaved, in the question ("ce patient").
        /// </summary>
        protected abstract string BackMessageDetails { get; }

        protected override void OnCreate(Bundle _bundle)
        {
            base.OnCreate(_bundle);
            // Once shown, whatever the user changes goes through the view model's properties.
            ViewModel.PropertyChanged += (sender, e) => modified = true;
        }

        public override void OnBackPressed()
        {
            if (!modified)
            {
                base.OnBackPressed();
                return;
            }
            Factory.UIHelper.ShowDialog("Modifications non enregistrées", $"Voulez-vous quitter sans enregistrer {BackMessageDetails} ?", "Quitter", () => base.OnBackPressed(), "Annuler");
        }
    }
}
