using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A row holding, from its layout, a date (or time) field and the button beside it that picks one.
    /// </summary>
    public class DateOrTimeRowEditText : LinearLayout
    {
        public DateOrTimeRowEditText(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
        }

        public AppEditText EditText => Enumerable.Range(0, ChildCount).Select(GetChildAt).OfType<AppEditText>().FirstOrDefault();

        public AppCompatImageView IvRightButton => Enumerable.Range(0, ChildCount).Select(GetChildAt).OfType<AppCompatImageView>().FirstOrDefault();
    }
}
