// Stands in for Xamarin.Android's Mono.Android (Android.Widget); there is no Android here.
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    /// <summary>A view showing a text, with its hint, color and style; the layout's android:text and android:hint set them.</summary>
    public class TextView : View
    {
        private ICharSequence text = new Java.Lang.String("");

        public TextView(Context _context) : base(_context) { }

        public TextView(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
            if (_attrs?.GetAttributeValue(AndroidNs, "text") is string t)
                Text = Resources.Text(t);
            if (_attrs?.GetAttributeValue(AndroidNs, "hint") is string h)
                Hint = Resources.Text(h);
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public string Text
        {
            get
            {
                return text.ToString();
            }
            set
            {
                TextFormatted = new Java.Lang.String(value);
            }
        }

        /// <summary>Every set raises TextChanged then AfterTextChanged, as a TextWatcher sees it.</summary>
        public ICharSequence TextFormatted
        {
            get
            {
                return text;
            }
            set
            {
                string before = text.ToString();
                text = value ?? new Java.Lang.String("");
                string after = text.ToString();
                TextChanged?.Invoke(this, new TextChangedEventArgs(after, 0, before.Length, after.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new SpannableStringBuilder(after)));
            }
        }

        public string Hint { get; set; }
        public int CurrentTextColor { get; private set; } = Color.Black.ToArgb();
        public Typeface Typeface { get; private set; }
        public TypefaceStyle TypefaceStyle { get; private set; }

        public void SetTextColor(Color _color)
        {
            CurrentTextColor = _color.ToArgb();
        }

        public void SetTypeface(Typeface _tf, TypefaceStyle _style)
        {
            Typeface = _tf;
            TypefaceStyle = _style;
        }
    }

    /// <summary>An edit box: the device shell types into it by setting its text.</summary>
    public class EditText : TextView
    {
        public EditText(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }

        public int SelectionStart { get; private set; }

        public void SetSelection(int _index)
        {
            if (_index < 0 || _index > Text.Length)
                throw new IndexOutOfRangeException("setSelection " + _index + " out of bounds");
            SelectionStart = _index;
        }
    }

    /// <summary>A text view the user taps.</summary>
    public class Button : TextView
    {
        /// <summary>A button takes taps, unless its layout says android:clickable="false".</summary>
        public Button(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
            Clickable = _attrs?.GetAttributeValue(AndroidNs, "clickable") != "false";
        }
    }

    /// <summary>A click toggles Checked (raising CheckedChange) before the Click handlers run.</summary>
    public class CompoundButton : Button
    {
        private bool isChecked;

        public CompoundButton(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
            if (_attrs?.GetAttributeValue(AndroidNs, "checked") == "true")
                Checked = true;
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public void Toggle()
        {
            Checked = !Checked;
        }

        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            return true;
        }

        /// <summary>Tells CheckedChange handlers whether the button is now checked.</summary>
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool _isChecked)
            {
                IsChecked = _isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    /// <summary>A check box: a tap checks or unchecks it.</summary>
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>Shows a drawable; ImageName is what it shows (resource name or file path).</summary>
    public class ImageView : View
    {
        public ImageView(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
            if (_attrs?.GetAttributeValue(AndroidNs, "src") is string src)
                SetImageResource(Resources.RefId(src));
        }

        public Drawable Drawable { get; private set; }
        public string ImageName
        {
            get
            {
                return Drawable?.Name;
            }
        }
        public int ImageAlpha { get; private set; } = 255;

        /// <summary>An unknown id shows nothing, as Android logs and shows nothing.</summary>
        public void SetImageResource(int _resId)
        {
            try
            {
                Drawable = _resId == 0 ? null : Resources.GetDrawable(_resId);
            }
            catch (Resources.NotFoundException)
            {
                Drawable = null;
            }
        }

        public virtual void SetImageDrawable(Drawable _drawable)
        {
            Drawable = _drawable;
        }
        public virtual void SetImageBitmap(Bitmap _bitmap)
        {
            Drawable = _bitmap == null ? null : new BitmapDrawable(Resources, _bitmap);
        }
        public void SetAlpha(int _alpha)
        {
            ImageAlpha = _alpha;
        }
    }

    /// <summary>An image view used as a button.</summary>
    public class ImageButton : ImageView
    {
        public ImageButton(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>A busy indicator; a plain view here.</summary>
    public class ProgressBar : View
    {
        public ProgressBar(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>A layout that stacks its children.</summary>
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context _context) : base(_context) { }
        public FrameLayout(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>A layout that lines its children up in a row or a column.</summary>
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context _context) : base(_context) { }
        public LinearLayout(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>A frame layout whose content scrolls up and down; nothing scrolls here.</summary>
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>A frame layout whose content scrolls sideways; nothing scrolls here.</summary>
    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }
    }

    /// <summary>The relative-layout rules the app sets: left of, right of, above or below a view.</summary>
    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3
    }

    /// <summary>A layout that places its children relative to each other; the rules are kept, not laid out.</summary>
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context _context) : base(_context) { }
        public RelativeLayout(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet _attrs)
        {
            return new LayoutParams(_attrs);
        }

        /// <summary>Keeps the relative rules (verb -> anchor view id, 0 = none).</summary>
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            private static readonly string[] attributes = { "layout_toLeftOf", "layout_toRightOf", "layout_above", "layout_below" };
            private readonly int[] rules = new int[attributes.Length];

            public LayoutParams(IAttributeSet _attrs) : base(_attrs)
            {
                for (int i = 0; i < attributes.Length; i++)
                    rules[i] = Resources.RefId(_attrs?.GetAttributeValue(View.AndroidNs, attributes[i]));
            }

            public void AddRule(LayoutRules _verb, int _anchor)
            {
                rules[(int)_verb] = _anchor;
            }
        }
    }

    /// <summary>How long a toast shows: short or long.</summary>
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    /// <summary>A toast message: the host keeps it for the device shell to print.</summary>
    public class Toast : Java.Lang.Object
    {
        private Toast(string _text, ToastLength _duration)
        {
            Text = _text;
            Duration = _duration;
        }

        public string Text { get; }
        public ToastLength Duration { get; }

        public static Toast MakeText(Context _context, string _text, ToastLength _duration)
        {
            return new Toast(_text, _duration);
        }

        public void Show()
        {
            AndroidHost.Show(this);
        }
    }
}
