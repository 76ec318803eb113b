// The start program: a plain console program doing the Android system's part for the app, no more.
// It reads the app's AndroidManifest.xml, creates the Application context and the launcher activity
// (the manifest's MAIN/LAUNCHER intent filter names it; its type is in the app assembly), runs
// OnCreate/OnResume on the one UI thread of the host stand-in (stubs/Mono.Android), and later delivers
// what Android would: a VIEW intent (the auth_token sign-in link) to OnNewIntent, activity results,
// permission answers, the back key. A person drives the device from the terminal, one command a line.
// Usage: AndroidHost [AndroidManifest.xml] [app assembly .dll]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Speech;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Navigation;

namespace AndroidHost
{
    /// <summary>
    /// Plays the device and the system for the app from a terminal. Main loads the manifest, finds
    /// the launcher activity's type by reflection, registers the app's resources and starts the
    /// activity on the main thread. After that, Run dispatches each input line, the main thread is
    /// waited idle, and Report prints what the app did meanwhile, using the counters in the static
    /// fields to skip what was already shown. Screen, Tap, TypeInto and Menu read and drive the
    /// view tree on the main thread through OnMain. Fetch and Script meet through the answers
    /// dictionary, which Fetch waits on 60 seconds at a time.
    /// </summary>
    static class Program
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        const string Help = "commands: screen (or an empty line) | tap <id or text> | type <id> <text> | menu <item id or title, or parent > item> | back | open <link> | link <url> | pick [file ...] | fetch <method> <url> [body] | page | notify <json> | gps <latitude> <longitude> [accuracy] | speak <text> [confidence] | speech-error <code or name> | quit";

        static Activity activity;
        static string package;
        static List<(string Scheme, string Host)> viewFilters;
        static readonly Dictionary<WebView, string> pages = new Dictionary<WebView, string>();
        static readonly Dictionary<int, string> answers = new Dictionary<int, string>();
        static readonly List<string> ran = new List<string>();
        static Timer gps;
        static int fetchId, toastsSeen, startedSeen, crashesSeen, javaSeen, answered, eventsSeen, errorsSeen, noticesSeen;
        static string userSeen;

        static int Main(string[] args)
        {
            var manifestPath = Path.GetFullPath(args.Length > 0 ? args[0] : FindManifest());
            var manifest = XElement.Load(manifestPath);
            package = (string)manifest.Attribute("package");
            var launcher = manifest.Descendants("activity").First(a => a.Elements("intent-filter").Any(f =>
                Names(f, "action").Contains(Intent.ActionMain) && Names(f, "category").Contains(Intent.CategoryLauncher)));
            var name = Attr(launcher, "name");
            if (name.StartsWith(".")) name = package + name;
            viewFilters = launcher.Elements("intent-filter").Where(f => Names(f, "action").Contains(Intent.ActionView))
                .SelectMany(f => f.Elements("data")).Select(d => (Attr(d, "scheme"), Attr(d, "host"))).ToList();
            var type = FindType(name, args.Length > 1 ? args[1] : null) ?? throw new TypeLoadException($"{name} (the launcher activity) is in no assembly here");

            Android.Content.Res.Resources.RegisterApp(Types(type.Assembly).FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null),
                Path.Combine(Path.GetDirectoryName(manifestPath), "Resources"));
            WebView.ScriptEngine = Script;
            // Every permission request is granted at once and only printed; on Android the person
            // answers the system's dialog and may deny it.
            Instrumentation.PermissionPrompt = permission => { Console.WriteLine($"(the app asks for {permission}: allowed)"); return true; };
            // the app's private files (Xamarin's SpecialFolder.Personal), which a device has before the app starts
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            Instrumentation.RunOnMainSync(() => _ = Application.Context);
            activity = (Activity)typeof(Instrumentation).GetMethod(nameof(Instrumentation.StartActivitySync)).MakeGenericMethod(type).Invoke(null, new object[] { null, null });
            Console.WriteLine($"{package}: {name} started\n{Help}");

