using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using SQLite;
using Xamarin.InAppBilling;
using Xunit;

namespace Selvolia.Tests.App
{
    /// <summary>A class of app tests, sharing one server stand-in.</summary>
    public abstract class AppTests : IClassFixture<ServerProcess>
    {
        protected readonly ServerProcess server;

        protected AppTests(ServerProcess _server)
        {
            server = _server;
        }
    }

    /// <summary>What app tests drive: the device shell's commands, each giving the screen printed after it.</summary>
    public interface IShell
    {
        /// <summary>The last screen printed.</summary>
        string Screen { get; }

        string Send(string _command);
    }

    /// <summary>The steps app tests share on the device shell and on its data folder.</summary>
    internal static class Steps
    {
        public static string NewLogin()
        {
            return "login-" + Guid.NewGuid().ToString("N");
        }

        /// <summary>Answers OK to the tutorials shown on _screen and gives the screen after them.</summary>
        public static string Answer(IShell _shell, string _screen)
        {
            while (_screen.Contains("DIALOG "))
                _screen = _shell.Send("dialog OK");
            return _screen;
        }

        /// <summary>Signs up with _login (password "secret") as a nurse, which ends on home.</summary>
        public static string SignUp(IShell _shell, string _login)
        {
            _shell.Send("dialog J'accepte");
            _shell.Send("type edtLogin " + _login);
            _shell.Send("type edtPassword secret");
            Assert.Contains("== InscrClientTypeActivity", _shell.Send("tap btSubscription"));
            return _shell.Send("row rvDataSource 0");
        }

        /// <summary>Logs in with _login and password "secret", the disclaimer accepted when shown; gives the screen after it.</summary>
        public static string LogIn(IShell _shell, string _login)
        {
            if (_shell.Screen.Contains("DIALOG Avertissement"))
                _shell.Send("dialog J'accepte");
            _shell.Send("type edtLogin " + _login);
            _shell.Send("type edtPassword secret");
            return _shell.Send("tap btConnection");
        }

        /// <summary>Signs up a fresh nurse (or _login), declines the offer, runs _seed on the device and opens the patients list, tutorials answered.</summary>
        public static string OpenPatients(DeviceProcess _device, string _login = null, Action<DatabaseManager> _seed = null)
        {
            SignUp(_device, _login ?? NewLogin());
            _device.Send("dialog Plus tard");
            if (_seed != null)
                OnDevice(_device.DataDir, _seed);
            return Answer(_device, _device.Send("tap btPatients"));
        }

        /// <summary>Signs up and creates patient _lastname (_form filling more), ending on its timeline, tutorials answered.</summary>
        public static string OpenTimeline(DeviceProcess _device, string _lastname = "Dupont", Action _form = null)
        {
            OpenPatients(_device);
            _device.Send("tap btPatientForm");
            _device.Send("type edtLastname " + _lastname);
            _form?.Invoke();
            return Answer(_device, _device.Send("menu Sauvegarder patient"));
        }

        /// <summary>Leaves the timeline and opens the first patient's again from the list.</summary>
        public static string Reopen(DeviceProcess _device)
        {
            _device.Send("back");
            return _device.Send("rowtap rvPatients 0 flPatient");
        }

        /// <summary>Writes the rows made for patient Dupont's id into the device's database.</summary>
        public static void Seed(DeviceProcess _device, Func<Guid, object[]> _rows)
        {
            using var db = Db(_device);
            db.InsertAll(_rows(db.Table<Patient>().Single(p => p.Nom == "Dupont").PatientId));
        }

        /// <summary>Deletes an in-process phone's data folder, tried again while a background sync still writes a journal file there.</summary>
        public static void DeleteData(string _dataDir)
        {
            for (int tries = 1; ; tries++)
                try
                {
                    Directory.Delete(_dataDir, true);
                    return;
                }
                catch (IOException) when (tries < 20)
                {
                    Thread.Sleep(100);
                }
        }

        /// <summary>The device's database, opened directly.</summary>
        public static SQLiteConnection Db(DeviceProcess _device)
        {
            return Db(_device.DataDir);
        }

