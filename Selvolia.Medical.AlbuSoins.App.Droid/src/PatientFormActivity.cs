/*
 * Patient create and edit form. It binds its input fields from the a_patient_form layout and adds
 * a save action to the toolbar. Both the toolbar item and the SaveAction override end in the view
 * model's SavePatient. The birthdate and cabinet fields are not looked up by their own ids; they
 * are taken from inside composite row widgets, and the cabinet row's delete icon is hidden.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Selvolia.Mobile.Common.Droid;
using Android.Views;
using Selvolia.Medical.AlbuSoinsV2.Objects.Client;
using System;
using Android.Support.V4.Widget;
using Android.Content.PM;
using Android.Graphics;
using Selvolia.Mobile.Common.Core.Droid;
using Android.Support.V7.Widget;
using static Android.Support.V7.Widget.Toolbar;
using I18NPortable;
using IMenu = Android.Views.IMenu;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class PatientFormActivity : BackingResultActivity<PatientFormActivity, PatientFormViewModel>
    {
        private const int MENU_SAVE = 1;

        public ImageView ivwPhoto;
        public LinearLayout btLocateMe;
        public AppCompatEditText edtAntecedents;
        public AppEditText edtBirthdate;
        public SpacedEditText edtCellPhone;
        public AppCompatEditText edtCity;
        public AppCompatEditText edtComplement;
        public AppCompatEditText edtDiseaseHistory;
        public SpacedEditText edtDoctorPhone;
        public AppCompatEditText edtFirstname;
        public SpacedEditText edtHomePhone;
        public AppCompatEditText edtLastname;
        public SpacedEditText edtRelativePhone;
        public AppEditText edtSocialSecurityNumber;
        public AppCompatEditText edtStreet;
        public AppCompatEditText edtZipCode;
        public FrameLayout flPhoto;
        public AppCompatImageView ivBirthdate;
        public AppEditText edtCabinets;
        public AppCompatImageView ivSelectionCabinet;
        public LinearLayout llCabinetsContainer;
        /// <summary>
        /// Overrides the base class's save hook. The menu handler below calls it too, so both paths
        /// run SavePatient.
        /// </summary>
        protected override void SaveAction() => ViewModel.SavePatient();

        protected override string BackMessageDetails => "ce patient";
        protected override int LayoutRessourceId => Resource.Layout.a_patient_form;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The save item uses the done icon. It sits in the toolbar when there is room and
            // otherwise goes to the overflow menu.
            var item= menu.Add(0, MENU_SAVE, 0, "Sauvegarder patient");
            item.SetIcon(Resource.Drawable.ic_action_done);
            item.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // After saving, the item still goes to base.OnOptionsItemSelected, so the base class
            // also sees the save selection.
            if (item.ItemId.Equals(MENU_SAVE))
            {
                SaveAction();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            // Each lookup returns null if its id is absent from a_patient_form, and the field then
            // stays null.
            ivwPhoto = FindViewById<ImageView>(Resource.Id.ivwPhoto);
            btLocateMe = FindViewById<LinearLayout>(Resource.Id.btLocateMe);
            edtAntecedents = FindViewById<AppCompatEditText>(Resource.Id.edtAntecedents);
            edtCellPhone = FindViewById<SpacedEditText>(Resource.Id.edtCellPhone);
            edtCity = FindViewById<AppCompatEditText>(Resource.Id.edtCity);
            edtComplement = FindViewById<AppCompatEditText>(Resource.Id.edtComplement);
            edtDiseaseHistory = FindViewById<AppCompatEditText>(Resource.Id.edtDiseaseHistory);
            edtDoctorPhone = FindViewById<SpacedEditText>(Resource.Id.edtDoctorPhone);
            edtFirstname = FindViewById<AppCompatEditText>(Resource.Id.edtFirstname);
            edtHomePhone = FindViewById<SpacedEditText>(Resource.Id.edtHomePhone);
            edtLastname = FindViewById<AppCompatEditText>(Resource.Id.edtLastname);
            edtRelativePhone = FindViewById<SpacedEditText>(Resource.Id.edtRelativePhone);
            edtSocialSecurityNumber = FindViewById<AppEditText>(Resource.Id.edtSocialSecurityNumber);
            edtStreet = FindViewById<AppCompatEditText>(Resource.Id.edtStreet);
            edtZipCode = FindViewById<AppCompatEditText>(Resource.Id.edtZipCode);
            flPhoto = FindViewById<FrameLayout>(Resource.Id.flPhoto);
            llCabinetsContainer = FindViewById<LinearLayout>(Resource.Id.llCabinetsContainer);

            // The birthdate text field and its right-hand button come from the composite date row,
            // so both depend on that widget's inner views.
            var dateOrTime = FindViewById<DateOrTimeRowEditText>(Resource.Id.dotPatientBirthdate);
            edtBirthdate = dateOrTime.EditText;
            ivBirthdate = dateOrTime.IvRightButton;

            var cabinetSelection = FindViewById<SelectionEditText>(Resource.Id.setCabinets);
            // Hiding the delete icon leaves only the selection icon on the cabinet row, so
            // cabinets can be picked but the row offers no clear button.
            cabinetSelection.DeleteImageView.Visibility = ViewStates.Gone;
            edtCabinets = cabinetSelection.EditText;
            ivSelectionCabinet = cabinetSelection.SelectionImageView;
        }
    }
}