            Console.Write("> ");
            for (string line; (line = Console.ReadLine()) != null; Console.Write("> "))
            {
                var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                var command = words.Length > 0 ? words[0] : "screen";
                var rest = words.Length > 1 ? words[1].Trim() : "";
                if (command == "quit") break;
                try { Run(command, rest); }
                catch (Exception e) { Console.WriteLine("error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message); }
                Instrumentation.WaitForIdleSync();
                Report();
            }
            Environment.Exit(0);
            return 0;
        }

        static void Run(string command, string rest)
        {
            switch (command)
            {
                case "screen": Console.Write(OnMain(Screen)); break;
                case "tap": Console.WriteLine(OnMain(() => Tap(rest))); break;
                case "type":
                    var parts = rest.Split(' ', 2);
                    Console.WriteLine(OnMain(() => TypeInto(parts[0], parts.Length > 1 ? parts[1] : "")));
                    break;
                case "menu": Console.WriteLine(OnMain(() => Menu(rest))); break;
                // The back key goes straight to the activity's OnBackPressed; on Android it is
                // dispatched as a key event to the focused window first, so a showing dialog would
                // take it.
                case "back": Instrumentation.RunOnMainSync(activity.OnBackPressed); break;
                case "open": Open(rest); break;
                case "link": Console.WriteLine(Page().FollowLink(rest) ? "the app kept the page from loading " + rest : "the page loaded " + rest); break;
                case "pick": Pick(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
                case "fetch": Fetch(rest.Split(' ', 3)); break;
                case "page": Console.WriteLine(PageBody()); break;
                case "notify": Page().ConsoleLog("ApeHostNotification:" + rest); break;
                case "gps": Gps(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
                case "speak": Speak(rest); break;
                case "speech-error": Listening().DeliverError(Enum.Parse<SpeechRecognizerError>(rest, true)); break;
                default: Console.WriteLine(Help); break;
            }
        }

        // ---- the app and its manifest ----

        static string FindManifest()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var path = Path.Combine(dir.FullName, "LorneRo.Andriod", "AndroidManifest.xml");
                    if (File.Exists(path)) return path;
                }
            throw new FileNotFoundException("LorneRo.Andriod/AndroidManifest.xml not found; name it: AndroidHost <manifest> [app.dll]");
        }

        static string Attr(XElement e, string name) => (string)e.Attribute(XName.Get(name, AndroidNs));
        static IEnumerable<string> Names(XElement filter, string element) => filter.Elements(element).Select(e => Attr(e, "name"));

        static Type FindType(string name, string assemblyPath)
        {
            var files = assemblyPath != null ? new[] { Path.GetFullPath(assemblyPath) } : Directory.GetFiles(AppContext.BaseDirectory, "*.dll");
            foreach (var file in files)
            {
                Assembly assembly;
                try { assembly = Assembly.LoadFrom(file); } catch (BadImageFormatException) { continue; }
                var type = assembly.GetType(name);
                if (type != null) return type;
            }
            return null;
        }

        static Type[] Types(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        static T OnMain<T>(Func<T> f)
        {
            T result = default;
            Instrumentation.RunOnMainSync(() => result = f());
            return result;
        }

        // what the app did on its own since the last command
        static void Report()
        {
            lock (Instrumentation.ShownToasts)
                foreach (var toast in Instrumentation.ShownToasts.Skip(toastsSeen).ToList()) { toastsSeen++; Console.WriteLine("toast: " + toast); }
            lock (Instrumentation.StartedActivities)
                foreach (var s in Instrumentation.StartedActivities.Skip(startedSeen).ToList())
                {
                    startedSeen++;
                    Console.WriteLine($"the app opened {s.Component?.PackageName}: {s.Intent}" + (s.RequestCode >= 0 ? " (it waits for a result: pick [file ...])" : ""));
                }
            foreach (var call in Android.Runtime.JavaVM.Calls.Skip(javaSeen).ToList()) { javaSeen++; Console.WriteLine("java side (vendor SDK) called: " + call); }
            // what the app reported to AppCenter and Airbrake (the stand-ins record it and send nothing)
            if (Microsoft.AppCenter.AppCenter.UserId != userSeen) Console.WriteLine("AppCenter user id: " + (userSeen = Microsoft.AppCenter.AppCenter.UserId));
            var events = Microsoft.AppCenter.Analytics.Analytics.Events.Skip(eventsSeen).ToList();
            eventsSeen += events.Count;
            if (events.Count > 0) Console.WriteLine("AppCenter events: " + string.Join(", ", events.GroupBy(e => e.Key).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
            foreach (var e in Microsoft.AppCenter.Crashes.Crashes.Errors.Skip(errorsSeen).ToList()) { errorsSeen++; Console.WriteLine($"AppCenter error: {e.GetType().Name}: {e.Message}"); }
            foreach (var n in Sharpbrake.Client.AirbrakeNotifier.Sent.Skip(noticesSeen).ToList()) { noticesSeen++; Console.WriteLine($"Airbrake notice ({n.Context.Severity}): {n.Message} ({n.Params?.Count ?? 0} params)"); }
            // what the app handed the page's script (other than the page it loads and the answers to its fetches), long ones cut
            lock (ran)
            {
                foreach (var script in ran) Console.WriteLine("the app ran in the page: " + (script.Length > 300 ? script.Substring(0, 300) + "..." : script));
                ran.Clear();
            }
            // answers to fetches that came after their wait
            lock (answers)
                foreach (var id in answers.Keys.OrderBy(id => id).ToList()) { Console.WriteLine($"late answer to fetch {id}:"); PrintAnswer(answers[id]); answers.Remove(id); }
            lock (Instrumentation.UncaughtExceptions)
                foreach (var e in Instrumentation.UncaughtExceptions.Skip(crashesSeen).ToList()) { crashesSeen++; Console.WriteLine("app crashed: " + e.Message); }
        }

        // ---- the screen ----

        static string Name(View v)
        {
            try { return v.Id > 0 ? v.Context.Resources.GetResourceEntryName(v.Id) : null; }
            catch (Android.Content.Res.Resources.NotFoundException) { return null; }
        }

        static string ItemName(IMenuItem item)
        {
            try { return item.ItemId > 0 ? activity.Resources.GetResourceEntryName(item.ItemId) : null; }
            catch (Android.Content.Res.Resources.NotFoundException) { return null; }
        }

        // the views a person sees: visible ones, and of a pager only its current page
        static IEnumerable<View> Visible(View v)
        {
            if (v.Visibility != ViewStates.Visible) yield break;
            yield return v;
            if (v is not ViewGroup g) yield break;
            for (var i = 0; i < g.ChildCount; i++)
                if (!(g is ViewPager pager && pager.Adapter != null && !IsCurrentPage(pager, g.GetChildAt(i))))
                    foreach (var c in Visible(g.GetChildAt(i))) yield return c;
        }

        static bool IsCurrentPage(ViewPager pager, View child) =>
            ((IEnumerable<(int Position, Java.Lang.Object Object)>)typeof(ViewPager).GetField("items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pager))
                .Any(item => item.Position == pager.CurrentItem && pager.Adapter.IsViewFromObject(child, item.Object));

        static List<Dialog> Dialogs()
        {
            lock (Instrumentation.ShownDialogs) return Instrumentation.ShownDialogs.Where(d => d.IsShowing).Reverse().ToList();
        }

        static IEnumerable<View> Views() =>
            Dialogs().Where(d => d.ContentView != null).SelectMany(d => Visible(d.ContentView)).Concat(Visible(activity.Window.DecorView));

        static WebView OpenWebView() => Views().OfType<WebView>().LastOrDefault(w => w.Url != null && w.WebChromeClient != null);

        static IEnumerable<IMenuItem> Items(IMenu menu) =>
            menu == null ? Enumerable.Empty<IMenuItem>() : Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(i => i.IsVisible)
                .SelectMany(i => new[] { i }.Concat(i.HasSubMenu ? Items(i.SubMenu) : Enumerable.Empty<IMenuItem>()));

        static IEnumerable<IMenuItem> MenuItems() =>
            Items(activity.OptionsMenu).Concat(Views().OfType<NavigationView>().SelectMany(n => Items(n.Menu)));

        static string Screen()
        {
            var s = new StringBuilder();
            var title = (activity as AndroidX.AppCompat.App.AppCompatActivity)?.SupportActionBar?.Title;
            if (title != null) s.AppendLine("title: " + title);
            foreach (var d in Dialogs())
            {
                s.Append("dialog: " + d.Title);
                if (d is AlertDialog a)
                    s.Append(" | " + a.Message + " " + string.Concat(new[] { -1, -3, -2 }.Select(a.GetButton).Where(b => b != null).Select(b => $" [{b.Text}]")));
                s.AppendLine();
            }
            foreach (var v in Views())
            {
                var name = Name(v);
                var text = (v as TextView)?.Text;
                var hint = (v as EditText)?.Hint;
                if (name == null && string.IsNullOrEmpty(text)) continue;
                s.Append($"{name ?? "-"} {v.GetType().Name}");
                if (!string.IsNullOrEmpty(text)) s.Append($" \"{text}\"");
                if (!string.IsNullOrEmpty(hint)) s.Append($" (hint: {hint})");
                if (!v.Enabled) s.Append(" (disabled)");
                s.AppendLine();
            }
            var web = OpenWebView();
            if (web != null)
                lock (pages) s.AppendLine($"open WebView {Name(web)}: {web.Url}" + (pages.TryGetValue(web, out var page) ? " page " + page : ""));
            var items = MenuItems().Select(i => ItemName(i) is string n ? $"{n} \"{i.Title}\"" : $"\"{i.Title}\"").ToList();
            if (items.Count > 0) s.AppendLine("menu: " + string.Join(", ", items));
            return s.ToString();
        }

        // ---- input ----

        static View Find(string idOrText) =>
            Views().FirstOrDefault(v => Name(v) == idOrText) ?? Views().LastOrDefault(v => (v as TextView)?.Text == idOrText)
            ?? throw new ArgumentException($"no view {idOrText} on the screen");

        static string Tap(string idOrText)
        {
            var button = Dialogs().OfType<AlertDialog>().SelectMany(a => new[] { -1, -3, -2 }.Select(a.GetButton)).FirstOrDefault(b => b?.Text == idOrText);
            // the tap goes to the innermost view that takes it: a list row, a clickable view, the toolbar's navigation button
            for (var v = button ?? Find(idOrText); v != null; v = v.Parent as View)
            {
                if (v.Parent is AdapterView list) return list.PerformItemClick(v, list.IndexOfChild(v), list.IndexOfChild(v)) ? "tapped row " + list.IndexOfChild(v) : "row not tappable";
                if ((v as AndroidX.AppCompat.Widget.Toolbar)?.PerformNavigationClick() == true || (v.Enabled && (v.PerformClick() || Touch(v)))) return "tapped " + (Name(v) ?? idOrText);
            }
            return "nothing takes the tap";
        }

        // a finger down and up on the spot, for a view that watches its touches (a gesture detector) rather than clicks
        static bool Touch(View v)
        {
            var time = Environment.TickCount64;
            var down = v.DispatchTouchEvent(MotionEvent.Obtain(time, time, MotionEventActions.Down, 0, 0, 0));
            return v.DispatchTouchEvent(MotionEvent.Obtain(time, time + 100, MotionEventActions.Up, 0, 0, 0)) || down;
        }

        static string TypeInto(string id, string text)
        {
            var view = Find(id);
            view.RequestFocus();
            if (view is SearchView search) search.SetQuery(text, false);
            else ((TextView)view).Text = text;
            return $"{id} = \"{text}\"";
        }

        static string Menu(string idOrTitle)
        {
            Func<string, Func<IMenuItem, bool>> named = name => i => ItemName(i) == name || string.Equals(i.Title?.Trim(), name, StringComparison.OrdinalIgnoreCase);
            // "parent > item": the item of that submenu
            var path = idOrTitle.Split(" > ", 2);
            // else the app bar's own items first: a submenu's item of the same title shows only once its parent is opened
            var bar = activity.OptionsMenu == null ? Enumerable.Empty<IMenuItem>() : Enumerable.Range(0, activity.OptionsMenu.Size()).Select(activity.OptionsMenu.GetItem);
            var item = (path.Length == 2 ? Items(MenuItems().FirstOrDefault(named(path[0]))?.SubMenu).FirstOrDefault(named(path[1]))
                : bar.Where(i => i.IsVisible).FirstOrDefault(named(idOrTitle)) ?? MenuItems().FirstOrDefault(named(idOrTitle)))
                ?? throw new ArgumentException($"no menu item {idOrTitle}");
            return HostInput.Tap(item) ? "chose " + item.Title : item.Title + " did nothing";
        }

        // a link the person opens: the app's activity takes it when its VIEW filter matches, as Android routes it
        static void Open(string link)
        {
            var uri = Android.Net.Uri.Parse(link);
            // Only the scheme is compared, plus the host where the data element names one, and
            // each data element counts as its own scheme and host pair; Android's intent matching
            // also checks a filter's paths and categories, and it merges the data elements of one
            // filter.
            if (!viewFilters.Any(f => f.Scheme == uri.Scheme && (f.Host == null || f.Host == uri.Host)))
            {
                Console.WriteLine($"{package} does not take {link} (a browser would open it)");
                return;
            }
            Instrumentation.CallActivityOnNewIntent(activity, new Intent(Intent.ActionView, uri));
            Console.WriteLine("opened in " + activity.GetType().Name);
        }

        // the other app (chooser, camera, files) the app opened for a result answers: the files the person picked, or none (cancelled)
        static void Pick(string[] files)
        {
            Instrumentation.StartedActivity started;
            lock (Instrumentation.StartedActivities)
                started = Instrumentation.StartedActivities.Where(s => s.RequestCode >= 0).Skip(answered).FirstOrDefault();
            if (started == null) { Console.WriteLine("the app waits for no result"); return; }
            answered++;
            // as content:// links of the files app's provider, as Android's chooser hands them (the ContentResolver reads their type and stream)
            var uris = files.Select(f => AndroidX.Core.Content.FileProvider.GetUriForFile(activity, "com.android.externalstorage.documents", new Java.IO.File(Path.GetFullPath(f)))).ToArray();
            // the picker hands its result with a read grant on the picked files, as Android's do
            var data = uris.Length == 0 ? null : new Intent { Data = uris[0], ClipData = uris.Length > 1 ? new ClipData(uris) : null, Flags = ActivityFlags.GrantReadUriPermission };
            Instrumentation.SendResult(started, uris.Length == 0 ? Result.Canceled : Result.Ok, data);
            Console.WriteLine(uris.Length == 0 ? "cancelled" : $"picked {uris.Length} file(s)");
        }

        // ---- the open page's requests (ApeFetchServer through the WebView's chrome client) and notifications (ApeHostNotification) ----

        static WebView Page() => OnMain(OpenWebView) ?? throw new InvalidOperationException("no WebView is open");

        static void Fetch(string[] words)
        {
            if (words.Length < 2) throw new ArgumentException("fetch <method> <url> [body]");
            var web = Page();
            var id = Interlocked.Increment(ref fetchId);
            var method = char.ToUpperInvariant(words[0][0]) + words[0].Substring(1).ToLowerInvariant();
            var request = JsonSerializer.Serialize(new { fetchId = id, url = words[1], options = new { method, body = words.Length > 2 ? words[2] : null } });
            web.ConsoleLog($"ApeFetchServer[{id}]:{request}");
            string answer;
            lock (answers)
            {
                while (!answers.TryGetValue(id, out answer))
                    if (!Monitor.Wait(answers, TimeSpan.FromSeconds(60))) { Console.WriteLine($"no answer within 60 s (fetch {id}; printed when it comes, after a command)"); return; }
                answers.Remove(id);
            }
            PrintAnswer(answer);
        }

        static void PrintAnswer(string answer)
        {
            using var json = JsonDocument.Parse(answer);
            foreach (var p in json.RootElement.EnumerateObject().Where(p => p.Name != "result" && p.Name != "binaryResult"))
                Console.WriteLine($"{p.Name}: {p.Value}");
            if (json.RootElement.TryGetProperty("result", out var result) && result.ValueKind == JsonValueKind.String) Console.WriteLine(result.GetString());
            if (json.RootElement.TryGetProperty("binaryResult", out var binary) && binary.ValueKind == JsonValueKind.String)
            {
                var bytes = binary.GetBytesFromBase64();
                Console.WriteLine($"binary body: {json.RootElement.GetProperty("mimeType")}, {bytes.Length} bytes, MD5 {Convert.ToHexString(System.Security.Cryptography.MD5.HashData(bytes)).ToLowerInvariant()}");
            }
        }

        // the body the page's script loads into the page (ape-client.js: GET /body through the WebView's client)
        static string PageBody()
        {
            var response = Page().RequestResource("/body");
            return response?.Data == null ? "" : new StreamReader(response.Data).ReadToEnd();
        }

        // ---- the device: a location fix, what the person says to the speech recognizer ----

        // the device is at that place from now on: its GPS reports the fix each second, as a receiver with a fix does,
        // and Android's LocationManager hands each report to the listeners the app registered for it
        static void Gps(string[] words)
        {
            if (words.Length < 2) throw new ArgumentException("gps <latitude> <longitude> [accuracy]");
            var at = words.Take(3).Select(w => double.Parse(w, CultureInfo.InvariantCulture)).Append(0).ToArray();
            var locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
            gps?.Dispose();
            gps = new Timer(_ => locationManager.SetTestProviderLocation(LocationManager.GpsProvider, new Location(LocationManager.GpsProvider)
                { Latitude = at[0], Longitude = at[1], Accuracy = (float)at[2], Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }), null, 0, 1000);
            Console.WriteLine($"the GPS reports {at[0]}, {at[1]} (accuracy {at[2]} m) each second");
        }

        static SpeechRecognizer Listening()
        {
            lock (SpeechRecognizer.Created)
                return SpeechRecognizer.Created.LastOrDefault(r => r.IsListening) ?? throw new InvalidOperationException("no speech recognizer is listening");
        }

        // the phrase heard, with its confidence score when the last word is one (e.g. 0.9)
        static void Speak(string text)
        {
            var last = text.Substring(text.LastIndexOf(' ') + 1);
            if (!(last != text && last.Contains('.') && float.TryParse(last, NumberStyles.Float, CultureInfo.InvariantCulture, out var score))) score = 1f;
            else text = text[..^last.Length].TrimEnd();
            Listening().DeliverResults(new[] { text }, new[] { score });
        }

        // what the page's script would do with what the app evaluates in it: the page it loads, the answers it gets
        static string Script(WebView view, string script)
        {
            const string load = "window.ApeLoad('", answer = "postFetchResponse(";
            var at = script.IndexOf(load, StringComparison.Ordinal);
            if (at >= 0) lock (pages) pages[view] = script.Substring(at + load.Length).Split('\'')[0];
            at = script.IndexOf(answer, StringComparison.Ordinal);
            if (at >= 0)
            {
                var json = script.Substring(at + answer.Length, script.LastIndexOf(')') - at - answer.Length);
                using var doc = JsonDocument.Parse(json);
                lock (answers)
                {
                    answers[doc.RootElement.GetProperty("fetchId").GetInt32()] = json;
                    Monitor.PulseAll(answers);
                }
            }
            else if (!script.Contains(load)) lock (ran) ran.Add(script);
            return "null";
        }
    }
}
