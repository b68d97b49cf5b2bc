// Stands in for the Xamarin binding of Universal Image Loader (Com.Nostra13.Universalimageloader.Core); there is no Android here.
using System;
using Android.Graphics;
using Android.Widget;

namespace Com.Nostra13.Universalimageloader.Core
{
    /// <summary>How an image is to be displayed: here only whether to cache it on disk, which is kept and not acted on.</summary>
    public sealed class DisplayImageOptions : Java.Lang.Object
    {
        private DisplayImageOptions(Builder _builder)
        {
            IsCacheOnDisk = _builder.cacheOnDisk;
        }

        public bool IsCacheOnDisk { get; }

        /// <summary>Builds the display options the app passes to DisplayImage.</summary>
        public class Builder : Java.Lang.Object
        {
            internal bool cacheOnDisk;

            public Builder CacheOnDisk(bool _cacheOnDisk)
            {
                cacheOnDisk = _cacheOnDisk;
                return this;
            }

            public DisplayImageOptions Build()
            {
                return new DisplayImageOptions(this);
            }
        }
    }

    /// <summary>The image loader, one instance: puts a drawable or a local file into an ImageView.</summary>
    public class ImageLoader : Java.Lang.Object
    {
        public static ImageLoader Instance { get; } = new ImageLoader();

        /// <summary>
        /// Puts the image the URI names into the view: "drawable://id" is that drawable, "file://path"
        /// (query dropped) is that file; a file that is not there (or a remote URI) leaves the view blank.
        /// </summary>
        public void DisplayImage(string _uri, ImageView _imageView, DisplayImageOptions _options)
        {
            if (_uri != null && _uri.StartsWith("drawable://"))
            {
                _imageView.SetImageResource(int.Parse(_uri.Substring("drawable://".Length)));
                return;
            }
            string path = _uri != null && _uri.StartsWith("file://") ? Uri.UnescapeDataString(_uri.Substring("file://".Length).Split('?')[0]) : null;
            _imageView.SetImageBitmap(path == null ? null : BitmapFactory.DecodeFile(path));
        }
    }
}
