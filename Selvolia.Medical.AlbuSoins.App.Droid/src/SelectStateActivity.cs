/*
 * Wound follow-up selection screens for state, stage, cleaning and bandage, each pairing a layout
 * with its view model. State is built on BackingResultActivity with a detail field and a list. The
 * other three reuse SelectEnumActivity and differ only in layout, the hidden bottom bar for stage,
 * and an extra detail field for cleaning and bandage. Each SaveAction override just calls its view
 * model's Save.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using I18NPortable;
using Selvolia.Medical.Object.Data;
using Selvolia.Medical.AlbuSoins.Core;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class SelectStateActivity: BackingResultActivity<SelectStateActivity, SuiviPlaiesStateViewModel>
    {
        public AppCompatEditText etDetail;
        public RecyclerView rvState;

        protected override int LayoutRessourceId { get { return Resource.Layout.a_suivi_plaies_state; } }

        /// <summary>
        /// Same fixed OK action and id 601 as the location screen; this class does not check the
        /// id.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Validate
            menu.Add(0, 601, 0, "OK").SetShowAsActionFlags(ShowAsAction.Always);

            // Default
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void SaveAction()
        {
            ViewModel.Save();
        }

        protected override void FindActivityViews()
        {
            etDetail = FindViewById<AppCompatEditText>(Resource.Id.etDetail);
            rvState = FindViewById<RecyclerView>(Resource.Id.rvState);
        }
    }

    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class SelectStageActivity: SelectEnumActivity<SelectStageActivity, SuiviPlaiesStageViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Needs base.OnCreate to have set up the layout first, or FindViewById would return
            // null. Stage hides the llBottom view of its layout, which the cleaning and bandage
            // screens leave as it is.
            FindViewById(Resource.Id.llBottom).Visibility = ViewStates.Gone;
        }

        protected override int LayoutRessourceId { get { return Resource.Layout.a_suivi_plaies_enum_stage; } }

        protected override void SaveAction()
        {
            ViewModel.Save();
        }
    }

    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class SelectCleaningActivity: SelectEnumActivity<SelectCleaningActivity, SuiviPlaiesCleaningViewModel>
    {
        public AppCompatEditText etDetail;
        
        protected override int LayoutRessourceId { get { return Resource.Layout.a_suivi_plaies_enum_cleaning; } }

        protected override void FindActivityViews()
        {
            // The base lookup runs first so that the views SelectEnumActivity finds are still set
            // before etDetail is added.
            base.FindActivityViews();
            etDetail = FindViewById<AppCompatEditText>(Resource.Id.etDetail);
        }

        protected override void SaveAction()
        {
            ViewModel.Save();
        }
    }

    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class SelectBandageActivity: SelectEnumActivity<SelectBandageActivity, SuiviPlaiesBandageViewModel>
    {
        public AppCompatEditText etDetail;

        protected override int LayoutRessourceId { get { return Resource.Layout.a_suivi_plaies_enum_bandage; } }

        protected override void FindActivityViews()
        {
            // Same as cleaning: keep the base lookups, then add the detail field.
            base.FindActivityViews();
            etDetail = FindViewById<AppCompatEditText>(Resource.Id.etDetail);
        }

        protected override void SaveAction()
        {
            ViewModel.Save();
        }
    }
}
