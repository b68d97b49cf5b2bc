/*
 * Shows the photo picker as a RecyclerView list that picks each cell's kind from its item. An item
 * flagged IsCamera gets a camera cell and every other item gets an image cell. The camera cell's
 * layout is chosen when its holder is created, from whether the camera permission is granted at
 * that moment. Tapping it stores a new file path on the view model, then starts the camera app
 * through CurrentActivity with request code 1. Image cells pass taps to the bound list and show
 * the file through the image loader, with its file name beneath.
 */
using System;
using System.Collections;
using System.IO;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// The picker's cells: the camera first (its view when the camera may be used, else a button),
    /// then the gallery's images (ivPhotoPickerImage, tvPhotoPickerName in the app's layout).
    /// </summary>
    public abstract class BasePhotoPickerAdapter<TVm> : BaseRecyclerViewAdapter<PhotoPickerItem, TVm> where TVm : PhotoPickerViewModel
    {
        /// <summary>
        /// CameraCell and ImageCell are the view types returned by GetItemViewType and read back in
        /// OnCreateViewHolder; CameraRequest is the request code the activity's result will carry.
        /// </summary>
        private const int CameraCell = 0, ImageCell = 1, CameraRequest = 1;

        protected BasePhotoPickerAdapter(LayoutInflater _inflater, IList _items, TVm _viewModel) : base(_inflater, _items, _viewModel)
        {
        }

        /// <summary>
        /// Layout resource ids for the camera view when permission is granted, for a gallery image
        /// cell, and for the button shown when the camera permission is missing.
        /// </summary>
        protected abstract int LayoutCamera { get; }
        protected abstract int LayoutImage { get; }
        protected abstract int LayoutNoCamera { get; }
        protected abstract DisplayImageOptions GetUILDefaultOptions();

        /// <summary>
        /// The screen that starts the camera app and gets its picture back.
        /// </summary>
        protected abstract Activity CurrentActivity { get; }

        public override int GetItemViewType(int _position)
        {
            return GetItem(_position).IsCamera ? CameraCell : ImageCell;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType)
        {
            if (_viewType == ImageCell)
            {
                return new ClickableViewHolder(Inflater.Inflate(LayoutImage, _parent, false), OnItemClicked);
            }
            // Checked each time a camera holder is created, so a permission granted later only
            // changes holders created after that.
            bool cameraAllowed = ContextCompat.CheckSelfPermission(_parent.Context, Manifest.Permission.Camera) == Permission.Granted;
            // The camera cell ignores the position it is given and always starts the camera.
            return new ClickableViewHolder(Inflater.Inflate(cameraAllowed ? LayoutCamera : LayoutNoCamera, _parent, false), position => TakePicture());
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder _holder, int _position)
        {
            PhotoPickerItem item = GetItem(_position);
            View view = _holder.ItemView;
            // Camera cells have nothing to bind, because their layout was fixed when the holder
            // was created.
            if (!item.IsCamera)
            {
                ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(item.Path), view.FindViewById<ImageView>(view.Resources.GetIdentifier("ivPhotoPickerImage", "id", null)), GetUILDefaultOptions());
                view.FindViewById<TextView>(view.Resources.GetIdentifier("tvPhotoPickerName", "id", null)).Text = Path.GetFileName(item.Path);
            }
        }

        /// <summary>
        /// The camera app takes a picture into the gallery.
        /// </summary>
        private void TakePicture()
        {
            string folder = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath;
            // The path is stored on the view model before the intent is sent, so it is still there
            // when the result comes back to the activity.
            ViewModel.CameraPhotoPath = Path.Combine(folder, $"IMG_{DateTime.Now:yyyyMMdd_HHmmss}.jpg");
            var intent = new Intent(MediaStore.ActionImageCapture);
            // ExtraOutput asks the camera app to write the full-size picture to that file rather
            // than return a thumbnail.
            intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(new Java.IO.File(ViewModel.CameraPhotoPath)));
            CurrentActivity.StartActivityForResult(intent, CameraRequest);
        }
    }
}
