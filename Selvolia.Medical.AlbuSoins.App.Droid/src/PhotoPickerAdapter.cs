/*
 * Supplies the shared photo picker adapter with this app's three cell layouts (camera, image and
 * camera button), image loader options taken from the default configuration with no builder
 * callback, and the activity the navigator currently shows.
 */
using System.Collections;
using Android.App;
using Android.Views;
using Com.Nostra13.Universalimageloader.Core;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class PhotoPickerAdapter : BasePhotoPickerAdapter<PhotoPickerViewModel>
    {
        public PhotoPickerAdapter(LayoutInflater _inflater, IList _items, PhotoPickerViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        protected override int LayoutCamera => Resource.Layout.i_photo_picker_camera;
        protected override int LayoutImage => Resource.Layout.i_photo_picker_image;
        protected override int LayoutNoCamera => Resource.Layout.i_photo_picker_camera_btn;

        protected override DisplayImageOptions GetUILDefaultOptions()
        {
            return DisplayImageOptionsHelper.GetDefaultConfig(null);
        }

        /// <summary>
        /// Looked up on each access rather than stored, so it follows the navigator's current view.
        /// </summary>
        protected override Activity CurrentActivity => Factory.Singleton.Navigator.GetCurrentView<Activity>();
    }
}
