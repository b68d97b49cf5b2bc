using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Picks a photo: the camera's cell, then the gallery's images, the latest first. The screen
    /// closes on the photo picked or taken, which the screen below gets as the result.
    /// </summary>
    public class PhotoPickerViewModel
    {
        private static readonly string[] imageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp" };

        public string ScreenTitle
        {
            get
            {
                return "Choisir une photo";
            }
        }

        [ListBinding(UIComponentName = "rvPhotos")]
        public AppReactiveList<PhotoPickerItem> Photos { get; private set; }

        /// <summary>
        /// Where the camera puts the picture it is taking.
        /// </summary>
        public string CameraPhotoPath { get; set; }

        public string SelectedPhotoPath { get; private set; }

        public event EventHandler PhotoSelected;

        public void LoadPhotos(string _galleryFolder)
        {
            IEnumerable<PhotoPickerItem> images = !Directory.Exists(_galleryFolder) ? Enumerable.Empty<PhotoPickerItem>()
                : new DirectoryInfo(_galleryFolder).GetFiles().Where(f => imageExtensions.Contains(f.Extension.ToLowerInvariant()))
                    .OrderByDescending(f => f.LastWriteTimeUtc).ThenBy(f => f.Name).Select(f => new PhotoPickerItem { Path = f.FullName });
            Photos = new AppReactiveList<PhotoPickerItem>(new[] { new PhotoPickerItem() }.Concat(images), item =>
            {
                if (!item.IsCamera)
                {
                    SelectPhoto(item.Path);
                }
            });
        }

        public void SelectPhoto(string _path)
        {
            SelectedPhotoPath = _path;
            PhotoSelected?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A cell of the picker: an image of the gallery, or the camera (no path).
    /// </summary>
    public class PhotoPickerItem
    {
        public string Path { get; set; }
        public bool IsCamera
        {
            get
            {
                return Path == null;
            }
        }
    }
}
