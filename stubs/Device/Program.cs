// The device shell: the phone's part around the Android host stand-in (stubs/Mono.Android), and no more. It starts
// the app (002) in this process, prints the current screen, and takes one typed command per line from stdin; after
// each printout comes a line ">" so a driver knows the screen is complete.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Miguelcatalan.Materialsearchview;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Interfaces.Datasets;

namespace Device
{
    /// <summary>The device shell's program: starts the app, prints each screen and runs one typed command a line until "quit".</summary>
    public static class Program
    {
        private static readonly DialogButtonType[] buttonTypes = { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral };
        private static int toastsSeen, snackbarsSeen;

        /// <summary>Options: --data DIR (the device's data folder, HOME), --server URL (written as ServerUrl), --link URI (opened at start).</summary>
        public static int Main(string[] _args)
        {
            string data = Option(_args, "--data"), server = Option(_args, "--server"), link = Option(_args, "--link");
            if (data == null)
            {
                Console.Error.WriteLine("usage: Device --data DIR [--server URL] [--link URI]\n"
                    + "then one command a line: tap ID, longtap ID, type ID TEXT, check ID, row LIST N, rowtap LIST N ID, menu TITLE, dialog BUTTON,\n"
                    + "search TEXT, refresh ID, snackbar (tap the action of the snackbar last shown), back, link URI, location LAT LON [STREET; POSTCODE; CITY] (the device's position and the address\n"
                    + "found there), camera FILE (the picture the camera takes), microphone FILE (the sound the microphone hears), scan TEXT (a code\n"
                    + "with that text before the scanner),\n"
                    + "touch CHART N [LINE] (a tap on value N of the chart's line, the first by default), screen, quit");
                return 1;
            }
            data = Path.GetFullPath(data);
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("HOME", data);
            if (server != null)
                WriteSetting(Path.Combine(data, "settings.json"), "ServerUrl", server);
            Do(() =>
            {
                AndroidHost.Start(typeof(Selvolia.Medical.AlbuSoins.App.Droid.AlbuDoc.ASApplication).Assembly, data);
                if (link != null)
                    AndroidHost.OpenLink(link);
            });
            while (true)
            {
                Do(() => AndroidHost.WaitIdle(TimeSpan.FromSeconds(30)));
                Do(Print);
                Console.WriteLine(">");
                string line = Console.ReadLine()?.Trim('\r', '\n').TrimStart();
                if (line == null || line.TrimEnd() == "quit")
                    return 0;
                Do(() => Run(line));
            }
        }

        private static string Option(string[] _args, string _name)
        {
            int i = Array.IndexOf(_args, _name);
            return i >= 0 && i + 1 < _args.Length ? _args[i + 1] : null;
        }

