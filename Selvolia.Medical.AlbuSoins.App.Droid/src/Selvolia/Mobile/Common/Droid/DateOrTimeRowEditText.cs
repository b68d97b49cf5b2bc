using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A row holding, from its layout, a date (or time) field and the button beside it that picks one.
    /// </summary>
    public class DateOrTimeRowEditText : SelectionEditText
    {
        public DateOrTimeRowEditText(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
        }

        public AppCompatImageView IvRightButton
        {
            get
            {
                return SelectionImageView;
            }
        }
    }
}
