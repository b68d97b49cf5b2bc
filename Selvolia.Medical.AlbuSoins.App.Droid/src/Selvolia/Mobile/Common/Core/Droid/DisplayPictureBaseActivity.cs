/*
 * Binds two view model properties to the screen: the picture path, shown again on each change, and
 * the comments, shown as text with null becoming empty. A path containing a slash goes to the
 * image loader, after the subclass turns it into the url to load, with disk caching on. Any other
 * path is resolved by the subclass to a drawable resource id. The progress bar is made visible
 * before the picture is requested and hidden after.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Shows a picture with its comments: a file or an url through the image loader at the size the
    /// screen asks, else a drawable by name.
    /// </summary>
    public abstract class DisplayPictureBaseActivity<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey> : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey>
        where TView : DisplayPictureBaseActivity<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey>
        where TViewModel : class, IDisplayPictureViewModel, new()
        where TFactory : Factory<TFactory, TViewKind, TDb, TLog, TKey>
    {
        protected abstract ImageView GetIvPhotoView();
        protected abstract ProgressBar GetProgressBar();
        protected abstract string GetThumbnailUrl(string _originalPath);
        protected abstract int ResolveDrawableResource(string _path);
        protected abstract AppCompatTextView GetTvPictureComments();

        protected override void OnViewModelInstanciated(Bundle _bundle)
        {
            BuildBinding(vm => vm.PicturePath, ShowPicture);
            BuildBinding(vm => vm.PictureComments, comments => GetTvPictureComments().Text = comments ?? "");
        }

        private void ShowPicture(string _path)
        {
            ProgressBar loading = GetProgressBar();
            loading.Visibility = ViewStates.Visible;
            if (DroidPathHelper.RequiresUIL(_path))
            {
                ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(GetThumbnailUrl(_path)), GetIvPhotoView(), DisplayImageOptionsHelper.GetDefaultConfig(b => b.CacheOnDisk(true)));
            }
            else
            {
                // A path without a slash, such as a drawable's name, is turned into a resource id
                // by the subclass.
                GetIvPhotoView().SetImageResourceSafe(ResolveDrawableResource(_path));
            }
            loading.Visibility = ViewStates.Gone;
        }
    }
}
