// Stands in for Xamarin.Android's Mono.Android (Android.OS, Android.Net, Android.Util, Android.Runtime); there is no Android here.
using System;
using System.Collections.Generic;
using Android.App;

namespace Android.Runtime
{
    /// <summary>How a Java reference is handed to a bound object; the host creates the app's application class with DoNotTransfer.</summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
    }
}

namespace Android
{
    /// <summary>The platform's own resource ids (android.R).</summary>
    public sealed partial class Resource
    {
        /// <summary>The platform's view and menu item ids; Home is the toolbar's up button.</summary>
        public sealed partial class Id
        {
            public const int Home = 16908332;
        }
    }

    /// <summary>The platform's manifest constants (android.Manifest).</summary>
    public sealed partial class Manifest
    {
        /// <summary>The names of the permissions the app asks for.</summary>
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.OS
{
    /// <summary>A key-value store of strings, ints and parcelables; an intent carries its extras in one.</summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object Get(string _key)
        {
            return values.TryGetValue(_key, out object v) ? v : null;
        }
        public void PutString(string _key, string _value)
        {
            values[_key] = _value;
        }
        public void PutInt(string _key, int _value)
        {
            values[_key] = _value;
        }
        public void PutParcelable(string _key, IParcelable _value)
        {
            values[_key] = _value;
        }

        public string GetString(string _key)
        {
            return Get(_key) as string;
        }
        public int GetInt(string _key, int _default = 0)
        {
            return Get(_key) is int v ? v : _default;
        }
        public IParcelable GetParcelable(string _key)
        {
            return Get(_key) as IParcelable;
        }
    }

    /// <summary>What an Intent or a Bundle can carry as an object.</summary>
    public interface IParcelable
    {
    }

    /// <summary>The Android versions the app compares the device's with.</summary>
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        N = 24,
        P = 28
    }

    /// <summary>Facts about the device's Android build.</summary>
    public static class Build
    {
        /// <summary>The device's Android version.</summary>
        public static class VERSION
        {
            /// <summary>The stand-in device runs Android 9.</summary>
            public static BuildVersionCodes SdkInt
            {
                get
                {
                    return BuildVersionCodes.P;
                }
            }
        }
    }

    /// <summary>A thread's message loop; here only the main one, which a Handler may be given.</summary>
    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>Posts work to the host's UI queue (run when the host pumps).</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper _looper)
        {
        }

        public bool PostDelayed(Action _action, long _delayMillis)
        {
            AndroidHost.Post(_action, _delayMillis);
            return true;
        }
    }
}

namespace Android.Net
{
    /// <summary>A URI kept as its text, with its scheme and its decoded path.</summary>
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string text;

        private Uri(string _text)
        {
            text = _text;
        }

        public static Uri Parse(string _uriString)
        {
            return new Uri(_uriString);
        }
        public static Uri FromFile(Java.IO.File _file)
        {
            return new Uri("file://" + _file.AbsolutePath);
        }

        /// <summary>The path, decoded (a file: uri's file path).</summary>
        public string Path
        {
            get
            {
                return System.Uri.UnescapeDataString(new System.Uri(text).AbsolutePath);
            }
        }

        public string Scheme
        {
            get
            {
                int i = text.IndexOf(':');
                return i > 0 ? text.Substring(0, i) : null;
            }
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.Util
{
    /// <summary>The attributes a layout XML element carried, by namespace URI and local name.</summary>
    public interface IAttributeSet
    {
        string GetAttributeValue(string _namespace, string _name);
    }

    /// <summary>The screen's metrics: here only its density, one pixel per dip.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;
    }

    /// <summary>The unit of a dimension: pixels or density-independent pixels.</summary>
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
    }

    /// <summary>Turns a dimension into pixels with the screen's density.</summary>
    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType _unit, float _value, DisplayMetrics _metrics)
        {
            return _unit == ComplexUnitType.Px ? _value : _value * _metrics.Density;
        }
    }
}
