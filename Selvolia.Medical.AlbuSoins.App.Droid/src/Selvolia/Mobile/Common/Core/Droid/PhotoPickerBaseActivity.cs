using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// The photo picker: lists the device's gallery (its pictures folder) and closes with the photo
    /// picked, or taken with the camera app.
    /// </summary>
    public abstract class PhotoPickerBaseActivity<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey> : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey>
        where TView : PhotoPickerBaseActivity<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey>
        where TViewModel : PhotoPickerViewModel, new()
        where TFactory : Factory<TFactory, TViewKind, TDb, TLog, TKey>
    {
        /// <summary>
        /// The list the view model's photos are bound to.
        /// </summary>
        public RecyclerView rvPhotos;

        protected abstract RecyclerView GetRecyclerView();

        protected override void FindActivityViews()
        {
            rvPhotos = GetRecyclerView();
        }

        protected override void OnViewModelInstanciated(Bundle _bundle)
        {
            SetScreenTitle(ViewModel.ScreenTitle);
            ViewModel.LoadPhotos(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath);
            ViewModel.PhotoSelected += (sender, e) => Finish();
        }

        /// <summary>
        /// Back from the camera app (the only one started here): the picture taken is the one picked.
        /// </summary>
        protected override void OnActivityResult(int _requestCode, Result _resultCode, Intent _data)
        {
            base.OnActivityResult(_requestCode, _resultCode, _data);
            if (_resultCode == Result.Ok)
            {
                ViewModel.SelectPhoto(ViewModel.CameraPhotoPath);
            }
        }
    }
}
