using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Extensions on Android views: a drawable shown without failing, and a view's background colour.
    /// </summary>
    public static class ViewExtensions
    {
        /// <summary>
        /// Shows the drawable; 0 or an id that is no drawable shows nothing.
        /// </summary>
        public static void SetImageResourceSafe(this ImageView _view, int _resId)
        {
            try
            {
                _view.SetImageResource(_resId);
            }
            catch (Resources.NotFoundException)
            {
                _view.SetImageDrawable(null);
            }
        }

        public static Color GetBackgroundColorOrWhite(this View _view)
        {
            return (_view.Background as ColorDrawable)?.Color ?? Color.White;
        }
    }
}
