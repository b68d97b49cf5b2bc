using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A list cell whose front view slides aside to show the actions laid under it.
    /// </summary>
    public class SwipeLayout : FrameLayout
    {
        public SwipeLayout(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
        }

        public bool SwipeEnabled { get; set; } = true;

        public bool IsOpen { get; private set; }

        /// <summary>
        /// The colour of the line around the cell; null without one.
        /// </summary>
        public Color? BorderColor { get; private set; }

        public void AddBorder(Color _color)
        {
            BorderColor = _color;
        }

        public void RemoveBorder()
        {
            BorderColor = null;
        }

        /// <summary>
        /// Opens the cell when closed, closes it when open.
        /// </summary>
        public void Toggle(bool _animated = true)
        {
            if (SwipeEnabled)
            {
                IsOpen = !IsOpen;
            }
        }
    }
}
