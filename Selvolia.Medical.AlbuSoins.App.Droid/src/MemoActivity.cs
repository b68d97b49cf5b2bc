/*
 * Memo screen with a record image and its container, a new-record button and a description field.
 * It also has a fixed French save action that calls the view model's SaveMemo. The base
 * ManageReturnActivity reads BackMessageDetails for the phrase naming the item.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Selvolia.Medical.AlbuSoins.Core;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class MemoActivity : ManageReturnActivity<MemoActivity, MemoViewModel>
    {
        private const int MENU_SAVE = 1;

        public AppCompatImageView btRecordMemo;
        public FrameLayout flRecordMemo;
        public AppButton buttonMemoNewRecord;
        public AppEditText edtMemoDescription;

        protected override string BackMessageDetails { get { return "ce mémo"; } }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var saveItem = menu.Add(0, MENU_SAVE, 0, "Sauvegarder mémo");
            saveItem.SetIcon(Resource.Drawable.ic_action_done);
            saveItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // After SaveMemo the event still goes to the base handler, whose result is returned.
            if (item.ItemId.Equals(MENU_SAVE))
                ViewModel.SaveMemo();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Adds nothing to the base, so any setup happens in base.OnCreate.
        /// </summary>
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
        }
        protected override void FindActivityViews()
        {
            btRecordMemo = FindViewById<AppCompatImageView>(Resource.Id.btRecordMemo);
            flRecordMemo = FindViewById<FrameLayout>(Resource.Id.flRecordMemo);
            // AppButton and AppEditText come from the shared Droid library, not the support
            // widgets used for the other fields.
            buttonMemoNewRecord = FindViewById<AppButton>(Resource.Id.buttonMemoNewRecord);
            edtMemoDescription = FindViewById<AppEditText>(Resource.Id.edtMemoDescription);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_memo;
    }
}
