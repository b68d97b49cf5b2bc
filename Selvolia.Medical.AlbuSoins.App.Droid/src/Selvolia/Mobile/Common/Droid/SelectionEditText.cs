using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A row holding, from its layout, the text of a selection, the button that changes it, then the
    /// one that clears it.
    /// </summary>
    public class SelectionEditText : LinearLayout
    {
        public SelectionEditText(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
        }

        public AppEditText EditText
        {
            get
            {
                return Enumerable.Range(0, ChildCount).Select(GetChildAt).OfType<AppEditText>().FirstOrDefault();
            }
        }

        public AppCompatImageView SelectionImageView
        {
            get
            {
                return Enumerable.Range(0, ChildCount).Select(GetChildAt).OfType<AppCompatImageView>().FirstOrDefault();
            }
        }

        public AppCompatImageView DeleteImageView
        {
            get
            {
                return Enumerable.Range(0, ChildCount).Select(GetChildAt).OfType<AppCompatImageView>().Skip(1).FirstOrDefault();
            }
        }
    }
}
