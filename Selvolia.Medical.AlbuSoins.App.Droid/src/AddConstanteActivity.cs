/*
 * Screen for entering a measurement, either as one value or as two values when the view model
 * flags a tension reading. The view model supplies the save button's text and does the saving.
 * This activity builds the menu, looks up its views and, in sequence mode, puts the cursor at the
 * end of the prefilled field.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using I18NPortable;
using Selvolia.Medical.Object.Data;
using Selvolia.Medical.AlbuSoins.Core;
using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class AddConstanteActivity : NotMainActivity<AddConstanteActivity, AddConstanteViewModel> 
    {
        private const int MENU_SAVE = 1;

        public AppCompatEditText edtMultipleValues1;
        public AppCompatEditText edtMultipleValues2;
        public AppCompatEditText edtSingleValue;
        public AppCompatImageView ivwIcon;
        public AppCompatTextView tvwPreviousValue;
        public AppCompatTextView tvwPreviousValueDate;
        public AppCompatTextView tvwPreviousValueTitle;


        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // In sequence mode the view model supplies the button text and no icon is set, so the
            // action shows as text. Otherwise it shows the translated "save" label with a done
            // icon.
            var valueItem = menu.Add(0, MENU_SAVE, 0, ViewModel.ModeSequence ? ViewModel.GetRightBarButtonText() : "save".Translate());
            if (!ViewModel.ModeSequence)
                valueItem.SetIcon(Resource.Drawable.ic_action_done);
            valueItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // This runs after base.OnCreate, so the view fields are already set. Moving the
            // selection to the text length leaves the caret after any prefilled value; for
            // example, "120" puts the caret at index 3.
            if (ViewModel.ModeSequence)
            {
                if (ViewModel.IsTensionArterielle)
                    edtMultipleValues1.SetSelection(edtMultipleValues1.Text.Length);
                else
                    edtSingleValue.SetSelection(edtSingleValue.Text.Length);
            }
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Saving does not consume the event: the base handler still runs and its result is
            // returned.
            if (item.ItemId.Equals(MENU_SAVE))
                ViewModel.SaveValue();
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            edtMultipleValues1 = FindViewById<AppCompatEditText>(Resource.Id.edtMultipleValues1);
            edtMultipleValues2 = FindViewById<AppCompatEditText>(Resource.Id.edtMultipleValues2);
            edtSingleValue = FindViewById<AppCompatEditText>(Resource.Id.edtSingleValue);
            ivwIcon = FindViewById<AppCompatImageView>(Resource.Id.ivwIcon);
            tvwPreviousValue = FindViewById<AppCompatTextView>(Resource.Id.tvwPreviousValue);
            tvwPreviousValueDate = FindViewById<AppCompatTextView>(Resource.Id.tvwPreviousValueDate);
            tvwPreviousValueTitle = FindViewById<AppCompatTextView>(Resource.Id.tvwPreviousValueTitle);
        }

        protected override int LayoutRessourceId
        {
            get { return Resource.Layout.a_add_constante; }
        }
    }
}
