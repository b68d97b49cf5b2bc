using Android.App;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// Converts sizes in dp to the screen's pixels.
    /// </summary>
    public static class DimensionHelper
    {
        /// <summary>
        /// Density-independent pixels in the screen's pixels.
        /// </summary>
        public static int DpToPx(this int _dp)
        {
            return (int)(_dp * Application.Context.Resources.DisplayMetrics.Density + 0.5f);
        }
    }
}
