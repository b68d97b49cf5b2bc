using System;
using System.Globalization;

namespace Selvolia
{
    /// <summary>Text helpers (trimming, proper case, safe substring, avatar hash, zero padding) that the medical objects use.</summary>
    public static class StringExtensions
    {
        #region Methods

        /// <summary>The trimmed text, or null when it is null or blank.</summary>
        public static string NullOrTrim(this string _text)
        {
            return string.IsNullOrWhiteSpace(_text) ? null : _text.Trim();
        }

        public static string EmptyIfNull(this string _text)
        {
            return _text ?? "";
        }

        /// <summary>Each word starts upper-case and goes on lower-case ("jean-PIERRE" gives "Jean-Pierre").</summary>
        public static string Proper(this string _text)
        {
            if (string.IsNullOrEmpty(_text))
                return _text;
            char[] chars = _text.ToLower().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (i == 0 || char.IsWhiteSpace(chars[i - 1]) || chars[i - 1] == '-' || chars[i - 1] == '\'')
                    chars[i] = char.ToUpper(chars[i]);
            }
            return new string(chars);
        }

        /// <summary>Substring that never throws: it stops at the end of the text and gives "" past it (null stays null).</summary>
        public static string SSubstring(this string _text, int _start, int _length)
        {
            if (_text == null)
                return null;
            if (_start >= _text.Length)
                return "";
            return _text.Substring(_start, Math.Min(_length, _text.Length - _start));
        }

        /// <summary>A stable, non-negative hash of a name, the same on every run and device (case-insensitive).</summary>
        public static int GetAvatarHash(this string _lastName, string _firstName)
        {
            int hash = 17;
            foreach (char c in ((_lastName ?? "") + " " + (_firstName ?? "")).ToUpperInvariant())
                hash = unchecked(hash * 31 + c);
            return hash & int.MaxValue;
        }

        /// <summary>The number zero-padded on the left to _width digits; with _truncate only its last _width digits are kept.</summary>
        public static string PadLeft0(this int _value, int _width, bool _truncate)
        {
            string text = _value.ToString(CultureInfo.InvariantCulture).PadLeft(_width, '0');
            return _truncate && text.Length > _width ? text.Substring(text.Length - _width) : text;
        }

        #endregion
    }
}
