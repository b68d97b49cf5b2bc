using System;
using Com.Nostra13.Universalimageloader.Core;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// The image loader's options, and image paths asking for a size.
    /// </summary>
    public static class DisplayImageOptionsHelper
    {
        /// <summary>
        /// The image loader's options, as the caller sets them up.
        /// </summary>
        public static DisplayImageOptions GetDefaultConfig(Action<DisplayImageOptions.Builder> _setUp)
        {
            var builder = new DisplayImageOptions.Builder();
            _setUp?.Invoke(builder);
            return builder.Build();
        }

        /// <summary>
        /// The path asking for the image at that size (each size is loaded and cached apart).
        /// </summary>
        public static string AppendSizeParameters(string _path, UILSize _size)
        {
            return $"{_path}{(_path.Contains("?") ? "&" : "?")}width={_size.Width}&height={_size.Height}";
        }
    }
}
