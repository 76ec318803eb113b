// Test helpers (not tests): the stand-in company server started through its own start script
// (stubs/Server/start.sh: name in /etc/hosts, certificate trusted) on free ports with a fresh data folder,
// a settings provider holding one device's settings, and the device's files in a temporary folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Storage;
using Xunit;

namespace LorneRo.Tests.Server
{
    /// <summary>
    /// Starts start.sh under bash with its ports, data folder and certificate folder passed in
    /// environment variables, and blocks until the script prints its readiness line. It then points
    /// the file and state-container layers at temporary or in-memory storage. Dispose stops the
    /// whole process tree and deletes the folders this instance used.
    /// </summary>
    public class StandInServer : IDisposable
    {
        public const string Name = "lornero.devserver.example";

        readonly Process _process;
        /// <summary>
        /// Set only when this instance installed the TemporaryFileIO; Dispose treats a non-null
        /// value as the mark of the instance that owns the file root and the shared certificate
        /// folder.
        /// </summary>
        readonly TemporaryFileIO _files;

        /// <summary>
        /// Each port comes from its own FreePort call, made once when the instance is built, so
        /// HttpPort and HttpsPort keep their values for the instance's whole life.
        /// </summary>
        public int HttpPort { get; } = FreePort();
        public int HttpsPort { get; } = FreePort();
        public string DataDir { get; } = Path.Combine(Path.GetTempPath(), "lornero-standin-" + Guid.NewGuid().ToString("N"));

        // The app's server setting: host and port.
        public string Server => Name + ":" + HttpPort;

        // One certificate for every stand-in of this run, so that starting another does not untrust the first.
        static readonly string CertDir = Path.Combine(Path.GetTempPath(), "lornero-standin-certs-" + Environment.ProcessId);

        public StandInServer() : this(new string[0])
        {
        }

        // Server settings such as "--LockoutVersion=9.9.9".
        internal StandInServer(params string[] arguments) : this(null, arguments)
        {
        }

