/*
 * Runs the sign-in screen. It holds the server, email, password and token fields, works out
 * whether sign-in can start, and runs the connect-then-synchronize sequence against the server API
 * and the core state container. The constructor restores saved settings and, after an earlier
 * successful sign-in, posts Login automatically instead of waiting for input. Login connects by
 * token or password, saves settings, resets and repeatedly synchronizes the state container, and
 * moves to the shell only once the container holds the connected user and a full sync time. The
 * static token helpers either fill the visible login screen or write settings that trigger auto
 * sign-in on the next construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Threading.Tasks;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using Newtonsoft.Json;
using NodaTime;

namespace LorneRo.Shared.ViewModel
{
	public class LoginViewModel : ViewModelBase
	{
		private readonly IApp _app;
		private readonly IServerApi _serverApi;
		private readonly CoreStateContainer _coreStateContainer;
		/// <summary>
		/// Lower bound on how long the syncing message stays visible after a valid connection; the
		/// constructor defaults it to 2000 ms.
		/// </summary>
		private readonly TimeSpan _minimumDisplayTime;

		public List<ImagePagerItem> SplashViewPagerData => _splashViewPagerData;

		/// <summary>
		/// Static, so every instance shares the same four pager entries.
		/// </summary>
		private static List<ImagePagerItem> _splashViewPagerData = new List<ImagePagerItem>()
		{
			new ImagePagerItem()
			{
				Title = "Welcome to Gallatix",
				Caption = "Understand what's happening on site, instantly"
			},
			new ImagePagerItem()
			{
				Title = "Evidence everything",
				Caption = "Manage all paperwork, capture data intelligently, increase compliance and reduce safety issues"
			},
			new ImagePagerItem()
			{
				Title = "Make better decisions in the field",
				Caption = "Get answers with Site Assistant, save time with built in workflows, and facilitate collaboration with instant markups"
			},
			new ImagePagerItem()
			{
				Title = "Generate insights from robust intelligence",
				Caption = "Understand what's happening with instant reporting, take action immediately, and connect us to your world with an open API and 800+ integrations"
			}
		};

		public const string ApeSupportEmail = "support@vendor.example";

		private bool _requiresLogin;
		private bool _isBusy;
		private string _server;
		private string _email;
		private EncryptedString _password;
		private EncryptedString _loginAuthToken;
		private string _message;
		private bool _invalidPasswordResponseRecieved;
		/// <summary>
		/// Suffix list for AutoCompleteUrl; order matters because the first entry is the fallback
		/// for input without a dot, and the first prefix match wins.
		/// </summary>
		private static List<string> Domains = new List<string> { ".legacy.example", ".au.fieldforms.example", ".au.fieldforms-staging.example", ".au.fieldforms-develop.example", ".uk.fieldforms.example", ".uk.fieldforms-staging.example" };

		public static async Task LoginWithAuthUri(Uri responseUri)
		{
			// Only a non-blank auth_token parameter starts a sign-in; a URI without one is ignored
			// silently.
			var queryParams = responseUri.GetQueryParams();
			if (queryParams.ContainsKey("auth_token"))
			{
				var authToken = queryParams["auth_token"];
				if (!string.IsNullOrWhiteSpace(authToken))
				{
					// The method is static, so the app is taken from the container rather than
					// from an instance.
					await LoginWithAuthToken(Container.Get<IApp>(), authToken);
				}
			}
		}

		public static async Task LoginWithAuthToken(IApp app, string authToken)
		{
			// Only the second dot-separated segment is read and base64url-decoded into JSON; a
			// token without a dot makes the index throw.
			var tokenPayload = authToken.Split('.')[1].Base64UrlDecode();
			var payload = JsonConvert.DeserializeObject<LoginTokenPayload>(Encoding.UTF8.GetString(tokenPayload, 0, tokenPayload.Length));

			// When the login screen is showing, its fields are filled and Login runs at once;
			// otherwise the values are stored for the next LoginViewModel to pick up.
			if (app.ActiveRootFrame is LoginViewModel)
			{
				var loginViewModel = app.ActiveRootFrame as LoginViewModel;
				if (payload.HasUrl)
				{
					loginViewModel.Server = payload.Url;
				}
				loginViewModel.Email = payload.Email;
				loginViewModel.LoginAuthToken = new EncryptedString(authToken);
				await loginViewModel.Login();
			}
			else
			{
				if (payload.HasUrl)
				{
					app.SetSetting(AppSetting.LoginServer, payload.Url);
				}
				app.SetSetting(AppSetting.LoginEmail, payload.Email);
				app.SetSetting(AppSetting.LoginAuthToken, new EncryptedString(authToken));
				// Setting this flag true is what lets the constructor call Login automatically,
				// since the token setting is also filled.
				app.SetSetting(AppSetting.LoginHasBeenSuccessful, true);
			}
		}

		/// <summary>
		/// Set from outside; LoginUriForServer adds the email only when this is true and both
		/// stored values are non-blank.
		/// </summary>
		public bool ShouldUseStoredEmailAndServer { get; set; }

		public bool HasStoredEmailAndServer
		{
			get { return !string.IsNullOrWhiteSpace(Server) && !string.IsNullOrWhiteSpace(Email); }
		}

		public bool UseStoredEmailAndServer
		{
			get { return ShouldUseStoredEmailAndServer && HasStoredEmailAndServer; }
		}

		public string AccountName
		{
			// Yields an empty string when there is no app or no saved account name.
			get { return _app?.GetSetting<string>(AppSetting.LoginAccountName) ?? ""; }
		}

		public string Server
		{
			get { return _server; }
			set
			{
				// Equality guard avoids redundant notifications; a server change also re-raises
				// CanLogin and ShowForgottenPassword, which both read Server.
				if (value == _server) return;
				_server = value;
				OnPropertyChanged();
				OnPropertyChanged(nameof(CanLogin));
				OnPropertyChanged(nameof(ShowForgottenPassword));
			}
		}

		public string Email
		{
			get { return _email; }
			set
			{
				if (value == _email) return;
				_email = value;
				OnPropertyChanged();
				OnPropertyChanged(nameof(CanLogin));
			}
		}

		public EncryptedString Password
		{
			get { return _password; }
			// Unlike most setters here there is no equality guard, so every assignment raises both
			// notifications.
			set
			{
				_password = value;
				OnPropertyChanged();
				OnPropertyChanged(nameof(CanLogin));
			}
		}

		public EncryptedString LoginAuthToken
		{
			get { return _loginAuthToken; }
			set
			{
				_loginAuthToken = value;
				OnPropertyChanged();
			}
		}

		public string Message
		{
			get { return _message; }
			set
			{
				if (value == _message) return;
				_message = value;
				OnPropertyChanged();
			}
		}

		public bool RequiresLogin
		{
			get { return _requiresLogin; }
			set
			{
				if (value == _requiresLogin) return;
				_requiresLogin = value;
				OnPropertyChanged();
			}
		}

		[DependsOn(nameof(IsBusy))]
		public bool IsNotBusy => !IsBusy;

		public bool IsBusy
		{
			get { return _isBusy; }
			set
			{
				if (value == _isBusy) return;
				_isBusy = value;
				OnPropertyChanged();
				// CanLogin includes !IsBusy, so bindings on it must refresh whenever busy state
				// flips.
				OnPropertyChanged(nameof(CanLogin));
			}
		}

		public bool InvalidPasswordResponseRecieved
		{
			get { return _invalidPasswordResponseRecieved; }
			set
			{
				if (value == _invalidPasswordResponseRecieved) return;
				_invalidPasswordResponseRecieved = value;
				OnPropertyChanged();
				OnPropertyChanged(nameof(ShowForgottenPassword));
			}
		}
		public bool CanLogin
		{
			get
			{
				return !string.IsNullOrWhiteSpace(Server) &&
				 (Server.ToLowerInvariant().Split(new[] { "http://", "https://", "/" }, StringSplitOptions.RemoveEmptyEntries).Length != 0) &&
					!string.IsNullOrWhiteSpace(Email) &&
						Password.HasValue && !IsBusy;
			}
		}

		public bool ShowForgottenPassword
		{
			get { return !string.IsNullOrWhiteSpace(Server) && InvalidPasswordResponseRecieved; }
		}

		/// <summary>
		/// Fields map to JSON keys of the decoded token payload; this class reads only Email and
		/// Url.
		/// </summary>
		public class LoginTokenPayload
		{
			[JsonProperty("subdomain")]
			public string Subdomain;

			[JsonProperty("user_id")]
			public int UserId;

			[JsonProperty("email")]
			public string Email;

			[JsonProperty("url")]
			public string Url;

			public bool HasUrl => !string.IsNullOrWhiteSpace(Url);
		}

		public event EventHandler LoginSuccessful;

		public event EventHandler LoginStarting;

		public LoginViewModel(
			IApp app,
			IServerApi serverApi,
			CoreStateContainer coreStateContainer,
			TimeSpan? minimumDisplayTime = null
			)
		{
			_app = app;
			_serverApi = serverApi;
			_coreStateContainer = coreStateContainer;
			_minimumDisplayTime = minimumDisplayTime ?? TimeSpan.FromMilliseconds(2000);

			// These setters raise change notifications and update CanLogin before the auto sign-in
			// check below reads it.
			Server = _app.GetSetting<string>(AppSetting.LoginServer);
			Email = _app.GetSetting<string>(AppSetting.LoginEmail);
			Password = _app.GetSetting<EncryptedString>(AppSetting.LoginPassword);
			LoginAuthToken = _app.GetSetting<EncryptedString>(AppSetting.LoginAuthToken);
			// Auto sign-in needs complete credentials or a saved token, plus a recorded earlier
			// success; any other case falls through and shows the form.
			if (CanLogin || LoginAuthToken.HasValue)
			{
				if (_app.GetSetting<bool>(AppSetting.LoginHasBeenSuccessful))
				{
					IsBusy = true;
					// A constructor cannot await, so Login is posted to the app's synchronization
					// context; IsBusy is set first so the screen shows busy until that posted call
					// runs.
					app.SynchronizationContext.Post(
						async state => await Login(),
						null);
					return;
				}
			}
			RequiresLogin = true;
		}

		public async Task Login()
		{
			// Shows the busy indicator so user knows something is happening
			IsBusy = true;
			LoginStarting?.Invoke(this, EventArgs.Empty);

			// Tell the user what is happening
			Message = "Logging you in...";

			// Clean the server text just incase
			var server = Server?.ToLowerInvariant().Trim().Split(new[] { "http://", "https://", "/" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();

			// Make the email lower case too
			var email = Email?.ToLowerInvariant().Trim();

			// We should not be in this view model if we haven't lately entered an email and server so lets check they are
			if (server == null || email == null)
			{
				RequiresLogin = true;
				IsBusy = false;
				return;
			}

			UserConnectResult userConnectResult;
			// A held token takes precedence over the password.
			if (LoginAuthToken.HasValue)
			{
				userConnectResult = await _serverApi.ConnectAuthToken(server, email, LoginAuthToken.Value);
			}
			else
			{
				userConnectResult = await _serverApi.Connect(server, email, Password.Value);
			}

			// check if in offline mode
			if (userConnectResult.ConnectResult == ConnectResult.Offline && _app.GetSetting<bool>(AppSetting.LoginHasBeenSuccessful))
			{
				_serverApi.OfflineConnect(server, email, Password.Value);

				userConnectResult = new UserConnectResult
				{
					ConnectResult = ConnectResult.Valid,
					IntercomEnvironment = _app.GetSetting<string>(AppSetting.IntercomEnvironment),
					Uuid = _app.GetSetting<string>(AppSetting.AppUuid)
				};
			}

			switch (userConnectResult.ConnectResult)
			{
				// Connected well
				case ConnectResult.Valid:
				{
					// Connection was good
					Message = "Syncing";
					// Start time for the minimum-display wait at the end of this branch.
					var startSyncTime = DateTime.Now;

					// Save server and email settings
					_app.SetSetting(AppSetting.LoginServer, server);
					_app.SetSetting(AppSetting.LoginEmail, email);

					// Save password for future logins
					_app.SetSetting(AppSetting.LoginPassword, Password);

					// Mark logged in
					_app.SetSetting(AppSetting.LoginHasBeenSuccessful, true);

					// Save the login uri (so we can re-authenticate later
					if (LoginAuthToken.HasValue)
					{
						_app.SetSetting(AppSetting.LoginAuthToken, LoginAuthToken);
					}

					// Runs before the state container is reset and synchronized.
					MigrateIfNeeded(server);

					_coreStateContainer.Reset(_serverApi);
					// Status messages are sampled every 20 ms, marshalled to the app's context,
					// and the subscription is held on this view model under a fixed key.
					_coreStateContainer.ObserveProperty("StatusMessage")
						.Sample(TimeSpan.FromMilliseconds(20))
						.ObserveOn(_app.SynchronizationContext)
						.Subscribe(args =>
						{
							Message = _coreStateContainer.StatusMessage;
						})
						.SwapAndHoldDisposable(this, "CoreStateContainerStatusMessage");

					// This call to synchronize our state returns a task that is running in the background
					// so should not block the UI. Though to be careful it is wrapped in a Task.Run to
					// ensure the UI is not blocked.
					await Task.Run(() =>
					{
						_coreStateContainer.Synchronize();
					});

					// it can take time for our full state to catchup so attempt several times
					var attempts = 0;
					// With attempts starting at 0 and the test attempts <= 5, there are up to six
					// extra Synchronize calls, each after a 100 ms delay.
					while (!IsStateContainerSyncGood(_coreStateContainer, _serverApi) && attempts <= 5)
					{
						await Task.Delay(100)
						.ContinueWith((task) =>
						{
							_coreStateContainer.Synchronize();
						});
						attempts++;
					}

					// The settings saved above stay in place; only the screen returns to the form
					// with an error.
					if (!IsStateContainerSyncGood(_coreStateContainer, _serverApi))
					{
						Log.Warning().Submit(new { Event = "LoginStateContainerSyncNotGood", _serverApi.ConnectedEmail, _serverApi.Timeouts });
						InvalidPasswordResponseRecieved = false;
						RequiresLogin = true;
						Message = "Syncing error please try again";
						break;
					}

					// Save the account name so we can display it in the public login view
					var connectedUser = _coreStateContainer.GetUserFromEmail(email);
					// When no user matches, null is stored and AccountName later reads as an empty
					// string.
					_app.SetSetting(AppSetting.LoginAccountName, connectedUser?.Name);

					// Save the intercom environment for this user
					_app.SetSetting(AppSetting.IntercomEnvironment, userConnectResult.IntercomEnvironment);
					_app.SetSetting(AppSetting.AppUuid, userConnectResult.Uuid);

					// Tell the application of the successful login
					LoginSuccessful?.Invoke(this, EventArgs.Empty);

					// Wait for a minimum amount of time before moving on to the home view
					var elapsedTime = DateTime.Now - startSyncTime;
					// For example, with the default 2000 ms and a 500 ms sync, Login waits a
					// further 1500 ms before navigating.
					if (elapsedTime < _minimumDisplayTime)
					{
						await Task.Delay(_minimumDisplayTime - elapsedTime);
					}

					// As the login is now successful go to our main page.
					_app.NavigateRootFrame<ShellViewModel>();
					break;
				}
				// Wrong password
				case ConnectResult.Invalid:
				{
					// Connection failed because of invalid password
					_app.SetSetting(AppSetting.LoginPassword, default(EncryptedString)); // Clear password
					_app.SetSetting(AppSetting.LoginAuthToken, default(EncryptedString)); // Clear session
					// Clearing this stops both constructor auto sign-in and the offline fallback
					// above.
					_app.SetSetting(AppSetting.LoginHasBeenSuccessful, false); // Needed for offline login
					InvalidPasswordResponseRecieved = true;
					RequiresLogin = true;
					Message = "Wrong email or password";
					break;
				}
				// Connection offline or error
				case ConnectResult.Offline:
				{
					// Connection failed offline error
					RequiresLogin = true;
					InvalidPasswordResponseRecieved = false;
					Message = "Offline or server does not exist";
					break;
				}
				case ConnectResult.Lockout:
				{
					// Connection Failed Client to old
					RequiresLogin = true;
					InvalidPasswordResponseRecieved = false;
					Message = "Your client is too old to connect to this server. Please update it.";
					break;
				}
			}

			// Every path that gets past the early return clears the busy state here.
			IsBusy = false;
		}

		/// <summary>
		/// For a server containing the regional marker, derives the older name by swapping that
		/// marker, renames stored files from the old name to the new one, and repoints subscribed
		/// projects still on the old server. Settings are written back only when at least one
		/// project matched.
		/// </summary>
		void MigrateIfNeeded(string server)
		{
			var serverLower = server.ToLowerInvariant();
			if (serverLower.Contains("au.fieldforms"))
			{
				var oldServer = serverLower.Replace("au.fieldforms", "legacy");
				FileIO.RenameFiles(oldServer, serverLower);

				var subscribedProjects = _app.GetSetting<List<SubscribedProject>>(AppSetting.SubscribedProjects) ?? new List<SubscribedProject>();
				if (subscribedProjects.Any(item => item.Server == oldServer))
				{
					foreach (var project in subscribedProjects)
					{
						if (project.Server == oldServer)
						{
							project.Server = serverLower;
						}
					}
					_app.SetSetting(AppSetting.SubscribedProjects, subscribedProjects);
				}
			}
		}

		/// <summary>
		/// Good means the API's connected email resolves to a user in the container and a full sync
		/// time has been recorded.
		/// </summary>
		protected bool IsStateContainerSyncGood(CoreStateContainer core, IServerApi serverApi)
		{
			var userExists = core.GetUserFromEmail(serverApi.ConnectedEmail) != null;
			return userExists && core.LastFullSync.HasValue;
		}

		/// <summary>
		/// Returns only the missing tail of a suffix. Text from the first dot onward must be a
		/// prefix of a list entry; for example "x.au" gives ".au", whose first matching entry is
		/// the second one, so the rest of that entry after ".au" is returned. No match returns an
		/// empty string.
		/// </summary>
		public string AutoCompleteUrl(string url)
		{
			url = url.Trim();
			var domainIndex = url.IndexOf(".");
			if (domainIndex == -1)
			{
				return Domains.First();
			}
			else
			{
				var domain = url.Substring(domainIndex);

				foreach (var d in Domains)
				{
					if (d.StartsWith(domain))
					{
						return d.Substring(domain.Length);
					}
				}
			}

			return "";

		}

		public Uri NormalizeServerUrl(string nameOrUrl)
		{
			if (string.IsNullOrWhiteSpace(nameOrUrl)) return null;
			nameOrUrl = nameOrUrl.Trim();
			// The autocomplete runs before the scheme check, so for input that already has a
			// scheme the first dot may lie inside the host.
			nameOrUrl = nameOrUrl + AutoCompleteUrl(nameOrUrl);
			if (!nameOrUrl.StartsWith("https://") && !nameOrUrl.StartsWith("http://"))
			{
				nameOrUrl = "https://" + nameOrUrl;
			}
			// Any failure from the Uri constructor becomes null, the same as blank input.
			try
			{
				return new Uri(nameOrUrl);
			}
			catch
			{
				return null;
			}
		}

		public Uri LoginUriForServer(Uri serverUri)
		{
			// Only the host is kept; the scheme, port and path of the input are replaced by https
			// and /signin.
			var builder = new UriBuilder("https://" + serverUri.Host + "/signin");
			var queryParams = new Dictionary<string, string>
			{
				{ "app_uri", "ape://app.login" }
			};
			if (UseStoredEmailAndServer)
			{
				queryParams["email"] = Email;
			}
			// app_uri is always sent; the email is added only when stored values are in use.
			// Values are escaped, keys are not.
			builder.Query = string.Join("&", queryParams.Keys.Select(k => k + "=" + Uri.EscapeDataString(queryParams[k])));
			return builder.Uri;
		}

		public void ForgottenPassword()
		{
			// Built from the raw Server text rather than the normalized form; a null Email makes
			// EscapeDataString throw.
			_app.LaunchUrl($"{Server}/password_resets/new?email={Uri.EscapeDataString(Email)}");
		}

		public async Task<SendMagicLinkResult> RequestMagicLink(string email)
		{
			if (!_app.IsInternetAvailable)
			{
				await _app.ShowMessage(new AppMessage
				{
					Title = "No Internet",
					Text = "You need to be connected to the internet to log in to LorneRo"
				});
				return new SendMagicLinkResult { Ok = false, Errors = new[] { "Offline" } };
			}

			// Base servers queried in parallel; emails in the listed domains add three more.
			var servers = new List<string> { "app.au.fieldforms.example", "app.uk.fieldforms.example" };

			if (email.EndsWith("@vendor.example") || email.EndsWith("@legacy.example") || email.EndsWith("@parent-company.example"))
			{
				servers.Add("app.au.fieldforms-develop.example");
				servers.Add("app.au.fieldforms-staging.example");
				servers.Add("app.uk.fieldforms-staging.example");
			}

			// Device name is the last '|'-separated part of the platform info followed by "
			// Device".
			var deviceName = _app.PlatformInfo.SplitAndTrim('|').LastOrDefault() + " Device";
			var serverResults = await Task.WhenAll(servers.Select(async server =>
			{
				try
				{
					// Email and server travel together in one argument, separated by a space.
					return await _serverApi.SendMagicLink(email + " " + server, deviceName);
				}
				catch (Exception)
				{
					// A throwing server becomes a failed result with default matches, so one
					// failure cannot fault the WhenAll.
					return new SendMagicLinkResult { Ok = false };
				}
			}));

			var result = new SendMagicLinkResult
			{
				Ok = true,
				Matches = serverResults.Sum(r => r.Matches)
			};

			// Success means at least one server reported matches. For example, if one of two
			// servers throws and the other reports zero, the error message is shown; if all
			// respond with zero, the unknown-email message is shown.
			if (result.Matches == 0)
			{
				result.Ok = false;
				if (serverResults.Where(r => !r.Ok).Count() > 0)
				{
					await _app.ShowMessage(new AppMessage
					{
						Title = "Error",
						Text = "Could not send magic link"
					});
				}
				else
				{
					await _app.ShowMessage(new AppMessage
					{
						Title = "Unknown Email",
						Text = "Sorry, we couldn't find any LorneRo accounts for that email address"
					});
				}
			}

			return result;
		}

		public async Task<bool> IsServerValid(Uri serverUri)
		{
			if (!_app.IsInternetAvailable)
			{
				await _app.ShowMessage(new AppMessage
				{
					Title = "No Internet",
					Text = "You need to be connected to the internet to log in to LorneRo"
				});
				return false;
			}

			// The API's answer is returned as is; a message is shown only when the server is
			// rejected or the device is offline.
			var result = await _serverApi.IsServerValid(serverUri.ToString());
			if (!result)
			{
				await _app.ShowMessage(new AppMessage
				{
					Title = "Couldn't log in",
					Text = "Sorry, that doesn't look like a LorneRo server"
				});
			}

			return result;
		}
	}
}
