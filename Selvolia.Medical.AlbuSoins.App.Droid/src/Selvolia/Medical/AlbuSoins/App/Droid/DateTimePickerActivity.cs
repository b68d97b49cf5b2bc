/*
 * Android screen for picking a date and a time, bound to DateTimePickerViewModel. Its layout holds
 * the two edit fields, looked up after inflation, and a single menu action hands control to the
 * view model's Validate.
 */
using Android.App;
using Android.Views;
using Selvolia.Mobile.Common.Droid;
using IMenu = Android.Views.IMenu;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// The screen that picks a date and a time, validated from its menu.
    /// </summary>
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class DateTimePickerActivity : NotMainActivity<DateTimePickerActivity, DateTimePickerViewModel>
    {
        private const int MENU_VALIDATE = 1;

        public AppEditText edtDate;
        public AppEditText edtTime;

        protected override int LayoutRessourceId
        {
            get
            {
                return Resource.Layout.a_date_time_picker;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu _menu)
        {
            // The item gets the id MENU_VALIDATE, which OnOptionsItemSelected matches to call
            // Validate. It sits in the action bar when there is room, else in the overflow menu.
            var item = _menu.Add(0, MENU_VALIDATE, 0, "Valider");
            item.SetIcon(Resource.Drawable.ic_action_done);
            item.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(_menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem _item)
        {
            // Returning true marks the item as handled. Any other item goes to the base activity.
            if (_item.ItemId == MENU_VALIDATE)
            {
                ViewModel.Validate();
                return true;
            }
            return base.OnOptionsItemSelected(_item);
        }

        protected override void FindActivityViews()
        {
            edtDate = FindViewById<AppEditText>(Resource.Id.edtDate);
            edtTime = FindViewById<AppEditText>(Resource.Id.edtTime);
        }
    }
}
