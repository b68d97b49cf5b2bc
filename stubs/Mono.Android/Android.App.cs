// Stands in for Xamarin.Android's Mono.Android (Android.App) and holds the host (AndroidHost); there is no Android here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Environment = System.Environment;

namespace Android.App
{
    /// <summary>An activity's result code, handed to its caller's OnActivityResult when it finishes.</summary>
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    /// <summary>Marks an activity class: the host starts the MainLauncher one at start and titles each activity with its Label.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public Type ParentActivity { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    /// <summary>Marks the app's application class: the host creates it at start, and its Label titles the activities that have none.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool LargeHeap { get; set; }
    }

    /// <summary>An intent an activity answers: the host hands a link to the activity whose filter takes its action and scheme.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] _actions)
        {
            Actions = _actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
    }

    /// <summary>The app's application object: the host creates the app's subclass at start, keeps it as Context and calls OnCreate.</summary>
    public class Application : Context
    {
        public Application()
        {
        }

        public Application(IntPtr _javaReference, JniHandleOwnership _transfer)
        {
        }

        /// <summary>The running application object.</summary>
        public static Context Context { get; internal set; }

        public virtual void OnCreate()
        {
        }
    }

    /// <summary>A screen. The host creates it, drives its lifecycle and keeps it on its stack.</summary>
    public class Activity : Context
    {
        private Window window;
        private LayoutInflater inflater;
        internal Activity caller;
        internal int requestCode = -1;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;
        internal bool started, resumed, attached, menuCreated;
        internal IMenu menu;

        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; internal set; }
        public string Title { get; set; }
        public Window Window
        {
            get
            {
                return window ?? (window = new Window(this));
            }
        }
        public LayoutInflater LayoutInflater
        {
            get
            {
                return inflater ?? (inflater = new LayoutInflater(this));
            }
        }

        public void SetContentView(int _layoutResId)
        {
            var root = (ViewGroup)Window.DecorView;
            root.RemoveAllViews();
            LayoutInflater.Inflate(_layoutResId, root, true);
        }

        public View FindViewById(int _id)
        {
            return Window.DecorView.FindViewById(_id);
        }
        public T FindViewById<T>(int _id) where T : View
        {
            return (T)FindViewById(_id);
        }

        public override void StartActivity(Intent _intent)
        {
            AndroidHost.Launch(_intent, this, -1);
        }
        public void StartActivityForResult(Intent _intent, int _requestCode)
        {
            AndroidHost.Launch(_intent, this, _requestCode);
        }


        public void SetResult(Result _resultCode, Intent _data)
        {
            resultCode = _resultCode;
            resultData = _data;
        }

        public virtual void Finish()
        {
            AndroidHost.Finish(this);
        }
        public void RunOnUiThread(Action _action)
        {
            AndroidHost.RunOnUiThread(_action);
        }

        protected internal virtual void OnCreate(Bundle _savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnNewIntent(Intent _intent) { }
        protected internal virtual void OnActivityResult(int _requestCode, Result _resultCode, Intent _data) { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnConfigurationChanged(Configuration _newConfig) { }
        public virtual bool OnCreateOptionsMenu(IMenu _menu)
        {
            return true;
        }
        public virtual bool OnOptionsItemSelected(IMenuItem _item)
        {
            return false;
        }
        public virtual void OnBackPressed()
        {
            Finish();
        }
        public virtual void OnRequestPermissionsResult(int _requestCode, string[] _permissions, Permission[] _grantResults) { }

        internal virtual void PerformResume()
        {
            OnResume();
        }
        internal virtual void PerformPause()
        {
            OnPause();
        }
        internal virtual void PerformDestroy()
        {
            OnDestroy();
        }
    }

    /// <summary>A dialog window: the host holds it while it shows, for the device shell to print and answer.</summary>
    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context _context)
        {
            Context = _context;
        }

        public Context Context { get; }
        public string Title { get; private set; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;

        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;

        public void SetTitle(string _title)
        {
            Title = _title;
        }
        public void SetCancelable(bool _flag)
        {
            Cancelable = _flag;
        }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            AndroidHost.Show(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            AndroidHost.Hide(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    /// <summary>The shell answers it with Click(button) or ClickItem(index): the handler runs, then it closes.</summary>
    public class AlertDialog : Dialog
    {
        private readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        private EventHandler<DialogClickEventArgs> itemsHandler;

        protected AlertDialog(Context _context) : base(_context) { }

        public string Message { get; private set; }
        public string[] Items { get; private set; }

        public void SetMessage(string _message)
        {
            Message = _message;
        }
        public void SetButton(int _whichButton, string _text, EventHandler<DialogClickEventArgs> _handler)
        {
            buttons[_whichButton] = (_text, _handler);
        }
        public string GetButtonText(DialogButtonType _which)
        {
            return buttons.TryGetValue((int)_which, out var b) ? b.Text : null;
        }

        public void Click(DialogButtonType _which)
        {
            if (!buttons.TryGetValue((int)_which, out var b))
                throw new InvalidOperationException("The dialog has no " + _which + " button.");
            b.Handler?.Invoke(this, new DialogClickEventArgs((int)_which));
            Dismiss();
        }

        public void ClickItem(int _index)
        {
            if (Items == null || _index < 0 || _index >= Items.Length)
                throw new ArgumentOutOfRangeException(nameof(_index));
            itemsHandler?.Invoke(this, new DialogClickEventArgs(_index));
            Dismiss();
        }

        /// <summary>Builds an alert dialog from the title, message, buttons and items the app sets.</summary>
        public class Builder : Java.Lang.Object
        {
            private readonly Context context;
            private readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();

            public Builder(Context _context)
            {
                context = _context;
            }

            private Builder Step(Action<AlertDialog> _step)
            {
                steps.Add(_step);
                return this;
            }

            public Builder SetTitle(string _title)
            {
                return Step(d => d.SetTitle(_title));
            }
            public Builder SetMessage(string _message)
            {
                return Step(d => d.SetMessage(_message));
            }
            public Builder SetCancelable(bool _cancelable)
            {
                return Step(d => d.SetCancelable(_cancelable));
            }
            public Builder SetPositiveButton(string _text, EventHandler<DialogClickEventArgs> _handler)
            {
                return Step(d => d.SetButton((int)DialogButtonType.Positive, _text, _handler));
            }
            public Builder SetNegativeButton(string _text, EventHandler<DialogClickEventArgs> _handler)
            {
                return Step(d => d.SetButton((int)DialogButtonType.Negative, _text, _handler));
            }
            public Builder SetItems(string[] _items, EventHandler<DialogClickEventArgs> _handler)
            {
                return Step(d => { d.Items = _items; d.itemsHandler = _handler; });
            }

            public AlertDialog Create()
            {
                var d = new AlertDialog(context);
                steps.ForEach(s => s(d));
                return d;
            }

            public AlertDialog Show()
            {
                AlertDialog d = Create();
                d.Show();
                return d;
            }
        }
    }

    /// <summary>
    /// The phone's side for the device shell and tests: starts the app, holds the activity stack, the
    /// dialogs, toasts and snackbars, and the UI queue that RunPending/WaitIdle pump on the caller's thread.
    /// </summary>
    public static class AndroidHost
    {
        private static readonly object sync = new object();
        private static readonly List<(DateTime Due, long Seq, Action Work)> queue = new List<(DateTime, long, Action)>();
        private static readonly List<Activity> stack = new List<Activity>();
        private static readonly List<Dialog> dialogs = new List<Dialog>();
        private static long seq;
        private static int operations;
        private static int uiThreadId = Environment.CurrentManagedThreadId;

        public static string DataDir { get; private set; } = Path.Combine(Path.GetTempPath(), "androidhost");
        public static Activity Current
        {
            get
            {
                return stack.LastOrDefault();
            }
        }
        public static Dialog Dialog
        {
            get
            {
                return dialogs.LastOrDefault();
            }
        }
        public static List<string> Toasts { get; } = new List<string>();
        public static List<Snackbar> Snackbars { get; } = new List<Snackbar>();
        /// <summary>Intents no activity of the app answers (they would go to another app).</summary>
        public static List<Intent> OutsideIntents { get; } = new List<Intent>();

        /// <summary>The current activity's options menu (null when it shows none).</summary>
        public static IMenu Menu
        {
            get
            {
                return Current?.menu;
            }
        }

        public static void Start(Assembly _appAssembly, string _dataDir)
        {
            stack.Clear();
            dialogs.Clear();
            Toasts.Clear();
            Snackbars.Clear();
            OutsideIntents.Clear();
            lock (sync)
            {
                queue.Clear();
            }
            uiThreadId = Environment.CurrentManagedThreadId;
            operations = 0;
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            // The app runs in the phone's locale, French, whatever the machine's.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("fr-FR");
            DataDir = _dataDir;
            Directory.CreateDirectory(_dataDir);
            LoadReferences(_appAssembly, new HashSet<string>());
            Type appType = AppTypes().Where(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null)
                .OrderBy(t => t.Assembly == _appAssembly ? 0 : 1).FirstOrDefault();
            var app = appType == null ? new Application() : (Application)Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            Application.Context = app;
            app.OnCreate();
            Type main = AppTypes().Where(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                .OrderBy(t => t.Assembly == _appAssembly ? 0 : 1).FirstOrDefault() ?? throw new InvalidOperationException("No [Activity(MainLauncher = true)] class.");
            Launch(new Intent(Intent.ActionMain) { ComponentType = main }, null, -1);
        }

        /// <summary>Opens a link as the system would: the activity whose intent filter has its scheme gets it.</summary>
        public static void OpenLink(string _uri)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(_uri));
            intent.ComponentType = Resolve(intent) ?? throw new InvalidOperationException("No activity handles " + _uri);
            Activity top = Current;
            if (top == null || top.GetType() != intent.ComponentType)
            {
                Launch(intent, null, -1);
                return;
            }
            Pause(top);
            top.OnNewIntent(intent);
            Resume(top);
        }

        /// <summary>The back key: cancels the open dialog (if cancelable), else goes to the top activity.</summary>
        public static void Back()
        {
            Dialog d = Dialog;
            if (d != null)
            {
                if (d.Cancelable)
                    d.Cancel();
                return;
            }
            Current?.OnBackPressed();
        }

        /// <summary>Picks a visible item of the current menu (or the Home/up button).</summary>
        public static bool SelectMenuItem(int _itemId)
        {
            Activity a = Current;
            IMenuItem item = a?.menu?.FindItem(_itemId) ?? (_itemId == Android.Resource.Id.Home && a != null ? new Android.Views.MenuItem(0, _itemId, 0, "") : null);
            if (item == null || !item.IsVisible)
                return false;
            return ((Android.Views.MenuItem)item).Invoke() || a.OnOptionsItemSelected(item);
        }

        /// <summary>Gives the device its position and the address found there (null: none).</summary>
        public static void SetLocation(double _latitude, double _longitude, Android.Locations.Address _address)
        {
            Android.Locations.LocationManager.position = new Android.Locations.Location(Android.Locations.LocationManager.GpsProvider) { Latitude = _latitude, Longitude = _longitude };
            Android.Locations.LocationManager.address = _address;
        }

        /// <summary>The files the speaker is playing.</summary>
        public static IEnumerable<string> Sounds
        {
            get
            {
                return Android.Media.MediaPlayer.playing.Select(p => p.DataSource).ToList();
            }
        }

        /// <summary>The picture the camera takes from now on (null: none, taking one is cancelled).</summary>
        public static void SetCameraPicture(string _file)
        {
            Android.Provider.MediaStore.picture = _file;
        }

        /// <summary>The sound the microphone hears from now on (null: no microphone).</summary>
        public static void SetMicrophoneSound(string _file)
        {
            Android.Media.MediaRecorder.sound = _file;
        }

        /// <summary>Holds a code with that text before the open scanner.</summary>
        public static void Scan(string _text)
        {
            Android.Hardware.CodeScanner.Scan(_text);
        }

        /// <summary>The name of a resource id, e.g. a view id's "btConnection" (null if unknown).</summary>
        public static string IdName(int _id)
        {
            return Resources.NameOf(_id)?[1];
        }

        /// <summary>A finger's tap: as on the phone, a view that doesn't take taps hands it to the nearest ancestor that does.</summary>
        public static bool Tap(View _view)
        {
            View target = _view;
            while (target != null && !target.Clickable)
                target = target.Parent as View;
            return target != null && target.Enabled && target.PerformClick();
        }

        public static void Post(Action _work, long _delayMillis)
        {
            lock (sync)
                queue.Add((DateTime.UtcNow.AddMilliseconds(_delayMillis), seq++, _work));
        }

        /// <summary>Runs at once on the UI thread (the one that called Start), else queues.</summary>
        public static void RunOnUiThread(Action _work)
        {
            if (Environment.CurrentManagedThreadId == uiThreadId)
                _work();
            else
                Post(_work, 0);
        }

        /// <summary>Runs the queued UI work that is due, including work it queues; returns how many ran.</summary>
        public static int RunPending()
        {
            int count = 0;
            while (true)
            {
                Action work;
                lock (sync)
                {
                    DateTime now = DateTime.UtcNow;
                    var due = queue.Where(q => q.Due <= now).OrderBy(q => q.Due).ThenBy(q => q.Seq).ToList();
                    if (due.Count == 0)
                        return count;
                    queue.Remove(due[0]);
                    work = due[0].Work;
                }
                work();
                count++;
            }
        }

        /// <summary>Pumps until no queued work and no async operation remain; false if the time ran out first.</summary>
        public static bool WaitIdle(TimeSpan _timeout)
        {
            DateTime end = DateTime.UtcNow + _timeout;
            while (true)
            {
                RunPending();
                lock (sync)
                {
                    if (queue.Count == 0 && Volatile.Read(ref operations) == 0)
                        return true;
                }
                if (DateTime.UtcNow >= end)
                    return false;
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// The UI thread's context, as on the phone: an await there resumes through the UI queue, and an
        /// async void method counts as running work (for WaitIdle) until it ends.
        /// </summary>
        private sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback _d, object _state)
            {
                AndroidHost.Post(() => _d(_state), 0);
            }
            public override void Send(SendOrPostCallback _d, object _state)
            {
                _d(_state);
            }
            public override void OperationStarted()
            {
                Interlocked.Increment(ref operations);
            }
            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref operations);
            }
            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        /// <summary>The device grants every permission asked.</summary>
        internal static void RequestPermissions(Activity _activity, string[] _permissions, int _requestCode)
        {
            Post(() => _activity.OnRequestPermissionsResult(_requestCode, _permissions, _permissions.Select(p => Permission.Granted).ToArray()), 0);
        }

        internal static void Show(Dialog _dialog)
        {
            dialogs.Add(_dialog);
        }
        internal static void Hide(Dialog _dialog)
        {
            dialogs.Remove(_dialog);
        }
        internal static void Show(Toast _toast)
        {
            Toasts.Add(_toast.Text);
        }
        internal static void Show(Snackbar _snackbar)
        {
            Snackbars.Add(_snackbar);
        }

        internal static Activity Launch(Intent _intent, Activity _caller, int _requestCode)
        {
            Type type = _intent.ComponentType ?? Resolve(_intent);
            if (type == null)
            {
                if (Android.Provider.MediaStore.Capture(_intent, _caller, _requestCode))
                    return null;
                OutsideIntents.Add(_intent);
                return null;
            }
            Activity prev = Current;
            if (prev != null)
                Pause(prev);
            Activity act;
            try
            {
                act = (Activity)Activator.CreateInstance(type);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
            act.Intent = _intent;
            act.requestCode = _requestCode;
            act.caller = _requestCode >= 0 ? _caller : null;
            string label = type.GetCustomAttribute<ActivityAttribute>()?.Label ?? Application.Context?.GetType().GetCustomAttribute<ApplicationAttribute>()?.Label;
            act.Title = label == null ? null : Resources.Text(label);
            stack.Add(act);
            act.OnCreate(null);
            if (act.IsFinishing)
                return act;
            act.started = true;
            act.OnStart();
            if (Current == act)
                Resume(act);
            else
                Stop(act);
            if (prev != null && !prev.IsFinishing)
                Stop(prev);
            return act;
        }

        /// <summary>Pops the activity, hands its result to its caller and resumes the one below.</summary>
        internal static void Finish(Activity _activity)
        {
            if (_activity.IsFinishing)
                return;
            _activity.IsFinishing = true;
            bool wasTop = Current == _activity;
            Pause(_activity);
            stack.Remove(_activity);
            dialogs.RemoveAll(d => d.Context == _activity);
            if (_activity.caller != null && !_activity.caller.IsDestroyed)
                _activity.caller.OnActivityResult(_activity.requestCode, _activity.resultCode, _activity.resultData);
            Activity below = Current;
            if (wasTop && below != null && !below.resumed)
            {
                if (!below.started)
                {
                    below.started = true;
                    below.OnStart();
                }
                Resume(below);
            }
            Stop(_activity);
            _activity.PerformDestroy();
            _activity.IsDestroyed = true;
        }

        private static void Pause(Activity _activity)
        {
            if (!_activity.resumed)
                return;
            _activity.resumed = false;
            _activity.PerformPause();
        }

        private static void Stop(Activity _activity)
        {
            if (!_activity.started)
                return;
            _activity.started = false;
            _activity.OnStop();
        }

        private static void Resume(Activity _activity)
        {
            _activity.resumed = true;
            _activity.PerformResume();
            if (!_activity.attached)
            {
                _activity.attached = true;
                _activity.OnAttachedToWindow();
            }
            if (!_activity.menuCreated && _activity.resumed)
                CreateMenu(_activity);
        }

        private static void CreateMenu(Activity _activity)
        {
            _activity.menuCreated = true;
            var menu = new Android.Views.Menu();
            _activity.menu = _activity.OnCreateOptionsMenu(menu) ? menu : null;
        }

        /// <summary>The app activity whose intent filter takes the intent's action and data scheme.</summary>
        private static Type Resolve(Intent _intent)
        {
            return AppTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f =>
                (f.Actions == null || f.Actions.Contains(_intent.Action)) && string.Equals(f.DataScheme, _intent.Data?.Scheme, StringComparison.OrdinalIgnoreCase)));
        }

        private static IEnumerable<Type> AppTypes()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && a != typeof(AndroidHost).Assembly && a.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android"))
                .SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract);
        }

        private static void LoadReferences(Assembly _assembly, HashSet<string> _seen)
        {
            foreach (AssemblyName n in _assembly.GetReferencedAssemblies())
            {
                if (!_seen.Add(n.Name) || n.Name.StartsWith("System") || n.Name.StartsWith("Microsoft") || n.Name == "netstandard")
                    continue;
                try
                {
                    LoadReferences(Assembly.Load(n), _seen);
                }
                catch (FileNotFoundException)
                {
                    // A reference the app does not ship is not needed to run it.
                }
            }
        }
    }
}
