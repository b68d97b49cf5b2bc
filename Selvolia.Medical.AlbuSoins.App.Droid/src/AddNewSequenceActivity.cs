/*
 * Screen for entering a new sequence. It wires its layout views to fields and sends the save
 * action to the view model's SaveNewType. The activity base calls FindActivityViews and
 * SaveAction.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using I18NPortable;
using ReactiveUI;
using Selvolia.Medical.AlbuSoins.App.Common;
using Selvolia.Medical.AlbuSoins.App.Common.Views;
using Selvolia.Medical.AlbuSoins.App.Extensions;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid {
    /// <summary>
    /// Listing these configuration changes means Android does not recreate the activity on
    /// rotation, resize or keyboard changes, so the bound fields and the view model stay in place.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class AddNewSequenceActivity : BackingResultActivity<AddNewSequenceActivity, AddNewSequenceViewModel>
    {
        public AppCompatEditText edtConstanteName;
        public AppCompatTextView tvwRecap;
        public FrameLayout flSave;
        public FrameLayout flSaveDispense;

        /// <summary>
        /// Fills the public view fields from the inflated layout, so it must run after
        /// LayoutRessourceId's layout has been set.
        /// </summary>
        protected override void FindActivityViews()
        {
            edtConstanteName = FindViewById<AppCompatEditText>(Resource.Id.edtConstanteName);
            tvwRecap = FindViewById<AppCompatTextView>(Resource.Id.tvwRecap);
            flSave = FindViewById<FrameLayout>(Resource.Id.flSave);
            flSaveDispense = FindViewById<FrameLayout>(Resource.Id.flSaveDispense);
        }

        /// <summary>
        /// Only asks the view model to save. Any validation or closing of the screen happens in
        /// SaveNewType or in the backing-result base.
        /// </summary>
        protected override void SaveAction()
        {
            ViewModel.SaveNewType();
        }

        protected override int LayoutRessourceId { get => Resource.Layout.a_add_new_sequence; }
    }
}
