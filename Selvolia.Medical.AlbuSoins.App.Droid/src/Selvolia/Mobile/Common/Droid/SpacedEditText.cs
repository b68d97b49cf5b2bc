using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Util;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A number typed in pairs of digits ("0612345678" shows "06 12 34 56 78"); other text stays as typed.
    /// </summary>
    public class SpacedEditText : AppEditText
    {
        public SpacedEditText(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
            TextChanged += (sender, e) =>
            {
                string digits = Text.Replace(" ", "");
                string spaced = Regex.Replace(digits, "..(?!$)", "$0 ");
                if (digits.All(char.IsDigit) && spaced != Text)
                {
                    Text = spaced;
                }
            };
        }
    }
}
