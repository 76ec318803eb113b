/*
 * Implements IServerApi on top of the v2 controllers, sending transactions through the v3
 * transaction controller. It tracks connection state and reports changes through PropertyChanged.
 * Connect authenticates and applies the result. Each data call builds a fresh controller from the
 * stored server and credentials, is tracked by CaptureTask, and runs inside
 * ExecuteAndTransitionToOfflineOnError, which turns failures into a default value and moves the
 * state to offline or unauthorized. Warn and lockout version headers reach WarnHeaderReceived and
 * LockoutHeaderReceived through controller callbacks. A lockout is saved in settings and throws to
 * abort the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using RestSharp.Portable.Authenticators;
using VelteVik.Data.Api.v3;

namespace VelteVik.Data.Api.v2
{
	[Obsolete]
	public class ServerApiV2 : IServerApi, INotifyPropertyChanged
	{
		private ISettingsProvider _settingsProvider;

		/// <summary>
		/// Server and credentials from the latest Connect or OfflineConnect; SetupController and
		/// SetupControllerV3 copy them into each controller.
		/// </summary>
		protected string Server { get; set; }
		protected string Email { get; set; }
		protected string Password { get; set; }
		protected UserConnectResult UserConnectResult { get; private set; }

		public bool IsConnected { get; private set; }
		public bool IsOfflineConnected { get; private set; }

		public bool IsUnauthorized { get; private set; }

		public string ConnectedServer { get; private set; }
		public string ConnectedAuthToken => null;

		public string FileNameSafeConnectedServer => ConnectedServer?.ToSafeFileName();
		public string ConnectedEmail { get; private set; }

		public bool IsWarn { get; private set; }

		public bool IsLockedOut { get; private set; }
		
		public int Timeouts { get; private set; }

		public event PropertyChangedEventHandler PropertyChanged;
		private List<System.Threading.Tasks.Task> _runningTasks = new List<System.Threading.Tasks.Task>();
		
		public ServerApiV2(ISettingsProvider settingsProvider)
		{
			_settingsProvider = settingsProvider;

			// Lockout survives restarts: it is read back from the setting that
			// LockoutHeaderReceived writes.
			IsLockedOut = _settingsProvider.GetSetting<bool>(AppSetting.LockedOut);
		}

		public Task<UserConnectResult> Connect(string server, string email, string password)
		{
			// A null password reuses the one stored by an earlier Connect or OfflineConnect.
			password = password ?? Password;
			Server = server;
			Email = email;
			Password = password;
			// Authenticate catches every exception and maps it to Invalid or Offline, including a
			// LockoutException thrown by the header callback, so task.Result holds a value. The
			// last continuation returns the state that Connect(result) just stored.
			return CaptureTask(SetupController<UsersController>(null, true).Authenticate(email, password))
				.ContinueWith(task => { Connect(task.Result); })
				.ContinueWith(task => UserConnectResult);
		}

		public Task<bool> IsServerValid(string serverAddress)
		{
			throw new NotSupportedException();
		}

		public Task<SendMagicLinkResult> SendMagicLink(string email, string deviceName)
		{
			throw new NotSupportedException();
		}

		public Task<UserConnectResult> ConnectAuthToken(string server, string email, string authToken = null)
		{
			throw new NotSupportedException();
		}

		protected virtual void Connect(UserConnectResult result)
		{
			UserConnectResult = result;
			// IsUnauthorized is true only for Invalid. An Offline result keeps the server and
			// email of the previous connection, while Invalid and any other non-Valid result clear
			// them.
			IsConnected = result.ConnectResult == ConnectResult.Valid;
			IsOfflineConnected = false;
			IsUnauthorized = result.ConnectResult == ConnectResult.Invalid;
			ConnectedServer = IsConnected
				? Server
				: UserConnectResult.ConnectResult == ConnectResult.Offline
					? ConnectedServer
					: null;
			ConnectedEmail = IsConnected
				? Email
				: UserConnectResult.ConnectResult == ConnectResult.Offline
					? ConnectedEmail
					: null;
			Timeouts = 0;

			OnPropertyChanged(nameof(UserConnectResult));
			OnPropertyChanged(nameof(IsConnected));
			OnPropertyChanged(nameof(IsOfflineConnected));
			OnPropertyChanged(nameof(IsUnauthorized));
			OnPropertyChanged(nameof(ConnectedServer));
			OnPropertyChanged(nameof(ConnectedEmail));
		}

		/// <summary>
		/// Enters offline mode without contacting the server and records server and email as the
		/// connected ones.
		/// </summary>
		public void OfflineConnect(string server, string email, string password = null)
		{
			Server = server;
			Email = email;
			Password = password ?? Password;
			ConnectedServer = server;
			ConnectedEmail = email;
			IsConnected = false;
			IsOfflineConnected = true;
			Timeouts = 0;

			OnPropertyChanged(nameof(IsConnected));
			OnPropertyChanged(nameof(IsOfflineConnected));
			OnPropertyChanged(nameof(ConnectedServer));
			OnPropertyChanged(nameof(ConnectedEmail));
		}

		public Task Disconnect()
		{
			// State changes and PropertyChanged events run on a thread-pool thread, not on the
			// caller's thread.
			return Task.Run(() =>
			{
				IsConnected = false;
				IsOfflineConnected = false;
				ConnectedServer = null;
				ConnectedEmail = null;

				OnPropertyChanged(nameof(IsConnected));
				OnPropertyChanged(nameof(IsOfflineConnected));
				OnPropertyChanged(nameof(ConnectedServer));
				OnPropertyChanged(nameof(ConnectedEmail));
			});
		}

		public virtual Task<Transactions> TransactionList(
			int after,
			int limit = 100,
			bool core = true,
			string[] projects = null,
			string deviceId = null)
		{
			// Returned in place of an exception, so a failed call gives callers an empty All list.
			var defaultValue = new Transactions() {All = new List<Transaction>()};
			return CaptureTask(ExecuteAndTransitionToOfflineOnError(
				() =>
				{
					var controller = SetupControllerV3<TransactionsControllerV3>(null, true);
					return controller.List(after, limit, core, projects, deviceId);
				},
				defaultValue));
		}

		public Task<TransactionCreateResult> TransactionCreate(UnsubmittedTransaction transaction)
		{
			// Callers see Status "ERROR" when the create call throws.
			var defaultValue = new TransactionCreateResult {Status = "ERROR"};
			return CaptureTask(ExecuteAndTransitionToOfflineOnError(
				() =>
				{
					var controller = SetupControllerV3<TransactionsControllerV3>(null, true);
					return controller.Create(transaction);
				},
				defaultValue));
		}

		public Task<StoredFile> StoredFile(int id)
		{
			// File downloads use SetupController without callbacks, so warn and lockout headers
			// are not evaluated for them. On failure a new, empty StoredFile is returned.
			var defaultValue = new StoredFile();
			return CaptureTask(ExecuteAndTransitionToOfflineOnError(
				() =>
				{
					var controller = SetupController<StoredFilesController>();
					return controller.Get(id);
				},
				defaultValue));
		}

		public Task<StoredFile> StoredFileThumbnail(int id)
		{
			var defaultValue = new StoredFile();
			return CaptureTask(ExecuteAndTransitionToOfflineOnError(
				() =>
				{
					var controller = SetupController<StoredFilesController>();
					return controller.GetThumbnail(id);
				},
				defaultValue));
		}

		public virtual Task<StoredFile> BaseFormGetPdf(int id)
		{
			var defaultValue = new StoredFile();
			return CaptureTask(ExecuteAndTransitionToOfflineOnError(
				() =>
				{
					var controller = SetupController<BaseFormsController>();
					return controller.GetPdf(id);
				},
				defaultValue));
		}

		public Task<StoredFile> DrawingGetDrawing(int id)
		{
			var defaultValue = new StoredFile();
			return CaptureTask(ExecuteAndTransitionToOfflineOnError(
				() =>
				{
					var controller = SetupController<DrawingsController>();
					return controller.GetDrawing(id);
				},
				defaultValue));
		}

		public Task<StoredFile> PunchListGetPunchList(int id)
		{
			var defaultValue = new StoredFile();
			return CaptureTask(ExecuteAndTransitionToOfflineOnError(
				() =>
				{
					var controller = SetupController<PunchListsController>();
					return controller.GetPunchList(id);
				},
				defaultValue));
		}

        protected async Task<T> ExecuteAndTransitionToOfflineOnError<T>(
            Func<Task<T>> action, T @default)
		{
			try
			{
				return await action();
			}
			catch (LockoutException e)
			{
				Log.Debug("ExecuteAndTransitionToOfflineOnError").Submit(e);
				IsConnected = false;
				IsOfflineConnected = true;
				OnPropertyChanged(nameof(IsConnected));
				OnPropertyChanged(nameof(IsOfflineConnected));
				return @default;
			}
			catch (UnauthorizedAccessException e)
			{
				Log.Debug("ExecuteAndTransitionToOfflineOnError").Submit(e);
				IsUnauthorized = true;
				IsConnected = false;
				IsOfflineConnected = false;
				OnPropertyChanged(nameof(IsUnauthorized));
				OnPropertyChanged(nameof(IsConnected));
				OnPropertyChanged(nameof(IsOfflineConnected));
				return @default;
			}
			catch (Exception e)
			{
				// Timeouts are detected by text in the exception's full string, which also covers
				// inner exceptions, and each match increments Timeouts.
				var timeout = e.ToString().Contains("timed out");
				timeout = timeout || e.ToString().Contains("reset by peer");
				timeout = timeout || e.ToString().Contains("System.Threading.Tasks.TaskCanceledException");

				if (timeout)
				{
					Timeouts++;
				}

				// BaseController error messages start with the status code, e.g. "422 http error,
				// uri:...". Such a rejection, or a timeout, leaves the connection online.
				var except422 = e.Message.Contains(@"422");

				// Only an online client is switched to offline; a client that is already offline
				// or unauthorized stays as it is.
				if (IsConnected
					&& !except422
					&& !timeout)
				{
					IsConnected = false;
					IsOfflineConnected = true;
					OnPropertyChanged(nameof(IsConnected));
					OnPropertyChanged(nameof(IsOfflineConnected));
				}

				// Connection-level failures are logged at debug level and any other error as a
				// warning.
				if (timeout
					|| e.ToString().Contains("A connection with the server could not be established")
					|| e.ToString().Contains("System.Threading.Tasks.TaskCanceledException")
					|| e.ToString().Contains("ConnectFailure")
					|| e.ToString().Contains("NameResolutionFailure")
					|| e.ToString().Contains("SecureChannelFailure")
					|| e.ToString().Contains("ReceiveFailure"))
				{
					Log.Debug("ExecuteAndTransitionToOfflineOnError").Submit(e);
				}
				else
				{
					Log.Warning("ExecuteAndTransitionToOfflineOnError").Submit(e);
				}

				return @default;
			}
		}

		/// <summary>
		/// Builds a controller or reuses the one given, then copies server, credentials and the SSL
		/// choice into it. SSL is off only for the development host patterns. Callbacks are
		/// attached only when checkForWarnAndLockout is true, which defaults to false here.
		/// </summary>
		protected T SetupController<T>(T controller = null, bool checkForWarnAndLockout = false)
			where T : BaseController, new()
		{
			controller = controller ?? new T();
			controller.UseSSL = Server.DoesntEndWith("devserver.example") && Server.DoesntContain(".devserver.example:");
			controller.Server = Server;
			controller.Email = Email;
			controller.Password = Password;

			if (checkForWarnAndLockout)
			{
				controller.WarnHeaderReceivedCallback = WarnHeaderReceived;
				controller.LockoutHeaderReceivedCallback = LockoutHeaderReceived;
			}

			return controller;
		}

		/// <summary>
		/// Works like SetupController for v3 controllers, except that the warn and lockout
		/// callbacks are attached by default.
		/// </summary>
		protected T SetupControllerV3<T>(T controller = null, bool checkForWarnAndLockout = true)
			where T : BaseControllerV3, new()
		{
			controller = controller ?? new T();
			controller.UseSSL = Server.DoesntEndWith("devserver.example") && Server.DoesntContain(".devserver.example:");
			controller.Server = Server;
			controller.Email = Email;
			controller.Password = Password;

			if (checkForWarnAndLockout)
			{
				controller.WarnHeaderReceivedCallback = WarnHeaderReceived;
				controller.LockoutHeaderReceivedCallback = LockoutHeaderReceived;
			}

			return controller;
		}

		/// <summary>
		/// Adds the task to _runningTasks under a lock and removes it by Id once it completes in
		/// any state. The same task is returned so calls can be chained.
		/// </summary>
		protected T CaptureTask<T>(T task) where T : System.Threading.Tasks.Task
		{
			_runningTasks.Lock(() => _runningTasks.Add(task));
			task.ContinueWith(t => _runningTasks.Lock(() => _runningTasks.RemoveAll(item => item.Id == task.Id)));
			return task;
		}

		protected virtual void WarnHeaderReceived(string version)
		{
			// Both versions are reduced to numbers and compared, and a server value of 0 never
			// warns. Example: current 120 with header 130 gives 120 <= 130, so IsWarn turns true;
			// a header of 110 turns it false.
			var currentVersion = _settingsProvider.Version.VersionStringAsNumber();
			var serverVersion = version.VersionStringAsNumber();

			if (serverVersion != 0 && currentVersion <= serverVersion)
			{
				// PropertyChanged is raised only when IsWarn actually changes.
				if (!IsWarn)
				{
					IsWarn = true;
					OnPropertyChanged(nameof(IsWarn));
				}
			}
			else
			{
				if (IsWarn)
				{
					IsWarn = false;
					OnPropertyChanged(nameof(IsWarn));
				}
			}
		}

		protected virtual void LockoutHeaderReceived(string version)
		{
			var currentVersion = _settingsProvider.Version.VersionStringAsNumber();
			var serverVersion = version.VersionStringAsNumber();

			// Same rule as warn, but a match is saved to settings and always throws
			// LockoutException, even when already locked out. That aborts the request, and
			// ExecuteAndTransitionToOfflineOnError then returns the default and goes offline.
			if (serverVersion != 0 && currentVersion <= serverVersion)
			{
				if (!IsLockedOut)
				{
					IsLockedOut = true;
					_settingsProvider.SetSetting(AppSetting.LockedOut, true);
					OnPropertyChanged(nameof(IsLockedOut));
				}
				throw new LockoutException();
			}
			else
			{
				// A later response below the lockout version lifts the lockout and clears the
				// saved setting.
				if (IsLockedOut)
				{
					IsLockedOut = false;
					_settingsProvider.SetSetting(AppSetting.LockedOut, false);
					OnPropertyChanged(nameof(IsLockedOut));
				}
			}
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public Task<bool> Upload(string dataMd5, byte[] data)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Thrown by LockoutHeaderReceived. Being private, it is caught by type only in
		/// ExecuteAndTransitionToOfflineOnError.
		/// </summary>
		private class LockoutException : Exception
		{
			public LockoutException() : base("Lockout") {}
		}
	}
}
