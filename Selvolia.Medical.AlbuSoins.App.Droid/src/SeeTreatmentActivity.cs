/*
 * Read-only treatment detail screen. It looks up text views for the name, dosage, days and note
 * and for the three time-of-day labels, and adds an edit action that calls
 * ViewModel.OnEditClicked. No bindings are set up here; the views are exposed as public fields.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Views;

using Selvolia.Medical.AlbuSoinsV2.Synchro.Client;
using Selvolia.Mobile.Common.Core.Droid;

using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class SeeTreatmentActivity : NotMainActivity<SeeTreatmentActivity, SeeTreatmentViewModel>
    {
        private const int MENU_EDIT = 1;

        public AppCompatTextView tvTreatmentName;
        public AppCompatTextView tvTreatmentDosage;
        public AppCompatTextView tvTreatmentDays;
        public AppCompatTextView tvTreatmentNote;
        public FrameLayout flTreatmentNoteContainer;
        public FrameLayout flTreatmentNote;

        /// <summary>
        /// Here the time-of-day indicators are text views, unlike the plain overlay views of the
        /// new-treatment form.
        /// </summary>
        public AppCompatTextView vMorningSelected;
        public AppCompatTextView vNoonSelected;
        public AppCompatTextView vEveningSelected;

        public LinearLayout llTreatmentPeriod;

        protected override int LayoutRessourceId => Resource.Layout.a_treatment_see;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var editItem = menu.Add(0, MENU_EDIT, 0, "edit".Translate());
            // Shown as an edit icon in the app bar when there is room; otherwise it is listed with
            // its translated title in the overflow menu.
            editItem.SetIcon(Resource.Drawable.ic_action_image_edit);
            editItem.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Check the selected menu item
            if (item.ItemId.Equals(MENU_EDIT))
            {
                // The handler does not return after this call, so the edit item also reaches
                // base.OnOptionsItemSelected.
                ViewModel.OnEditClicked();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            tvTreatmentName = (AppCompatTextView)FindViewById(Resource.Id.tvTreatmentName);
            tvTreatmentDosage = (AppCompatTextView)FindViewById(Resource.Id.tvTreatmentDosage);
            tvTreatmentDays = (AppCompatTextView)FindViewById(Resource.Id.tvTreatmentDays);
            tvTreatmentNote = (AppCompatTextView)FindViewById(Resource.Id.tvTreatmentNote);
            // The note FrameLayout is looked up once and stored in both fields, so
            // flTreatmentNoteContainer and flTreatmentNote always refer to the same view.
            flTreatmentNoteContainer = (FrameLayout)FindViewById(Resource.Id.flTreatmentNote);
            flTreatmentNote = flTreatmentNoteContainer;

            vMorningSelected = (AppCompatTextView)FindViewById(Resource.Id.vMorningSelected);
            vNoonSelected = (AppCompatTextView)FindViewById(Resource.Id.vNoonSelected);
            vEveningSelected = (AppCompatTextView)FindViewById(Resource.Id.vEveningSelected);

            llTreatmentPeriod = (LinearLayout)FindViewById(Resource.Id.llTreatmentPeriod);
        }
    }
}