        public static SQLiteConnection Db(string _dataDir)
        {
            return new SQLiteConnection(Path.Combine(_dataDir, "app.db3"));
        }

        /// <summary>Runs _action with HOME on the device's folder: the app's DatabaseManager and settings are the device's.</summary>
        public static void OnDevice(string _dataDir, Action<DatabaseManager> _action)
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            try
            {
                Environment.SetEnvironmentVariable("HOME", _dataDir);
                using var db = new DatabaseManager();
                _action(db);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", home);
            }
        }
    }

    /// <summary>
    /// A device run in this process, the only place the store can be made paid, with the device shell's own
    /// commands; one at a time, each with its own data folder.
    /// </summary>
    public sealed class Phone : IShell, IDisposable
    {
        private static readonly MethodInfo run = typeof(Device.Program).GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly MethodInfo print = typeof(Device.Program).GetMethod("Print", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly string home = Environment.GetEnvironmentVariable("HOME");
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly bool ownsData;

        /// <summary>A data folder given is kept on Dispose; one made here is deleted. A paid store owns the network version unless !_owned.</summary>
        public Phone(string _serverUrl, bool _paid, string _data = null, bool _owned = true)
        {
            string data = Data = _data ?? Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
            ownsData = _data == null;
            Environment.SetEnvironmentVariable("HOME", data);
            Directory.CreateDirectory(data);
            SettingsStore.Set("ServerUrl", _serverUrl);
            InAppBillingHandler.TestSetPaid(_paid, _owned ? new[] { InAppManager.NetworkVersionProductId } : new string[0]);
            AndroidHost.Start(typeof(Selvolia.Medical.AlbuSoins.App.Droid.AlbuDoc.ASApplication).Assembly, data);
            Send("screen");
        }

        /// <summary>Creates a patient from the patients list, which opens its timeline.</summary>
        public string NewPatient(string _lastname)
        {
            Send("tap btPatients");
            // With the network version the button offers import too.
            if (Send("tap btPatientForm").Contains("fabCreate"))
                Send("tap fabCreate");
            Send("type edtLastname " + _lastname);
            return Send("menu Sauvegarder patient");
        }

        public static Evenement Note(Guid _patientId, string _text)
        {
            return new Evenement
            {
                EvenementId = Guid.NewGuid(), PatientId = _patientId, DateCreation = DateTime.Now, AuteurId = SettingsHelper.UserId, Type = eEvenementType.Note, Texte = _text
            };
        }

        public string Data { get; }

        /// <summary>The app's database on this phone.</summary>
        public DatabaseManager Db
        {
            get
            {
                return Factory.Singleton.DatabaseManager;
            }
        }

        public string Screen { get; private set; }

        /// <summary>Runs the command, then closes the tutorials and offers it opened, not an error; gives the screen.</summary>
        public string Send(string _command)
        {
            Run(_command);
            while (Screen.Contains("DIALOG ") && !Screen.Contains("DIALOG Erreur") && (Screen.Contains("[OK]\n") || Screen.Contains("[Plus tard]\n")))
                Run("dialog " + (Screen.Contains("[OK]\n") ? "OK" : "Plus tard"));
            return Screen;
        }

        private void Run(string _command)
        {
            run.Invoke(null, new object[] { _command });
            AndroidHost.WaitIdle(TimeSpan.FromSeconds(30));
            TextWriter console = Console.Out;
            var screen = new StringWriter();
            Console.SetOut(screen);
            try
            {
                print.Invoke(null, null);
            }
            finally
            {
                Console.SetOut(console);
            }
            Screen = screen.ToString();
        }

        /// <summary>Pumps the UI until the condition holds: syncs run in the background.</summary>
        public void Until(Func<bool> _condition)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(30);
            while (!_condition())
            {
                Assert.True(DateTime.UtcNow < end, "Timed out; last screen:\n" + Screen);
                AndroidHost.WaitIdle(TimeSpan.FromMilliseconds(100));
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            InAppBillingHandler.TestSetPaid(false);
            Environment.SetEnvironmentVariable("HOME", home);
            SynchronizationContext.SetSynchronizationContext(context);
            if (ownsData)
                Steps.DeleteData(Data);
        }
    }
}
