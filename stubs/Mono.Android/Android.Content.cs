// Stands in for Xamarin.Android's Mono.Android (Android.Content, .PM, .Res); there is no Android here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Content
{
    /// <summary>What activities and the application share: the app's resources, the theme it is set to, the location service and starting an activity.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public virtual Android.Content.Res.Resources Resources
        {
            get
            {
                return Android.Content.Res.Resources.Instance;
            }
        }
        public int ThemeResId { get; private set; }

        public const string LocationService = "location";

        public virtual void SetTheme(int _resid)
        {
            ThemeResId = _resid;
        }
        public Java.Lang.Object GetSystemService(string _name)
        {
            return _name == LocationService ? Android.Locations.LocationManager.Instance : null;
        }
        public virtual void StartActivity(Intent _intent)
        {
            AndroidHost.Launch(_intent, null, -1);
        }
    }

    /// <summary>A request to start an activity: the class it names, or an action and data for the host to resolve, with its extras.</summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";

        public Intent()
        {
        }

        public Intent(Context _packageContext, Type _type)
        {
            ComponentType = _type;
        }

        public Intent(string _action, Android.Net.Uri _uri = null)
        {
            Action = _action;
            Data = _uri;
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        /// <summary>The activity class this intent names (its component), or null for an implicit intent.</summary>
        public Type ComponentType { get; set; }
        public Bundle Extras { get; private set; }
        /// <summary>The MIME type of the data sent.</summary>
        public string Type { get; private set; }

        public Intent SetType(string _type)
        {
            Type = _type;
            return this;
        }

        private Bundle ExtrasOrNew()
        {
            Extras = Extras ?? new Bundle();
            return Extras;
        }

        public Intent PutExtra(string _name, string _value) { ExtrasOrNew().PutString(_name, _value); return this; }
        public Intent PutExtra(string _name, int _value) { ExtrasOrNew().PutInt(_name, _value); return this; }
        public Intent PutExtra(string _name, IParcelable _value) { ExtrasOrNew().PutParcelable(_name, _value); return this; }

        public string GetStringExtra(string _name)
        {
            return Extras?.GetString(_name);
        }
        public int GetIntExtra(string _name, int _default)
        {
            return Extras == null ? _default : Extras.GetInt(_name, _default);
        }
        public IParcelable GetParcelableExtra(string _name)
        {
            return Extras?.GetParcelable(_name);
        }
    }

    /// <summary>Which button of an alert dialog: positive, negative or neutral.</summary>
    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }

    /// <summary>Tells a dialog's click handler which button or item was picked.</summary>
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int _which)
        {
            Which = _which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    /// <summary>The configuration changes an activity declares in its [Activity] attribute that it handles itself.</summary>
    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 16,
        KeyboardHidden = 32,
        Orientation = 128,
        ScreenSize = 1024
    }

    /// <summary>Whether a permission is granted; the device grants every one asked.</summary>
    public enum Permission
    {
        Granted = 0
    }

    /// <summary>The screen orientation an activity asks for in its [Activity] attribute.</summary>
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }
}

