// Drives the app's stand-ins from tests: the server stand-in (stubs/Server) and the device shell (stubs/Device), each
// a child process running the dll built next to the test assembly.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SQLite;
using Xunit;

namespace Selvolia.Tests.App
{
    /// <summary>App tests start processes: mark them [Collection(AppCollection.Name)] so they run one at a time.</summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class AppCollection
    {
        public const string Name = "App";
    }

    /// <summary>`dotnet DLL ARGS` with its stdout read line by line and its stderr kept for failure messages.</summary>
    public abstract class ChildProcess : IDisposable
    {
        private static readonly TimeSpan timeout = TimeSpan.FromSeconds(60);
        private readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        private readonly StringBuilder errors = new StringBuilder();
        protected readonly Process process;

        protected ChildProcess(string _dll, string[] _args)
        {
            var utf8 = new UTF8Encoding(false);
            var info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardInputEncoding = utf8,
                StandardOutputEncoding = utf8,
                StandardErrorEncoding = utf8
            };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, _dll));
            foreach (string a in _args)
                info.ArgumentList.Add(a);
            process = new Process { StartInfo = info };
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null)
                    lines.CompleteAdding();
                else
                    lines.Add(e.Data);
            };
            process.ErrorDataReceived += (s, e) =>
            {
                lock (errors)
                    errors.AppendLine(e.Data);
            };
            process.Start();
            process.StandardInput.AutoFlush = true;
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        protected string ReadLine()
        {
            if (lines.TryTake(out string line, timeout))
                return line;
            lock (errors)
                throw new InvalidOperationException(Path.GetFileName(process.StartInfo.ArgumentList[0]) + (lines.IsCompleted ? " ended" : " gave no answer") + ". Its errors:\n" + errors);
        }

        public virtual void Dispose()
        {
            if (!process.HasExited)
                process.Kill(true);
            process.WaitForExit();
            process.Dispose();
        }
    }

    /// <summary>The server stand-in on a free port of 127.0.0.1 with a data file of its own (deleted on Dispose).</summary>
    public sealed class ServerProcess : ChildProcess
    {
        private readonly string dataFile;

        public ServerProcess() : this(Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N") + ".db3"))
        {
        }

        private ServerProcess(string _dataFile) : base("Server.dll", new[] { "--port", FreePort().ToString(), "--data", _dataFile })
        {
            dataFile = _dataFile;
            string line;
            while (!(line = ReadLine()).StartsWith("listening on "))
            {
            }
            Url = line.Substring("listening on ".Length);
        }

        /// <summary>http://127.0.0.1:PORT</summary>
        public string Url { get; }

        /// <summary>Gives the account of _login a practice in the server's data file, as the README does with sqlite3.</summary>
        public void GivePractice(string _login, string _name)
        {
            using var db = new SQLiteConnection(dataFile);
            db.Execute("INSERT INTO Cabinet (CabinetId, UserId, Nom) SELECT ?, UserId, ? FROM Account WHERE Login = ?", Guid.NewGuid(), _name, _login);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public override void Dispose()
        {
            base.Dispose();
            File.Delete(dataFile);
        }
    }

    /// <summary>
    /// The device shell running the app against a server. Send(command) returns the screen printed after it (the
    /// lines before the ">" prompt); a data folder it made itself is deleted on Dispose.
    /// </summary>
    public sealed class DeviceProcess : ChildProcess, IShell
    {
        private readonly bool ownsData;

        public DeviceProcess(string _serverUrl, string _dataDir = null)
            : this(_dataDir ?? Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N")), _dataDir == null, _serverUrl)
        {
        }

        private DeviceProcess(string _dataDir, bool _ownsData, string _serverUrl)
            : base("Device.dll", new[] { "--data", _dataDir, "--server", _serverUrl })
        {
            DataDir = _dataDir;
            ownsData = _ownsData;
            ReadScreen();
        }

        public string DataDir { get; }

        /// <summary>The last screen printed.</summary>
        public string Screen { get; private set; }

        public string Send(string _command)
        {
            process.StandardInput.WriteLine(_command);
            return ReadScreen();
        }

        private string ReadScreen()
        {
            var screen = new StringBuilder();
            string line;
            while ((line = ReadLine()) != ">")
                screen.Append(line).Append('\n');
            return Screen = screen.ToString();
        }

        public override void Dispose()
        {
            if (!process.HasExited)
            {
                process.StandardInput.WriteLine("quit");
                process.WaitForExit(5000);
            }
            base.Dispose();
            if (ownsData)
                Directory.Delete(DataDir, true);
        }
    }
}
