using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Java.Lang;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Android formatting of a patient's name for the patient lists.
    /// </summary>
    public static class DroidPatientHelper
    {
        /// <summary>
        /// The full name with the last name in bold.
        /// </summary>
        public static ICharSequence GetFormattedFullName(this Patient _patient)
        {
            var text = new SpannableString(_patient.GetFullName());
            int lastnameLength = (_patient.Nom ?? "").Trim().Length;
            if (lastnameLength > 0)
            {
                text.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, lastnameLength, SpanTypes.ExclusiveExclusive);
            }
            return text;
        }
    }
}
