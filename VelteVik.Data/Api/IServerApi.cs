/*
 * Defines the server client: it connects by password, auth token or offline, and exposes
 * connection, lockout and timeout state with change notification. It also lists and submits
 * transactions, fetches stored files by id and uploads bytes alongside an MD5 string.
 */
using System.ComponentModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelteVik.Data.Api
{
    public interface IServerApi : INotifyPropertyChanged
    {
        bool IsConnected { get; }
        bool IsOfflineConnected { get; }
        string ConnectedServer { get; }
        string ConnectedAuthToken { get; }
        string FileNameSafeConnectedServer { get; }
        string ConnectedEmail { get; }

        bool IsWarn { get; }
        bool IsLockedOut { get; }
        bool IsUnauthorized { get; }
        int Timeouts { get; }

        Task<SendMagicLinkResult> SendMagicLink(string email, string deviceName);
        Task<bool> IsServerValid(string serverAddress);
        Task<UserConnectResult> Connect(string server, string email, string password);
        /// <summary>
        /// authToken defaults to null, so callers may pass only the server and email.
        /// </summary>
        Task<UserConnectResult> ConnectAuthToken(string server, string email, string authToken = null);
        /// <summary>
        /// Unlike the two online connect methods, this one is synchronous and returns nothing, so
        /// there is no UserConnectResult to inspect.
        /// </summary>
        void OfflineConnect(string server, string email, string password);
        Task Disconnect();

        Task<Transactions> TransactionList(int after, int limit, bool core, string[] projects, string deviceId);
        Task<TransactionCreateResult> TransactionCreate(UnsubmittedTransaction transaction);

        Task<StoredFile> StoredFile(int id);
        Task<StoredFile> StoredFileThumbnail(int id);
        Task<StoredFile> BaseFormGetPdf(int id);

        Task<StoredFile> DrawingGetDrawing(int id);

        Task<StoredFile> PunchListGetPunchList(int id);

        Task<bool> Upload(string dataMd5, byte[] data);
    }
}
