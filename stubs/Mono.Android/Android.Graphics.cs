// Stands in for Xamarin.Android's Mono.Android (Android.Graphics, .Drawables, Android.Animation, Android.Text); there is no Android here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Lang;

namespace Android.Graphics
{
    /// <summary>A color as its ARGB int, parsed from the #hex forms that color resources use.</summary>
    public struct Color
    {
        private readonly int argb;

        public Color(int _argb)
        {
            argb = _argb;
        }

        public static Color Black
        {
            get
            {
                return new Color(unchecked((int)0xFF000000));
            }
        }
        public static Color White
        {
            get
            {
                return new Color(-1);
            }
        }

        public int ToArgb()
        {
            return argb;
        }

        /// <summary>Parses #RGB, #ARGB, #RRGGBB or #AARRGGBB (as color resources allow).</summary>
        public static Color ParseColor(string _colorString)
        {
            string h = _colorString != null && _colorString.StartsWith("#") ? _colorString.Substring(1) : null;
            if (h == null || (h.Length != 3 && h.Length != 4 && h.Length != 6 && h.Length != 8) || !uint.TryParse(h, NumberStyles.HexNumber, null, out _))
                throw new ArgumentException("Unknown color: " + _colorString);
            if (h.Length <= 4)
                h = string.Concat(Array.ConvertAll(h.ToCharArray(), c => new string(c, 2)));
            if (h.Length == 6)
                h = "FF" + h;
            return new Color(unchecked((int)uint.Parse(h, NumberStyles.HexNumber)));
        }

        public override string ToString()
        {
            return "#" + argb.ToString("X8");
        }
    }

    /// <summary>A text style, normal or bold, that a text view or a style span is given.</summary>
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
    }

    /// <summary>A font; none is made here, and the app passes null with a style.</summary>
    public sealed class Typeface : Java.Lang.Object
    {
        private Typeface()
        {
        }
    }

    /// <summary>An image held by the path of the file it was read from.</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(string _path)
        {
            Path = _path;
        }

        public string Path { get; }
    }

    /// <summary>Reads an image file into a Bitmap, or gives null when the file is not there.</summary>
    public static class BitmapFactory
    {
        public static Bitmap DecodeFile(string _pathName)
        {
            return System.IO.File.Exists(_pathName) ? new Bitmap(_pathName) : null;
        }
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>A drawable keeps the name of what it shows (resource name, file path or color).</summary>
    public class Drawable : Java.Lang.Object
    {
        private readonly string name;

        protected Drawable()
        {
        }

        internal Drawable(string _name)
        {
            name = _name;
        }

        public virtual string Name
        {
            get
            {
                return name;
            }
        }
    }

    /// <summary>A drawable filled with one color, named by that color's #AARRGGBB.</summary>
    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color _color)
        {
            Color = _color;
        }

        public Color Color { get; set; }
        public override string Name
        {
            get
            {
                return Color.ToString();
            }
        }
    }

    /// <summary>A drawable showing a bitmap, named by the bitmap's file path.</summary>
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Android.Content.Res.Resources _res, Bitmap _bitmap)
        {
            Bitmap = _bitmap;
        }

        public Bitmap Bitmap { get; }
        public override string Name
        {
            get
            {
                return Bitmap?.Path;
            }
        }
    }

    /// <summary>Frame animation: Start jumps to the last frame of a one-shot animation.</summary>
    public class AnimationDrawable : Drawable
    {
        private readonly List<Drawable> frames = new List<Drawable>();
        private int current;

        public bool OneShot { get; set; }
        public bool IsRunning { get; private set; }
        public Drawable Current
        {
            get
            {
                return frames.Count == 0 ? null : frames[current];
            }
        }
        public override string Name
        {
            get
            {
                return Current?.Name;
            }
        }

        public void AddFrame(Drawable _frame, int _duration)
        {
            frames.Add(_frame);
        }

        public void Start()
        {
            if (OneShot)
                current = Math.Max(0, frames.Count - 1);
            else
                IsRunning = true;
        }
    }
}

namespace Android.Animation
{
    /// <summary>Runs to its end on the host's next pump: Start posts End; Cancel stops it where it is.</summary>
    public abstract class Animator : Java.Lang.Object
    {
        public long Duration { get; private set; } = 300;
        public bool IsRunning { get; private set; }

        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;

        public virtual Animator SetDuration(long _duration)
        {
            Duration = _duration;
            return this;
        }

        public virtual void Start()
        {
            if (IsRunning)
                return;
            IsRunning = true;
            AnimationStart?.Invoke(this, EventArgs.Empty);
            AndroidHost.Post(End, 0);
        }

        public virtual void End()
        {
            if (!IsRunning)
                return;
            ApplyEnd();
            IsRunning = false;
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            if (!IsRunning)
                return;
            IsRunning = false;
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Sets the animated property to its final value (a reveal leaves nothing behind).</summary>
        protected virtual void ApplyEnd()
        {
        }
    }

    /// <summary>Works out an animated value between a start value and an end value.</summary>
    public interface ITypeEvaluator
    {
        object Evaluate(float _fraction, object _startValue, object _endValue);
    }

