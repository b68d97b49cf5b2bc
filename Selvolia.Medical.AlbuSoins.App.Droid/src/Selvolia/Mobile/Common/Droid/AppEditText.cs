using Android.Content;
using Android.Util;
using Android.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// The app's text field, named by its full class name in the layouts.
    /// </summary>
    public class AppEditText : EditText
    {
        public AppEditText(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
        }
    }
}
