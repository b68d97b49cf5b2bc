using System.Text;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Extensions on strings for writing names.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Each word capitalised, the rest in lower case ("DUPONT jean-marc" gives "Dupont Jean-Marc").
        /// </summary>
        public static string Proper(this string _text)
        {
            if (_text == null)
            {
                return null;
            }
            var result = new StringBuilder(_text.Length);
            bool wordStart = true;
            foreach (char c in _text)
            {
                result.Append(wordStart ? char.ToUpper(c) : char.ToLower(c));
                wordStart = !char.IsLetter(c);
            }
            return result.ToString();
        }
    }
}
