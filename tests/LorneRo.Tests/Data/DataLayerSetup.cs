/*
 * Points the static hooks of the data layer at a per-test setup: the constructor sends FileIO to a
 * fresh temp folder, sets the SQLite platform and both adapter factories, and gives the settings a
 * device id before the id generator reads them. FedServerApi then feeds containers a fixed
 * transaction list instead of HTTP. WaitForEntitiesPersisted blocks until a container's background
 * save ends, so a later container reading the same files sees the rows. Because the hooks are
 * static, only one setup can be live at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Tests.Data
{
    /// <summary>
    /// Joins the data layer the way MainActivity does: FileIO, the SQLite platform and both persistence adapter factories.
    /// Files go to a temp folder per test.
    /// </summary>
    public sealed class DataLayerSetup : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps each setup's files apart, so a restore in one test can't read
        /// another test's SQLite files.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "lornero-data-" + Guid.NewGuid().ToString("N"));

        public SettingsProvider App { get; } = new SettingsProvider();

        public DataLayerSetup()
        {
            Directory.CreateDirectory(Folder);
            FileIO.Implementation = new TempFolderFileIO(Folder);
            StateContainerPersistenceAdapterSqlLite.Platform = new SQLite.Net.Platform.ApeXamarinAndroid.SQLitePlatformApeAndroid();
            CoreStateContainer.PersistenceAdapterFactory = (state) => new StateContainerPersistenceAdapterSqlLite(state);
            ProjectStateContainer.PersistenceAdapterFactory = (state) => new StateContainerPersistenceAdapterSqlLite(state);
            // The device id is set before InitWithSettingsProvider so the generator can read it;
            // the state tests expect this value in SubmittedFromDevice.
            App.SetSetting(AppSetting.DeviceId, "test-device");
            // Marks the device offline, which also makes IsFastConnection false.
            App.IsInternetAvailable = false;
            EntityContainerIdGenerator.InitWithSettingsProvider(App);
        }

        /// <summary>Synchronize saves entities to SQLite in the background; wait for that save.</summary>
        public static void WaitForEntitiesPersisted(StateContainerBase container)
        {
            // The private field is read by reflection because the container offers no way to wait
            // on it; if the field's value is null or not a Task, nothing is awaited. If the field
            // is renamed, GetField returns null and the GetValue call throws.
            var task = typeof(StateContainerBase)
                .GetField("RunningPersistEntitiesTask", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(container) as Task;
            task?.Wait();
        }

        public void Dispose()
        {
            // Only IOException, such as a file still held open, is swallowed, so leftover handles
            // don't fail the test that used the folder.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        /// <summary>Files of the app's folders, all under one temp folder.</summary>
        private class TempFolderFileIO : IFileIO
        {
            private readonly string _root;

            public TempFolderFileIO(string root) { _root = root; }

            public string GetFolderPath(Folder folder)
            {
                // Each Folder value becomes a subfolder named after the enum member, created on
                // demand so reads and writes don't hit a missing directory.
                var path = Path.Combine(_root, folder.ToString());
                Directory.CreateDirectory(path);
                return path;
            }

            private string PathOf(string fileName, Folder folder) => Path.Combine(GetFolderPath(folder), fileName);

            /// <summary>
            /// Launching and renaming do nothing and complete at once.
            /// </summary>
            public Task LaunchFile(string fileName, Folder folder) => Task.CompletedTask;
            public byte[] ReadData(string fileName, Folder folder) => System.IO.File.ReadAllBytes(PathOf(fileName, folder));
            public string ReadText(string fileName, Folder folder) => System.IO.File.ReadAllText(PathOf(fileName, folder));
            public void WriteData(string fileName, byte[] content, Folder folder) => System.IO.File.WriteAllBytes(PathOf(fileName, folder), content);
            public void WriteText(string fileName, string content, Folder folder) => System.IO.File.WriteAllText(PathOf(fileName, folder), content);
            public void DeleteFile(string fileName, Folder folder) => System.IO.File.Delete(PathOf(fileName, folder));
            public void ClearFolder(Folder folder) => Directory.Delete(GetFolderPath(folder), true);
            /// <summary>
            /// Saved files land in the Downloads subfolder of the temp root.
            /// </summary>
            public Task SaveFile(string fileName, byte[] content) { WriteData(fileName, content, VelteVik.Common.Folder.Downloads); return Task.CompletedTask; }
            public Task RenameFiles(string oldValue, string newValue) => Task.CompletedTask;
        }
    }

    /// <summary>
    /// The app's v3 server API whose transaction list is answered from the server JSON given to it instead of
    /// over HTTP (the server itself is not part of these tests). Without JSON it is connected offline, as the app
    /// starts with no network.
    /// </summary>
    public class FedServerApi : ServerApiV3
    {
        private readonly List<Transaction> _transactions;

        public const string ServerName = "lornero.devserver.example";

        public FedServerApi(ISettingsProvider app, string serverTransactionsJson = null) : base(app)
        {
            // Without JSON, the offline connection names the same server as the fed case, so a
            // second sync reopens the SQLite file named after ServerName (as the migration test's
            // path shows).
            if (serverTransactionsJson == null)
            {
                _transactions = new List<Transaction>();
                OfflineConnect(ServerName, "ann@example.com");
                return;
            }
            _transactions = TransactionsJsonSerializer.Instance.Deserialize(serverTransactionsJson).All;
            // Server is set before Connect so the connected API uses the same server name as the
            // offline one.
            Server = ServerName;
            Connect(new UserConnectResult { ConnectResult = ConnectResult.Valid });
        }

        public override Task<Transactions> TransactionList(int after, int limit = 100, bool core = true, string[] projects = null, string deviceId = null)
        {
            // Mirrors server paging: ids above after, only the requested core or project side, and
            // for project transactions only the listed project ids, at most limit items. For
            // example, after 4 with core false and projects {"7"} yields only transaction 5 in the
            // state tests. projects has to be non-null whenever core is false.
            var page = _transactions
                .Where(item => item.Id > after && item.IsCore == core && (core || projects.Contains(item.ProjectId.ToString())))
                .Take(limit)
                .ToList();
            return Task.FromResult(new Transactions { All = page, Meta = new TransactionsMeta { Count = page.Count } });
        }
    }
}
