using Android.Content;
using Android.Util;
using Android.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    public class AppEditText : EditText
    {
        public AppEditText(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
        }
    }
}
