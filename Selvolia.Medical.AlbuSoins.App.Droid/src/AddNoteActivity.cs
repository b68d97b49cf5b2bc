/*
 * Note editing screen built on ManageReturnActivity, with one text field and a save action whose
 * label the view model always provides. It also gives a French phrase naming the item, which the
 * base class reads through BackMessageDetails.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using I18NPortable;
using Selvolia.Medical.Object.Data;
using Selvolia.Medical.AlbuSoins.Core;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class AddNoteActivity : ManageReturnActivity<AddNoteActivity, AddNoteViewModel>
    {
        private const int MENU_SAVE = 1;

        public AppCompatEditText edtNote;

        protected override int LayoutRessourceId { get { return Resource.Layout.a_add_note; } }
        protected override string BackMessageDetails { get { return "cette note"; } }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // The caret is moved to the end of the existing note text only in sequence mode.
            // base.OnCreate must run first so that edtNote is already set.
            if (ViewModel.ModeSequence)
                edtNote.SetSelection(edtNote.Text.Length);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var saveItem = menu.Add(0, MENU_SAVE, 0, ViewModel.GetRightBarButtonText());
            if (!ViewModel.ModeSequence)
                saveItem.SetIcon(Resource.Drawable.ic_action_done);
            saveItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The save goes to the view model, and then the event still falls through to the base
            // handler.
            if (item.ItemId.Equals(MENU_SAVE))
                ViewModel.SaveNote();
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            edtNote = FindViewById<AppCompatEditText>(Resource.Id.edtNote);
        }
    }
}