    /// <summary>Works out a color between two ARGB colors, channel by channel.</summary>
    public class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator
    {
        public object Evaluate(float _fraction, object _startValue, object _endValue)
        {
            int s = (int)_startValue, e = (int)_endValue, r = 0;
            for (int shift = 0; shift < 32; shift += 8)
            {
                int a = (s >> shift) & 0xFF, b = (e >> shift) & 0xFF;
                r |= ((int)System.Math.Round(a + (b - a) * _fraction) & 0xFF) << shift;
            }
            return r;
        }
    }

    /// <summary>Animates a property of a target object: at its end it sets the property to the last value.</summary>
    public sealed class ObjectAnimator : Animator
    {
        private object target;
        private string propertyName;
        private ITypeEvaluator evaluator;
        private object[] values;

        public static ObjectAnimator OfObject(object _target, string _propertyName, ITypeEvaluator _evaluator, params object[] _values)
        {
            return new ObjectAnimator { target = _target, propertyName = _propertyName, evaluator = _evaluator, values = _values };
        }

        public new ObjectAnimator SetDuration(long _duration)
        {
            base.SetDuration(_duration);
            return this;
        }

        /// <summary>Calls the target's Set&lt;Property&gt; (or sets the property) with the last value.</summary>
        protected override void ApplyEnd()
        {
            object v = evaluator != null && values.Length > 1 ? evaluator.Evaluate(1f, values[0], values[values.Length - 1]) : values[values.Length - 1];
            string name = char.ToUpperInvariant(propertyName[0]) + propertyName.Substring(1);
            MethodInfo m = target.GetType().GetMethod("Set" + name);
            PropertyInfo p = m == null ? target.GetType().GetProperty(name) : null;
            Type type = m != null ? m.GetParameters()[0].ParameterType : p.PropertyType;
            object arg = type == typeof(Color) && v is int i ? new Color(i) : Convert.ChangeType(v, type);
            if (m != null)
                m.Invoke(target, new[] { arg });
            else
                p.SetValue(target, arg);
        }
    }
}

namespace Android.Text
{
    /// <summary>A text that may carry markup spans.</summary>
    public interface ISpanned : ICharSequence
    {
    }

    /// <summary>A text whose markup spans can be set.</summary>
    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object _what, int _start, int _end, SpanTypes _flags);
    }

    /// <summary>A text that can be edited; an edit box hands one to its AfterTextChanged handlers.</summary>
    public interface IEditable : ISpannable
    {
    }

    /// <summary>How a span behaves at the ends of its range; not acted on here.</summary>
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
    }

    /// <summary>How Html.FromHtml treats the HTML it is given.</summary>
    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
    }

    /// <summary>Text with markup objects (spans) over ranges; only the text is shown here.</summary>
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        private readonly string text;

        public SpannableString(string _text)
        {
            text = _text ?? "";
        }

        public List<(Java.Lang.Object What, int Start, int End)> Spans { get; } = new List<(Java.Lang.Object, int, int)>();

        public void SetSpan(Java.Lang.Object _what, int _start, int _end, SpanTypes _flags)
        {
            Spans.Add((_what, _start, _end));
        }
        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>A text with spans that Html.FromHtml gives.</summary>
    public class SpannedString : SpannableString
    {
        public SpannedString(string _text) : base(_text)
        {
        }
    }

    /// <summary>An editable text with spans; an edit box hands its new text in one to AfterTextChanged.</summary>
    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder(string _text) : base(_text)
        {
        }
    }

    /// <summary>Turns HTML into a plain text to show: tags go, line breaks and paragraph ends become new lines.</summary>
    public static class Html
    {
        public static ISpanned FromHtml(string _source)
        {
            return FromHtml(_source, FromHtmlOptions.ModeLegacy);
        }

        /// <summary>Keeps the text: whitespace collapses, &lt;br&gt; and paragraph ends become line breaks, tags go.</summary>
        public static ISpanned FromHtml(string _source, FromHtmlOptions _flags)
        {
            string t = Regex.Replace(_source ?? "", @"\s+", " ");
            t = Regex.Replace(t, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            t = Regex.Replace(t, @"</p\s*>", _flags == FromHtmlOptions.ModeLegacy ? "\n\n" : "\n", RegexOptions.IgnoreCase);
            t = Regex.Replace(t, "<[^>]*>", "");
            return new SpannedString(WebUtility.HtmlDecode(t));
        }
    }

    /// <summary>Tells a text view's TextChanged handlers the new text and what changed.</summary>
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> _text, int _start, int _beforeCount, int _afterCount)
        {
            Text = _text;
            Start = _start;
            BeforeCount = _beforeCount;
            AfterCount = _afterCount;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    /// <summary>Tells a text view's AfterTextChanged handlers the text it now holds.</summary>
    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable _editable)
        {
            Editable = _editable;
        }

        public IEditable Editable { get; }
    }
}

namespace Android.Text.Style
{
    /// <summary>A style (bold or normal) applied to a range of a spannable text.</summary>
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle _style)
        {
            Style = _style;
        }

        public TypefaceStyle Style { get; }
    }
}
