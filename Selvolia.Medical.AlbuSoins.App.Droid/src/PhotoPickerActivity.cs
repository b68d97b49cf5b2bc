/*
 * Thin concrete subclass of the shared PhotoPickerBaseActivity that binds it to this app's
 * Factory, eViewKind, DatabaseManager, LogManager and System.Guid. It also gives the base the
 * layout, toolbar, sync progress bar and list ids.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Selvolia.Medical.AlbuSoins.Core;
using Selvolia.Medical.AlbuSoins.Objects;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class PhotoPickerActivity: PhotoPickerBaseActivity<PhotoPickerActivity, Selvolia.Mobile.Common.Core.PhotoPickerViewModel, Factory, eViewKind, DatabaseManager, LogManager, System.Guid>
    {
        public override bool IsRoot { get { return false; } }
        protected override Factory Factory { get { return Factory.Singleton; } }
        protected override int LayoutRessourceId { get { return Resource.Layout.a_photo_picker; } }
        protected override int SyncProgressBarId { get { return Resource.Id.pbSyncLoader; } }
        protected override int ToolbarId { get { return Resource.Id.toolbar; } }

        /// <summary>
        /// Looks the RecyclerView up on every call instead of caching it.
        /// </summary>
        protected override RecyclerView GetRecyclerView()
        {
            return FindViewById<RecyclerView>(Resource.Id.rvPhotoPicker);
        }
    }
}
