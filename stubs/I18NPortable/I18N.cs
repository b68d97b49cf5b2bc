// Stands in for I18NPortable (string.Translate()); reads the app's own locale file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace I18NPortable
{
    /// <summary>
    /// Locale files are embedded resources named Locales/&lt;lang&gt;.txt (or ….Locales.&lt;lang&gt;.txt) in a
    /// loaded assembly: one "key = value" per line, "#" starts a comment line, "\n" in a value is a line break.
    /// The device language's file is used, else the first one found.
    /// </summary>
    public sealed class I18N
    {
        private static readonly Regex localeName = new Regex(@"(^|[./])Locales[./]([A-Za-z_-]+)\.txt$", RegexOptions.IgnoreCase);
        private Dictionary<string, string> texts;

        public static I18N Current { get; } = new I18N();

        public string Locale { get; private set; }

        public string Translate(string _key, params object[] _args)
        {
            Dictionary<string, string> t = Texts();
            if (t == null || !t.TryGetValue(_key, out string text))
                return _key;
            return _args == null || _args.Length == 0 ? text : string.Format(text, _args);
        }

        private Dictionary<string, string> Texts()
        {
            if (texts != null)
                return texts;
            var files = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => a.GetManifestResourceNames().Select(n => (Assembly: a, Name: n, Match: localeName.Match(n))))
                .Where(f => f.Match.Success).ToList();
            if (files.Count == 0)
                return null;
            string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            var file = files.FirstOrDefault(f => string.Equals(f.Match.Groups[2].Value, lang, StringComparison.OrdinalIgnoreCase));
            if (file.Name == null)
                file = files[0];
            var read = new Dictionary<string, string>();
            using (var reader = new StreamReader(file.Assembly.GetManifestResourceStream(file.Name)))
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && !line.TrimStart().StartsWith("#"))
                        read[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
                }
            Locale = file.Match.Groups[2].Value;
            return texts = read;
        }
    }

    /// <summary>The string.Translate() extension the app calls on its text keys.</summary>
    public static class I18NExtensions
    {
        /// <summary>The key's text in the app's locale file; a missing key shows as the key itself.</summary>
        public static string Translate(this string _key, params object[] _args)
        {
            return I18N.Current.Translate(_key, _args);
        }
    }
}