        // lookupPort: the https port answering the app's magic-link lookup names (start.sh maps them here)
        internal StandInServer(int? lookupPort, params string[] arguments)
        {
            // Walks up from the test output folder to the one holding LorneRo.sln; if no parent
            // has it, GetDirectoryName reaches null and Path.Combine throws.
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "LorneRo.sln")))
                root = Path.GetDirectoryName(root);
            // UseShellExecute must be false both for the output redirection and for the
            // Environment entries set below.
            var start = new ProcessStartInfo("bash")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            start.ArgumentList.Add(Path.Combine(root, "stubs", "Server", "start.sh"));
            // Each extra argument is its own ArgumentList entry after the script path, so values
            // reach the script without quoting.
            foreach (var argument in arguments)
                start.ArgumentList.Add(argument);
            // a lookup server's certificate also names the lookup names: a folder of its own, so the others' stays
            start.Environment["LORNERO_SERVER_CERTS"] = lookupPort == null ? CertDir : CertDir + "-lookup";
            start.Environment["LORNERO_SERVER_HTTP_PORT"] = HttpPort.ToString();
            start.Environment["LORNERO_SERVER_HTTPS_PORT"] = HttpsPort.ToString();
            start.Environment["LORNERO_SERVER_DATA"] = DataDir;
            if (lookupPort != null)
                start.Environment["LORNERO_SERVER_LOOKUP_PORT"] = lookupPort.ToString();
            // Completes true on the readiness line, or false if the process exits first;
            // TrySetResult lets whichever comes first win and ignores the later call.
            var ready = new TaskCompletionSource<bool>();
            // Both output streams are gathered for the error message, and the lock is needed
            // because the two handlers run on separate threads.
            var output = new List<string>();
            _process = new Process { StartInfo = start };
            _process.OutputDataReceived += (sender, e) =>
            {
                lock (output) output.Add(e.Data);
                // e.Data is null once the stream closes, hence the null-conditional test.
                if (e.Data?.StartsWith("Server setting for the app") == true)
                    ready.TrySetResult(true);
            };
            _process.ErrorDataReceived += (sender, e) => { lock (output) output.Add(e.Data); };
            _process.Exited += (sender, e) => ready.TrySetResult(false);
            _process.EnableRaisingEvents = true;
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            // Waits up to three minutes; a timeout, or an exit before the readiness line, throws
            // with every line gathered so far. Result is only read once Wait has returned true.
            if (!ready.Task.Wait(TimeSpan.FromMinutes(3)) || !ready.Task.Result)
                throw new InvalidOperationException("the stand-in server did not start:\n" + string.Join("\n", output));

            // A FileIO already installed is kept, so only the first instance to get here owns the
            // temporary file folder.
            if (FileIO.Implementation == null)
                FileIO.Implementation = _files = new TemporaryFileIO();
            CoreStateContainer.PersistenceAdapterFactory = state => new StateContainerPersistenceAdapterMemory(state, null);
            ProjectStateContainer.PersistenceAdapterFactory = state => new StateContainerPersistenceAdapterMemory(state, null);
        }

        /// <summary>
        /// Binding to port 0 lets the operating system choose an unused loopback port; the listener
        /// is stopped at once and only the number is kept.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Kill(true) ends the script and every process it started, and WaitForExit returns
            // only after they are gone.
            _process.Kill(true);
            _process.WaitForExit();
            Directory.Delete(DataDir, true);
            if (_files != null && Directory.Exists(_files.Root))
                Directory.Delete(_files.Root, true);
            // The shared certificate folder is deleted only by the instance that owns the files,
            // while the lookup certificate folder is deleted whenever it exists.
            if (_files != null && Directory.Exists(CertDir))
                Directory.Delete(CertDir, true);
            if (Directory.Exists(CertDir + "-lookup"))
                Directory.Delete(CertDir + "-lookup", true);
        }
    }

    /// <summary>
    /// xUnit builds one StandInServer for all test classes marked [Collection("StandInServer")] and
    /// disposes it after the last of them.
    /// </summary>
    [CollectionDefinition("StandInServer")]
    public class StandInServerCollection : ICollectionFixture<StandInServer>
    {
    }

    /// <summary>
    /// IFileIO over a temporary root of its own, in which each Folder value becomes a subfolder
    /// named after its enum member.
    /// </summary>
    public class TemporaryFileIO : IFileIO
    {
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "lornero-files-" + Guid.NewGuid().ToString("N"));

        public string GetFolderPath(Folder folder)
        {
            var path = Path.Combine(Root, folder.ToString());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Going through GetFolderPath creates the folder first, so a write never fails for a
        /// missing folder, even right after ClearFolder.
        /// </summary>
        string Full(string fileName, Folder folder) => Path.Combine(GetFolderPath(folder), fileName);
        public Task LaunchFile(string fileName, Folder folder) => Task.CompletedTask;
        public byte[] ReadData(string fileName, Folder folder) => File.ReadAllBytes(Full(fileName, folder));
        public string ReadText(string fileName, Folder folder) => File.ReadAllText(Full(fileName, folder));
        public void WriteData(string fileName, byte[] content, Folder folder) => File.WriteAllBytes(Full(fileName, folder), content);
        public void WriteText(string fileName, string content, Folder folder) => File.WriteAllText(Full(fileName, folder), content);
        public void DeleteFile(string fileName, Folder folder) => File.Delete(Full(fileName, folder));
        /// <summary>
        /// The folder itself is deleted; the next call that needs it recreates it.
        /// </summary>
        public void ClearFolder(Folder folder) => Directory.Delete(GetFolderPath(folder), true);
        public Task SaveFile(string fileName, byte[] content) => Task.Run(() => WriteData(fileName, content, Folder.Downloads));
        public Task RenameFiles(string oldValue, string newValue) => Task.CompletedTask;
    }

    public class DeviceSettings : ISettingsProvider
    {
        readonly Dictionary<AppSetting, object> _settings = new Dictionary<AppSetting, object>();

        public DeviceSettings(string deviceId)
        {
            _settings[AppSetting.DeviceId] = deviceId;
        }

        public string Version => "1.0.0";
        public string PlatformInfo => "Tests | Linux";
        public string AppInfo => "LorneRo.Tests";
        public bool IsInternetAvailable { get; set; } = true;
        public bool IsFastConnection => true;
        public int OldestSubmitterTransactionId { get; set; }

        public T GetSetting<T>(AppSetting key)
        {
            // A missing key yields default(T); a stored value of another type fails the cast, so a
            // boxed int read as long throws InvalidCastException.
            lock (_settings)
                return _settings.TryGetValue(key, out var value) ? (T)value : default(T);
        }

        public void SetSetting<T>(AppSetting key, T value)
        {
            lock (_settings)
                _settings[key] = value;
            // Raised after the lock is released and on every call, even when the value did not
            // change.
            SettingUpdated?.Invoke(this, key);
        }

        public void Notify(string message)
        {
        }

        public event EventHandler<AppSetting> SettingUpdated;
    }
}
