/*
 * Shows one picture by giving DisplayPictureBaseActivity this app's layout, toolbar, progress
 * bars, image and comment views, the shared Factory singleton and a rule for the thumbnail size.
 * It also adds an edit item to the bar, but only when the view model offers
 * RightBarButtonItemAction.
 */
using App.Core;
using App.Core.ViewModels;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Core.Droid;
using I18NPortable;
using Android.Support.V7.Widget;
using Android.OS;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{

    [Activity(ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class DisplayPictureActivity : DisplayPictureBaseActivity<DisplayPictureActivity, DisplayPictureViewModel, Factory, eViewKind, DatabaseManager, LogManager, System.Guid>
    {

        #region Constants

        public const int MENU_EDIT = 1;

        #endregion

        public override bool IsRoot => false;

        protected override int LayoutRessourceId => Resource.Layout.a_display_picture;
        protected override int ToolbarId => Resource.Id.toolbar;
        protected override int SyncProgressBarId => Resource.Id.pbSyncLoader;
        protected override Factory Factory => Selvolia.Mobile.Common.Core.Factory<Factory, eViewKind, DatabaseManager, LogManager, System.Guid>.Singleton;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Without an action there is no edit item, so the MENU_EDIT branch below is only
            // reached when the action exists.
            if (ViewModel.RightBarButtonItemAction != null)
            {
                menu.Add(0, MENU_EDIT, 0, "edit".Translate()).SetShowAsActionFlags(ShowAsAction.Always);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_EDIT))
            {
                ViewModel.RightBarButtonItemAction();
            }
            // After the edit action runs, the tap still falls through to the base handler.
            return base.OnOptionsItemSelected(item);
        }

        #region ManageUI

        protected override ImageView GetIvPhotoView()
        {
            return FindViewById<ImageView>(Resource.Id.ivwDisplayPicture);
        }

        protected override ProgressBar GetProgressBar()
        {
            return FindViewById<ProgressBar>(Resource.Id.pbLoading);
        }

        /// <summary>
        /// Asks for the timeline photo size when the picture was opened from the timeline and for
        /// the large patient avatar size otherwise, appended to the original path.
        /// </summary>
        protected override string GetThumbnailUrl(string _originalPath)
        {
            return DisplayImageOptionsHelper.AppendSizeParameters(_originalPath,
                ViewModel.FromTimeline
                    ? Selvolia.Mobile.Common.Core.Droid.UILSize.TimelinePhotoSize()
                    : Selvolia.Mobile.Common.Core.Droid.UILSize.PatientAvatarBig());
        }

        protected override int ResolveDrawableResource(string _path)
        {
            return Resource.Drawable.Resolve(_path);
        }

        protected override AppCompatTextView GetTvPictureComments() => FindViewById<AppCompatTextView>(Resource.Id.tvPictureComments);
        #endregion
    }
}