        /// <summary>Sets one key of the app's settings file, keeping the others.</summary>
        private static void WriteSetting(string _file, string _key, string _value)
        {
            JsonObject settings = File.Exists(_file) ? JsonNode.Parse(File.ReadAllText(_file)).AsObject() : new JsonObject();
            settings[_key] = _value;
            File.WriteAllText(_file, settings.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>A failure is printed as "! message" (its trace on stderr) and the shell goes on.</summary>
        private static void Do(Action _action)
        {
            try
            {
                _action();
            }
            catch (Exception e)
            {
                while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine("! " + Flat(e.Message));
                Console.Error.WriteLine(e);
            }
        }

        private static void Run(string _line)
        {
            string[] commandAndArg = _line.Split(' ', 2);
            string arg = commandAndArg.Length > 1 ? commandAndArg[1] : "";
            string[] args = arg.Split(' ', 3);
            switch (commandAndArg[0])
            {
                case "tap":
                    Tap(Find(Root(), arg));
                    break;
                case "longtap":
                    Usable(Find(Root(), arg)).PerformLongClick();
                    break;
                case "type":
                    string[] fieldAndText = arg.Split(' ', 2);
                    (Usable(Find(Root(), fieldAndText[0])) as EditText ?? throw new InvalidOperationException(fieldAndText[0] + " is not a text field")).Text = fieldAndText.Length > 1 ? fieldAndText[1] : "";
                    break;
                case "check":
                    Tap(Find(Root(), arg) as CompoundButton ?? throw new InvalidOperationException(arg + " is not a check box"));
                    break;
                case "row":
                    Tap(Row(args[0], int.Parse(args[1])));
                    break;
                case "rowtap":
                    Tap(Find(Row(args[0], int.Parse(args[1])), args[2]));
                    break;
                case "menu":
                    SelectMenu(arg);
                    break;
                case "dialog":
                    AnswerDialog(arg);
                    break;
                case "search":
                    (Shown(Root()).OfType<MaterialSearchView>().FirstOrDefault() ?? throw new InvalidOperationException("no search is open")).SetQuery(arg, false);
                    break;
                case "refresh":
                    (Usable(Find(Root(), arg)) as SwipeRefreshLayout ?? throw new InvalidOperationException(arg + " can't be pulled to refresh")).PerformRefresh();
                    break;
                case "snackbar":
                    (AndroidHost.Snackbars.LastOrDefault() ?? throw new InvalidOperationException("no snackbar was shown")).PerformAction();
                    break;
                case "back":
                    AndroidHost.Back();
                    break;
                case "link":
                    AndroidHost.OpenLink(arg);
                    break;
                case "location":
                    string[] place = args.Length > 2 ? args[2].Split(';') : null;
                    AndroidHost.SetLocation(double.Parse(args[0], CultureInfo.InvariantCulture), double.Parse(args[1], CultureInfo.InvariantCulture), place == null ? null
                        : new Android.Locations.Address { Thoroughfare = place[0].Trim(), PostalCode = place.ElementAtOrDefault(1)?.Trim(), Locality = place.ElementAtOrDefault(2)?.Trim() });
                    break;
                case "camera":
                    AndroidHost.SetCameraPicture(arg == "" ? null : Path.GetFullPath(arg));
                    break;
                case "microphone":
                    AndroidHost.SetMicrophoneSound(arg == "" ? null : Path.GetFullPath(arg));
                    break;
                case "scan":
                    AndroidHost.Scan(arg);
                    break;
                case "touch":
                    var chart = Find(Root(), args[0]) as LineChart ?? throw new InvalidOperationException(args[0] + " is not a chart");
                    int set = args.Length > 2 ? int.Parse(args[2]) : 0, value = int.Parse(args[1]);
                    if (set >= (chart.Data?.DataSetCount ?? 0) || value < 0 || value >= chart.Data.DataSets[set].EntryCount)
                        throw new InvalidOperationException(args[0] + " has no value " + value + " on line " + set);
                    if (!chart.TapValue(set, value))
                        throw new InvalidOperationException(args[0] + " does not answer a tap");
                    break;
                case "screen":
                case "":
                    break;
                default:
                    throw new InvalidOperationException("unknown command " + commandAndArg[0]);
            }
        }

        /// <summary>What the finger reaches: the current activity's window, unless a dialog is open.</summary>
        private static View Root()
        {
            if (AndroidHost.Dialog != null)
                throw new InvalidOperationException("a dialog is open");
            return AndroidHost.Current?.Window.DecorView ?? throw new InvalidOperationException("no activity is shown");
        }

        private static View Find(View _root, string _name)
        {
            return Shown(_root).FirstOrDefault(v => AndroidHost.IdName(v.Id) == _name)
                ?? throw new InvalidOperationException("no " + _name + " on the screen");
        }

        private static View Usable(View _view)
        {
            return _view.Enabled ? _view : throw new InvalidOperationException(AndroidHost.IdName(_view.Id) + " is disabled");
        }

        private static void Tap(View _view)
        {
            if (!AndroidHost.Tap(Usable(_view)))
                throw new InvalidOperationException((AndroidHost.IdName(_view.Id) ?? "the row") + " does not answer a tap");
        }

        private static View Row(string _list, int _index)
        {
            List<View> rows = Rows(Find(Root(), _list)) ?? throw new InvalidOperationException(_list + " is not a list");
            return _index >= 0 && _index < rows.Count ? rows[_index] : throw new InvalidOperationException(_list + " has no row " + _index);
        }

        /// <summary>The rows of a list (a RecyclerView's item views, a TabLayout's tabs); null for other views.</summary>
        private static List<View> Rows(View _view)
        {
            return _view is RecyclerView r ? Children(r).ToList()
                : _view is TabLayout t ? Children(t.GetChildAt(0)).ToList() : null;
        }

        /// <summary>A ViewPager shows only its current page.</summary>
        private static IEnumerable<View> Children(View _view)
        {
            if (_view is ViewPager p)
                return new[] { p.GetChildAt(p.CurrentItem) }.Where(c => c != null);
            return _view is ViewGroup g ? Enumerable.Range(0, g.ChildCount).Select(g.GetChildAt) : Enumerable.Empty<View>();
        }

        /// <summary>The view and its descendants that are on screen (visible up to the root).</summary>
        private static IEnumerable<View> Shown(View _view)
        {
            return _view.Visibility != ViewStates.Visible ? Enumerable.Empty<View>()
                : new[] { _view }.Concat(Children(_view).SelectMany(Shown));
        }

        private static void SelectMenu(string _arg)
        {
            IMenu menu = AndroidHost.Menu;
            IMenuItem item = Enumerable.Range(0, menu?.Size() ?? 0).Select(i => menu.GetItem(i))
                .FirstOrDefault(i => i.IsVisible && (string.Equals(i.Title, _arg, StringComparison.OrdinalIgnoreCase) || AndroidHost.IdName(i.ItemId) == _arg));
            int id = item?.ItemId ?? (_arg == AndroidHost.IdName(Android.Resource.Id.Home) ? Android.Resource.Id.Home : 0);
            if (id == 0)
                throw new InvalidOperationException("no menu item " + _arg);
            AndroidHost.SelectMenuItem(id);
        }

        /// <summary>An item by index or text, else a button by text or index (in the printed order).</summary>
        private static void AnswerDialog(string _arg)
        {
            var dialog = AndroidHost.Dialog as AlertDialog ?? throw new InvalidOperationException("no dialog to answer");
            bool isIndex = int.TryParse(_arg, out int index);
            if (dialog.Items != null)
            {
                int item = isIndex ? index : Array.FindIndex(dialog.Items, i => string.Equals(i, _arg, StringComparison.OrdinalIgnoreCase));
                if (item >= 0)
                {
                    dialog.ClickItem(item);
                    return;
                }
            }
            DialogButtonType[] buttons = buttonTypes.Where(b => dialog.GetButtonText(b) != null).ToArray();
            int button = isIndex && dialog.Items == null ? index : Array.FindIndex(buttons, b => string.Equals(dialog.GetButtonText(b), _arg, StringComparison.OrdinalIgnoreCase));
            if (button < 0 || button >= buttons.Length)
                throw new InvalidOperationException("the dialog has no " + _arg);
            dialog.Click(buttons[button]);
        }

        private static void Print()
        {
            Activity activity = AndroidHost.Current;
            if (activity == null)
                Console.WriteLine("== (no activity) ==");
            else
            {
                View root = activity.Window.DecorView;
                string title = Shown(root).OfType<Toolbar>().Select(t => t.Title).FirstOrDefault(t => t != null) ?? activity.Title;
                Console.WriteLine("== " + activity.GetType().Name + ": " + Flat(title) + " ==");
                PrintViews(root);
                IMenu menu = AndroidHost.Menu;
                for (int i = 0; i < (menu?.Size() ?? 0); i++)
                {
                    IMenuItem item = menu.GetItem(i);
                    if (item.IsVisible)
                        Console.WriteLine("menu  " + Flat(string.IsNullOrEmpty(item.Title) ? AndroidHost.IdName(item.ItemId) : item.Title));
                }
            }
            for (; toastsSeen < AndroidHost.Toasts.Count; toastsSeen++)
                Console.WriteLine("toast  " + Quote(AndroidHost.Toasts[toastsSeen]));
            for (; snackbarsSeen < AndroidHost.Snackbars.Count; snackbarsSeen++)
            {
                Snackbar s = AndroidHost.Snackbars[snackbarsSeen];
                Console.WriteLine("snackbar  " + Quote(s.Text) + (s.ActionText == null ? "" : "  [" + s.ActionText + "]"));
            }
            foreach (string sound in AndroidHost.Sounds)
                Console.WriteLine("playing  " + Quote(sound));
            Dialog dialog = AndroidHost.Dialog;
            if (dialog == null)
                return;
            var alert = dialog as AlertDialog;
            string buttons = string.Join(" ", buttonTypes.Select(b => alert?.GetButtonText(b)).Where(b => b != null).Select(b => "[" + b + "]"));
            Console.WriteLine("DIALOG " + Flat(dialog.Title) + " / " + Flat(alert?.Message) + " / " + buttons);
            for (int i = 0; i < (alert?.Items?.Length ?? 0); i++)
                Console.WriteLine("  item[" + i + "]: " + Flat(alert.Items[i]));
        }

        /// <summary>Each shown view with an id: "id  Type  "text"  [flags]"; a list's rows as "  LIST[n]: texts".</summary>
        private static void PrintViews(View _view)
        {
            if (_view.Visibility != ViewStates.Visible)
                return;
            string name = AndroidHost.IdName(_view.Id);
            List<View> rows = Rows(_view);
            if (name != null)
                Console.WriteLine(Describe(_view, name, rows));
            if (_view is LineChart chart)
                PrintChart(chart, name);
            if (rows == null)
            {
                foreach (View c in Children(_view))
                    PrintViews(c);
                return;
            }
            for (int i = 0; i < rows.Count; i++)
                if (rows[i].Visibility == ViewStates.Visible)
                    Console.WriteLine("  " + (name ?? _view.GetType().Name) + "[" + i + "]: " + RowText(rows[i]));
        }

        /// <summary>A row's texts; a row without any shows its images ("faded" when drawn see-through).</summary>
        private static string RowText(View _row)
        {
            string texts = string.Join("  ", Shown(_row).Select(RowPart).Where(s => s != ""));
            return texts != "" ? texts : string.Join("  ", Shown(_row).OfType<ImageView>().Where(v => v.ImageName != null)
                .Select(v => "[image=" + v.ImageName + (v.ImageAlpha < 255 ? ", faded" : "") + "]"));
        }

        /// <summary>Each line as drawn, "  ID "Title": x-label value, ...", then the marker of the value touched.</summary>
        private static void PrintChart(LineChart _chart, string _name)
        {
            for (int d = 0; d < (_chart.Data?.DataSetCount ?? 0); d++)
            {
                ILineDataSet set = _chart.Data.DataSets[d];
                Console.WriteLine("  " + _name + " " + Quote(set.Label) + ": " + string.Join(", ", Enumerable.Range(0, set.EntryCount).Select(set.GetEntryForIndex).Select(e =>
                    (_chart.XAxis.ValueFormatter?.GetFormattedValue(e.GetX(), _chart.XAxis) ?? e.GetX().ToString(CultureInfo.InvariantCulture)) + " "
                    + (set.ValueFormatter?.GetFormattedValue(e.GetY(), e, d, _chart.ViewPortHandler) ?? e.GetY().ToString(CultureInfo.InvariantCulture)))));
            }
            if (_chart.Highlighted?.Length > 0 && _chart.DrawMarkerViews && _chart.MarkerView != null)
                PrintViews(_chart.MarkerView);
        }

        private static string Describe(View _view, string _name, List<View> _rows)
        {
            var parts = new List<string> { _name, _view.GetType().Name };
            string text = _view is TextView tv ? tv.Text : _view is Toolbar tb ? tb.Title : _view is MaterialSearchView sv ? sv.Query : null;
            if (text != null)
                parts.Add(Quote(text));
            var flags = new List<string>();
            if (!_view.Enabled)
                flags.Add("disabled");
            if (_view is CompoundButton cb)
                flags.Add(cb.Checked ? "checked" : "unchecked");
            if (_view is TextView h && !string.IsNullOrEmpty(h.Hint))
                flags.Add("hint=" + Quote(h.Hint));
            if (_view is ImageView iv && iv.ImageName != null)
                flags.Add("image=" + iv.ImageName);
            if (_view is SwipeRefreshLayout sr && sr.Refreshing)
                flags.Add("refreshing");
            if (_view is LineChart lc)
                flags.Add("zoom=" + lc.ZoomScaleX.ToString("0.##", CultureInfo.InvariantCulture));
            if (_view is ViewPager vp)
                flags.Add("page=" + vp.CurrentItem);
            if (_view is TabLayout tl)
                flags.Add("tab=" + tl.SelectedTabPosition);
            else if (_rows != null)
                flags.Add(_rows.Count + " rows");
            if (flags.Count > 0)
                parts.Add("[" + string.Join(", ", flags) + "]");
            return string.Join("  ", parts);
        }

        private static string RowPart(View _view)
        {
            string state = _view is CompoundButton cb ? (cb.Checked ? "[checked]" : "[unchecked]") : "";
            string text = _view is TextView tv && tv.Text != "" ? Quote(tv.Text) : "";
            return (text + " " + state).Trim();
        }

        private static string Quote(string _text)
        {
            return "\"" + Flat(_text) + "\"";
        }

        private static string Flat(string _text)
        {
            return (_text ?? "").Replace("\r", "").Replace("\n", "\\n");
        }
    }
}
