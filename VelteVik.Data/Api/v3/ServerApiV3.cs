/*
 * Puts the v3 REST controllers behind one object that holds the server, the credentials and the
 * connection flags, and raises PropertyChanged when those flags change. Each API call builds a
 * fresh controller through SetupController, which copies the current server and credentials and
 * hooks the warn and lockout header callbacks. Each call then runs through
 * ExecuteAndTransitionToOfflineOnError, which turns failures into a caller-supplied default and
 * updates the flags, and CaptureTask tracks it. Connect, ConnectAuthToken or OfflineConnect must
 * set Server and credentials first, because SetupController reads them. The locked-out flag is
 * stored through the settings provider and read back in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Extensions;

namespace VelteVik.Data.Api.v3
{
	public class ServerApiV3 : IServerApi, INotifyPropertyChanged
	{
		/// <summary>
		/// Thrown by LockoutHeaderReceived. UsersControllerV3 maps it to a Lockout result, and
		/// ExecuteAndTransitionToOfflineOnError maps it to offline mode.
		/// </summary>
		public class LockoutException : Exception
		{
			public LockoutException() : base("Lockout") { }
		}

		#region Properties

		private ISettingsProvider _settingsProvider;

		protected string Server { get; set; }
		protected string Email { get; set; }
		protected string Password { get; set; }
		protected string AuthToken { get; set; }
		protected UserConnectResult UserConnectResult { get; private set; }

		public bool IsConnected { get; private set; }
		public bool IsOfflineConnected { get; private set; }
		public bool IsUnauthorized { get; private set; }

		public string ConnectedServer { get; private set; }
		public string FileNameSafeConnectedServer => ConnectedServer?.ToSafeFileName();

		public string ConnectedEmail { get; private set; }
		public string ConnectedAuthToken { get { return AuthToken; } }

		public bool IsWarn { get; private set; }
		public bool IsLockedOut { get; private set; }

		public int Timeouts { get; private set; }

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Plain http is used for hosts ending in "devserver.example" or containing
		/// ".devserver.example:", such as one with a port. Every other host uses https, and a null
		/// Server yields false.
		/// </summary>
		protected bool ShouldUseSSL => Server != null && Server.DoesntEndWith("devserver.example") && Server.DoesntContain(".devserver.example:");

		#endregion

		public Uri GetBaseAddress()
		{
			var protocol = (ShouldUseSSL) ? "https" : "http";
			return new Uri(protocol + "://" + Server + "/api/v3/");
		}

		#region Init

		/// <summary>
		/// Holds tasks registered by CaptureTask until each completes; every add and remove goes
		/// through the Lock extension.
		/// </summary>
		private List<Task> _runningTasks = new List<Task>();

		public ServerApiV3(ISettingsProvider settingsProvider)
		{
			_settingsProvider = settingsProvider;

			// Reads the stored lockout flag back, so a lockout stays in force across restarts.
			IsLockedOut = _settingsProvider.GetSetting<bool>(AppSetting.IsLockedOut);
		}
		#endregion


		#region Connecting, Disconnecting and Checking Auth Status

		public Task<SendMagicLinkResult> SendMagicLink(string email, string deviceName)
		{
			return CaptureTask(new UsersControllerV3().SendMagicLink(email, "ape://app.login", deviceName));
		}

		public Task<bool> IsServerValid(string serverAddress)
		{
			return CaptureTask(new UsersControllerV3().IsServerValid(serverAddress));
		}

		[Obsolete()]
		public Task<UserConnectResult> Connect(string server, string email, string password)
		{
			// A null password reuses the Password from the previous connect.
			password = (password != null) ? password : Password;

			Server = server;
			Email = email;
			Password = password;

			// Authenticate turns its errors into ConnectResult values, so the first continuation
			// updates state through Connect and the second hands back the stored
			// UserConnectResult.
			return CaptureTask(SetupController(new UsersControllerV3()).Authenticate(email, password)).ContinueWith(task => {
				Connect(task.Result);
				return;
			}).ContinueWith(task => {
				return UserConnectResult;
			});
		}

		public Task<UserConnectResult> ConnectAuthToken(string server, string email, string authToken = null)
		{
			// A null token falls back to the previously stored AuthToken, so a reconnect can reuse
			// the last token.
			authToken = (authToken != null) ? authToken : AuthToken;

			Server = server;
			Email = email;
			AuthToken = authToken;

			return CaptureTask(SetupController(new UsersControllerV3()).AuthenticateAuthToken(authToken)).ContinueWith(task => {
				Connect(task.Result);
				return;
			}).ContinueWith(task => {
				return UserConnectResult;
			});
		}

		/// <summary>
		/// Lockout counts as connected. Offline keeps the previous ConnectedServer and
		/// ConnectedEmail, while Invalid clears them; for example, an Offline result after a
		/// connect to "a.example" leaves ConnectedServer as "a.example".
		/// </summary>
		protected virtual void Connect(UserConnectResult result)
		{
			UserConnectResult = result;
			IsConnected = (result.ConnectResult == ConnectResult.Valid || result.ConnectResult == ConnectResult.Lockout);
			IsOfflineConnected = result.ConnectResult == ConnectResult.Offline;
			IsUnauthorized = result.ConnectResult == ConnectResult.Invalid;
			ConnectedServer = IsConnected ? Server : ((IsOfflineConnected) ? ConnectedServer : null);
			ConnectedEmail = IsConnected ? Email : ((IsOfflineConnected) ? ConnectedEmail : null);
			Timeouts = 0;

			OnPropertyChanged("UserConnectResult");
			OnPropertyChanged("IsConnected");
			OnPropertyChanged("IsOfflineConnected");
			OnPropertyChanged("IsUnauthorized");
			OnPropertyChanged("ConnectedServer");
			OnPropertyChanged("ConnectedEmail");
		}

		/// <summary>
		/// Marks the session as offline-connected without contacting the server; a null password
		/// keeps the stored Password.
		/// </summary>
		public void OfflineConnect(string server, string email, string password = null)
		{
			Server = server;
			Email = email;
			Password = password != null ? password : Password;

			ConnectedServer = server;
			ConnectedEmail = email;

			IsConnected = false;
			IsOfflineConnected = true;
			Timeouts = 0;

			OnPropertyChanged("IsConnected");
			OnPropertyChanged("IsOfflineConnected");
			OnPropertyChanged("ConnectedServer");
			OnPropertyChanged("ConnectedEmail");
		}

		/// <summary>
		/// Only the flags and the connected names are cleared, on a thread-pool task. Server, Email
		/// and the credentials stay, so SetupController still uses them afterwards.
		/// </summary>
		public Task Disconnect()
		{
			return Task.Run(() => {
				IsConnected = false;
				IsOfflineConnected = false;
				ConnectedServer = null;
				ConnectedEmail = null;

				OnPropertyChanged("IsConnected");
				OnPropertyChanged("IsOfflineConnected");
				OnPropertyChanged("ConnectedServer");
				OnPropertyChanged("ConnectedEmail");

				return;
			});
		}

		#endregion

		#region Transactions

		public virtual Task<Transactions> TransactionList(int after, int limit = 100, bool core = true, string[] projects = null, string deviceId = null)
		{
			// Returned when the request fails, so callers get an empty list rather than an
			// exception.
			var result = new Transactions
			{
				All = new List<Transaction>()
			};

			return CaptureTask(ExecuteAndTransitionToOfflineOnError(() => {
				return SetupController(new TransactionsControllerV3()).List(after, limit, core, projects, deviceId);
			}, result));
		}

		/// <summary>
		/// Submit a transaction to the server
		/// </summary>
		/// <param name="transaction"></param>
		/// <returns>
		/// TransactionCreateResult with:
		/// Status ERROR:     Could not contact server
		/// Status Failed:    Server rejected due to invalid the format, or there is an existing transaction with the submitted ItemId
		/// Status Succeeded: Transaction successfully added
		/// </returns>
		public virtual Task<TransactionCreateResult> TransactionCreate(UnsubmittedTransaction transaction)
		{
			// The "ERROR" status is what the caller sees when the request throws.
			var result = new TransactionCreateResult
			{
				Status = "ERROR"
			};

			return CaptureTask(ExecuteAndTransitionToOfflineOnError(() => {
				return SetupController(new TransactionsControllerV3()).Create(transaction);
			}, result));
		}

		#endregion

		#region StoredFiles

		public Task<StoredFile> StoredFile(int id)
		{
			var result = new StoredFile();

			return CaptureTask(ExecuteAndTransitionToOfflineOnError(() => {
				return SetupController(new StoredFilesControllerV3()).Get(id);
			}, result));
		}

		public Task<StoredFile> StoredFileThumbnail(int id)
		{
			var result = new StoredFile();

			return CaptureTask(ExecuteAndTransitionToOfflineOnError(() => {
				return SetupController(new StoredFilesControllerV3()).GetThumbnail(id);
			}, result));
		}

		#endregion

		#region Insights

		public Task<Dictionary<string, string>> InsightsEmbed()
		{
			var result = new Dictionary<string, string>();

			return CaptureTask(ExecuteAndTransitionToOfflineOnError(() => {
				return SetupController(new InsightsControllerV3()).GetEmbed();
			}, result));
		}

		#endregion

		#region BaseForms

		public virtual Task<StoredFile> BaseFormGetPdf(int id)
		{
			var result = new StoredFile();

			return CaptureTask(ExecuteAndTransitionToOfflineOnError(() => {
				return SetupController(new BaseFormsControllerV3()).GetPdf(id);
			}, result));
		}

		#endregion

		#region Drawings

		public Task<StoredFile> DrawingGetDrawing(int id)
		{
			var result = new StoredFile();

			return CaptureTask(ExecuteAndTransitionToOfflineOnError(() => {
				return SetupController(new DrawingsControllerV3()).GetDrawing(id);
			}, result));
		}

		#endregion

		#region PunchLists

		public Task<StoredFile> PunchListGetPunchList(int id)
		{
			var result = new StoredFile();

			return CaptureTask(ExecuteAndTransitionToOfflineOnError(() => {
				return SetupController(new PunchListsControllerV3()).GetPunchList(id);
			}, result));
		}

		#endregion

		#region ApeUploads

		public Task<bool> Upload(string dataMd5, byte[] data)
		{
			// Any exception from the upload, including a server error string, turns into this
			// false.
			var result = false;

			return CaptureTask(ExecuteAndTransitionToOfflineOnError(() => {
				return SetupController(new ApeUploadsControllerV3()).Upload(dataMd5, data);
			}, result));
		}

		#endregion

		/// <summary>
		/// Downloads with its own HttpClient instead of a controller. It sends Basic auth built
		/// from Email:Password when no token is set, and a Bearer token otherwise. Exceptions here
		/// bypass the offline handling and reach the caller.
		/// </summary>
		public async Task<byte[]> GetStoredFileData(int storedFileId, Action<int> progressCallback = null) 
		{
			using (var httpClient = new HttpClient()) {
				httpClient.BaseAddress = GetBaseAddress();

				if (string.IsNullOrEmpty(AuthToken)) {
					var credentials = Convert.ToBase64String((Email + ":" + Password).ToUtf8Bytes());
					httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
				} else {
					httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + AuthToken);
				}

				httpClient.DefaultRequestHeaders.Add("Accept", "*/*");

				return await httpClient.GetByteArrayAsync(string.Format("stored_files/{0}", storedFileId), progressCallback);
			}
		}

		protected async Task<T> ExecuteAndTransitionToOfflineOnError<T>(Func<Task<T>> action, T @default)
		{
			try {
				return await action();
			} catch (LockoutException e) {
				Log.Debug().Submit(e);

				IsConnected = false;
				IsOfflineConnected = true;

				OnPropertyChanged("IsConnected");
				OnPropertyChanged("IsOfflineConnected");
			} catch (UnauthorizedAccessException e) {
				Log.Debug().Submit(e);

				IsUnauthorized = true;
				IsConnected = false;
				IsOfflineConnected = false;

				OnPropertyChanged("IsUnauthorized");
				OnPropertyChanged("IsConnected");
				OnPropertyChanged("IsOfflineConnected");
			} catch (Exception e) {
				// Errors are classified by searching the exception text, since only the message
				// carries status codes such as 502, 504 or 422.
				var estring = e.ToString();

				bool isTimeout = estring.Contains("timed out");
				isTimeout = isTimeout || estring.Contains("reset by peer");
				isTimeout = isTimeout || estring.Contains("System.Threading.Tasks.TaskCanceledException");
				isTimeout = isTimeout || e.Message.Contains("502");
				isTimeout = isTimeout || e.Message.Contains("504");

				if (isTimeout) {
					// Timeouts only grows here; Connect and OfflineConnect reset it to zero.
					Timeouts = Timeouts + 1;
				}

				
				// 422 just means that our data was wrong, so no need to change connectivity status in this case and to keep send some data
				var isApiError = e.Message.Contains("422"); 

				// Only a connected session drops to offline, and only for errors that are neither
				// 422 nor timeouts. For example, a 500 while connected sets IsOfflineConnected,
				// while a 504 only adds one to Timeouts.
				if (IsConnected && !isApiError && !isTimeout) {
					IsConnected = false;
					IsOfflineConnected = true;

					OnPropertyChanged("IsConnected");
					OnPropertyChanged("IsOfflineConnected");
				}

				// This only chooses the log level: network-level failures log at Debug and all
				// others at Warning.
				var isSoftFail = (
					isTimeout ||
					estring.Contains("The server name or address could not be resolved") ||
					estring.Contains("A connection with the server could not be established") ||
					estring.Contains("System.Threading.Tasks.TaskCanceledException") ||
					estring.Contains("ConnectFailure") ||
					estring.Contains("NameResolutionFailure") ||
					estring.Contains("SecureChannelFailure") ||
					estring.Contains("ReceiveFailure") ||
					estring.Contains("Network subsystem is down")
				);

				if (isSoftFail) {
					Log.Debug().Submit(e);
				} else {
					Log.Warning().Submit(e);
				}
			}

			return @default;
		}

		/// <summary>
		/// Reuses the given controller or creates one. Passing false for checkForWarnAndLockout
		/// leaves the header callbacks unset, so no lockout exception can come from headers.
		/// </summary>
		protected T SetupController<T>(T controller = null, bool checkForWarnAndLockout = true) where T : BaseControllerV3, new()
		{
			controller = controller ?? new T();

			controller.UseSSL = ShouldUseSSL;
			controller.Server = Server;
			controller.Email = Email;
			controller.Password = Password;
			controller.AuthToken = AuthToken;

			if (checkForWarnAndLockout) {
				controller.WarnHeaderReceivedCallback = WarnHeaderReceived;
				controller.LockoutHeaderReceivedCallback = LockoutHeaderReceived;
			}

			return controller;
		}

		/// <summary>
		/// Registers the task and attaches a continuation that removes it by Id when it finishes.
		/// It returns the same task so calls can chain on it.
		/// </summary>
		protected T CaptureTask<T>(T task) where T : Task
		{
			_runningTasks.Lock(() => {
				_runningTasks.Add(task);
			});

			task.ContinueWith(t => {
				return _runningTasks.Lock(() => {
					return _runningTasks.RemoveAll(item => item.Id == task.Id);
				});
			});

			return task;
		}

		/// <summary>
		/// A header version that parses to 0 always clears the warning. Otherwise the warning is on
		/// when the app's version number is at or below the header's, and PropertyChanged fires
		/// only on a change.
		/// </summary>
		protected virtual void WarnHeaderReceived(string version)
		{
			var settingsVersion = _settingsProvider.Version.VersionStringAsNumber();
			var headerVersion = version.VersionStringAsNumber();

			if (headerVersion != 0 && settingsVersion <= headerVersion) {
				if (IsWarn == false) {
					IsWarn = true;
					OnPropertyChanged("IsWarn");
				}
			} else {
				if (IsWarn == true) {
					IsWarn = false;
					OnPropertyChanged("IsWarn");
				}
			}
		}

		/// <summary>
		/// It uses the same comparison as WarnHeaderReceived. While locked out, every header throws
		/// LockoutException and aborts the request in progress, even when the flag was already set;
		/// the flag is saved only on a change.
		/// </summary>
		protected virtual void LockoutHeaderReceived(string version)
		{
			var settingsVersion = _settingsProvider.Version.VersionStringAsNumber();
			var headerVersion = version.VersionStringAsNumber();

			if (headerVersion != 0 && settingsVersion <= headerVersion) {
				if (IsLockedOut == false) {
					IsLockedOut = true;

					_settingsProvider.SetSetting(AppSetting.IsLockedOut, true);
					OnPropertyChanged("IsLockedOut");
				}

				throw new LockoutException();
			} else {
				if (IsLockedOut == true) {
					IsLockedOut = false;

					_settingsProvider.SetSetting(AppSetting.IsLockedOut, false);
					OnPropertyChanged("IsLockedOut");
				}
			}
		}

		/// <summary>
		/// Raised on whatever thread changed the state, which is often a task continuation.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