namespace Android.Content.Res
{
    /// <summary>The screen's orientation in a configuration.</summary>
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1
    }

    /// <summary>The device configuration the resources report: here only its orientation, portrait.</summary>
    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    /// <summary>
    /// The app's resources: ids from its generated Resource class, layouts and values/*.xml from the
    /// same assembly's embedded resources (logical names layout/x.xml, values/x.xml).
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        private static readonly object sync = new object();
        private static Assembly source;
        private static Dictionary<string, Dictionary<string, int>> ids;
        private static Dictionary<int, string[]> names;
        private static Dictionary<string, string> values;

        private Resources()
        {
        }

        public Configuration Configuration { get; } = new Configuration();
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>A theme of the app's resources; it holds nothing here.</summary>
        public sealed class Theme : Java.Lang.Object
        {
        }

        /// <summary>Finds the app's Resource class once it is loaded; until then every lookup misses.</summary>
        private static bool Load()
        {
            lock (sync)
            {
                if (source != null)
                    return true;
                Type res = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .FirstOrDefault(t => t.Name == "Resource" && t != typeof(Android.Resource) && t.GetNestedType("Layout") != null);
                if (res == null)
                    return false;
                ids = new Dictionary<string, Dictionary<string, int>>();
                names = new Dictionary<int, string[]> { { Android.Resource.Id.Home, new[] { "id", "home" } } };
                foreach (Type nested in res.GetNestedTypes())
                {
                    string kind = nested.Name.ToLowerInvariant();
                    var map = ids[kind] = new Dictionary<string, int>();
                    foreach (FieldInfo f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        int id = (int)f.GetValue(null);
                        map[f.Name] = id;
                        names.TryAdd(id, new[] { kind, f.Name });
                    }
                }
                values = new Dictionary<string, string>();
                foreach (string n in res.Assembly.GetManifestResourceNames().Where(n => n.StartsWith("values/")))
                    using (Stream s = res.Assembly.GetManifestResourceStream(n))
                        foreach (XElement e in XDocument.Load(s).Root.Elements())
                            if (e.Attribute("name") != null)
                                values[e.Name.LocalName + "/" + (string)e.Attribute("name")] = e.Value;
                source = res.Assembly;
                return true;
            }
        }

        internal static int IdOf(string _kind, string _name)
        {
            return Load() && ids.TryGetValue(_kind, out var map) && map.TryGetValue(_name, out int id) ? id : 0;
        }

        internal static string[] NameOf(int _id)
        {
            return Load() && names.TryGetValue(_id, out string[] n) ? n : null;
        }

        internal static XDocument Layout(int _id)
        {
            string[] n = NameOf(_id);
            Stream s = n == null ? null : source.GetManifestResourceStream("layout/" + n[1] + ".xml");
            if (s == null)
                throw new Resources.NotFoundException("Layout resource ID #0x" + _id.ToString("x"));
            using (s)
                return XDocument.Load(s);
        }

        /// <summary>Resolves "@kind/name" to its id (0 when not a reference).</summary>
        internal static int RefId(string _value)
        {
            if (_value == null || !_value.StartsWith("@") || !_value.Contains('/'))
                return 0;
            string[] parts = _value.TrimStart('@', '+').Split('/');
            return IdOf(parts[0], parts[1]);
        }

        private static string Value(string _kind, int _id)
        {
            string[] n = NameOf(_id);
            if (n == null || n[0] != _kind || !values.TryGetValue(_kind + "/" + n[1], out string v))
                throw new NotFoundException("Resource ID #0x" + _id.ToString("x"));
            return v;
        }

        /// <summary>A layout attribute's text: "@string/x" is looked up, a literal is unescaped.</summary>
        internal static string Text(string _value)
        {
            if (_value == null)
                return null;
            if (_value.StartsWith("@string/"))
                return Instance.GetString(RefId(_value));
            string v = _value.Trim();
            if (v.Length > 1 && v[0] == '"' && v[v.Length - 1] == '"')
                v = v.Substring(1, v.Length - 2);
            return v.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@");
        }

        internal static int ColorValue(string _value)
        {
            return _value.StartsWith("@color/") ? Instance.GetColor(RefId(_value)) : Color.ParseColor(_value.Trim()).ToArgb();
        }

        public string GetString(int _id)
        {
            return Text(Value("string", _id));
        }
        public int GetColor(int _id)
        {
            return ColorValue(Value("color", _id));
        }
        public int GetIdentifier(string _name, string _defType, string _defPackage)
        {
            return IdOf(_defType, _name);
        }

        /// <summary>A drawable (or mipmap) keeps its resource name; a color resource gives a ColorDrawable.</summary>
        public Drawable GetDrawable(int _id)
        {
            string[] n = NameOf(_id);
            if (n == null)
                throw new NotFoundException("Resource ID #0x" + _id.ToString("x"));
            return n[0] == "color" ? new ColorDrawable(new Color(GetColor(_id))) : new Drawable(n[1]);
        }

        /// <summary>Thrown when an id names no resource of the kind asked, or no layout.</summary>
        public class NotFoundException : Exception
        {
            public NotFoundException(string _message) : base(_message)
            {
            }
        }
    }
}
