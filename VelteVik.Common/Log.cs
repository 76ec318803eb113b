using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace VelteVik.Common
{
    /// <summary>
    /// The app's log. Log.Debug()/Verbose()/Warning() give an entry to Submit (or Time); Log.Exception reports an exception.
    /// A submitted entry whose level is within LocalLogLevel or ServerLogLevel is built into a LogMessage and raised
    /// through MessageSubmitted; the platform keeps it in the app's history and queues it for the server.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Lower is more severe: a level setting lets through its own level and all below it.
        /// </summary>
        public enum LogLevel
        {
            None,
            Exception,
            Warning,
            Debug,
            Verbose,
        }

        /// <summary>
        /// With these defaults Verbose entries are dropped entirely; Debug entries pass for local
        /// use only.
        /// </summary>
        public static LogLevel LocalLogLevel { get; set; } = LogLevel.Debug;

        public static LogLevel ServerLogLevel { get; set; } = LogLevel.Warning;

        public static Func<string> AppInfo { get; set; }

        public static Func<string> PlatformInfo { get; set; }

        public static Func<string> CurrentUser { get; set; }

        public static Func<object> GlobalState { get; set; }

        public static event EventHandler<LogMessage> MessageSubmitted;

        /// <summary>
        /// Ignoring reference loops lets an object graph that points back to itself serialise
        /// instead of throwing.
        /// </summary>
        private static readonly JsonSerializerSettings DataSerializerSettings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

        public static Entry Debug([CallerMemberName] string function = null, [CallerFilePath] string file = null)
        {
            return new Entry(LogLevel.Debug, PrettyFunction(file, function));
        }

        public static Entry Verbose([CallerMemberName] string function = null, [CallerFilePath] string file = null)
        {
            return new Entry(LogLevel.Verbose, PrettyFunction(file, function));
        }

        public static Entry Warning([CallerMemberName] string function = null, [CallerFilePath] string file = null)
        {
            return new Entry(LogLevel.Warning, PrettyFunction(file, function));
        }

        /// <summary>
        /// Submits at once: the exception goes in as the data argument, so it fills both Exception
        /// and Details.
        /// </summary>
        public static void Exception(System.Exception exception, object data = null, [CallerMemberName] string function = null, [CallerFilePath] string file = null)
        {
            new Entry(LogLevel.Exception, PrettyFunction(file, function)).Submit(exception, data);
        }

        private static bool IsEnabled(LogLevel level)
        {
            // None is never logged, although it is numerically below every setting. Example: Local
            // = Debug (3), Server = Warning (2): Verbose (4) fails both and is dropped, Debug (3)
            // passes. A passing entry is raised once; picking local or server is left to the
            // handler.
            return level != LogLevel.None && (level <= LocalLogLevel || level <= ServerLogLevel);
        }

        private static string PrettyFunction(string file, string function)
        {
            // Backslashes become slashes so a caller path from a Windows build still splits on any
            // OS: "C:\src\Sync.cs" with "Run" gives "Sync.Run". With no file the bare function
            // name is used.
            var type = string.IsNullOrEmpty(file) ? null : Path.GetFileNameWithoutExtension(file.Replace('\\', '/'));
            return string.IsNullOrEmpty(type) ? function : type + "." + function;
        }

        private static string AsText(object data)
        {
            if (data == null) return null;
            try
            {
                // Logging must not throw on odd data: whatever the serialiser rejects falls back
                // to its ToString.
                return JsonConvert.SerializeObject(data, DataSerializerSettings);
            }
            catch (System.Exception)
            {
                return data.ToString();
            }
        }

        /// <summary>
        /// One log entry at a level, from a function, not yet submitted.
        /// </summary>
        public class Entry
        {
            private readonly LogLevel _level;
            private readonly string _prettyFunction;

            internal Entry(LogLevel level, string prettyFunction)
            {
                _level = level;
                _prettyFunction = prettyFunction;
            }

            /// <summary>
            /// Submits the entry. Each argument may be an exception, a message text or any data object (logged as JSON).
            /// </summary>
            public void Submit(object data = null, object details = null)
            {
                // Checked first so a disabled entry builds nothing and never calls AppInfo,
                // PlatformInfo, CurrentUser or GlobalState.
                if (!IsEnabled(_level)) return;

                System.Exception exception = null;
                string message = null;
                var payload = new List<object>();
                // A later exception replaces an earlier one; strings are joined with a space, so
                // Submit("Saved", "3 items") gives the message "Saved 3 items".
                foreach (var item in new[] { data, details })
                {
                    if (item is System.Exception) exception = (System.Exception)item;
                    else if (item is string) message = message == null ? (string)item : message + " " + item;
                    else if (item != null) payload.Add(item);
                }

                var detailTexts = new List<string>();
                payload.ForEach(item => detailTexts.Add(AsText(item)));
                // The exception text follows the JSON of any data objects, one per line.
                if (exception != null) detailTexts.Add(exception.ToString());

                // ShortDescription example: "Debug Sync.Run: Saved"; with no message and no
                // exception, "Debug Sync.Run: " is trimmed to "Debug Sync.Run". The trim also
                // strips trailing spaces and colons from the message itself.
                var logMessage = new LogMessage
                {
                    Level = _level,
                    Time = DateTimeOffset.Now,
                    PrettyFunction = _prettyFunction,
                    Exception = exception,
                    ShortDescription = $"{_level} {_prettyFunction}: {message ?? exception?.Message}".TrimEnd(' ', ':'),
                    Details = detailTexts.Count == 0 ? null : string.Join(Environment.NewLine, detailTexts),
                    AppInfo = AppInfo?.Invoke(),
                    PlatformInfo = PlatformInfo?.Invoke(),
                    User = CurrentUser?.Invoke(),
                    GlobalState = AsText(GlobalState?.Invoke()),
                };

                // Sender is null because Log is static.
                MessageSubmitted?.Invoke(null, logMessage);
            }

            /// <summary>
            /// Times what runs until the result is disposed, then submits the entry with the time taken.
            /// </summary>
            public IDisposable Time(object data = null)
            {
                // A disabled entry still returns a disposable, so callers can always wrap work in
                // using.
                if (!IsEnabled(_level)) return new EmptyDisposable();

                var stopwatch = Stopwatch.StartNew();
                // Elapsed time is read when disposed. A string data argument becomes "data took
                // 120 ms"; other data is logged as JSON beside "took 120 ms".
                return new ActionDisposable(() => Submit(data, $"took {stopwatch.ElapsedMilliseconds} ms"));
            }
        }

        public class EmptyDisposable : IDisposable
        {
            public void Dispose()
            {
            }
        }

        private class ActionDisposable : IDisposable
        {
            private Action _action;

            public ActionDisposable(Action action)
            {
                _action = action;
            }

            public void Dispose()
            {
                // run once, however often disposed
                var action = _action;
                // Cleared before invoking, so a Dispose made from inside the action does nothing
                // either.
                _action = null;
                action?.Invoke();
            }
        }

        /// <summary>
        /// A submitted log entry.
        /// </summary>
        public class LogMessage
        {
            public LogLevel Level { get; set; }

            public DateTimeOffset Time { get; set; }

            public string PrettyFunction { get; set; }

            public string ShortDescription { get; set; }

            public string Details { get; set; }

            /// <summary>
            /// The exception reported, if any; its text is in Details.
            /// </summary>
            [JsonIgnore]
            public System.Exception Exception { get; set; }

            public string AppInfo { get; set; }

            public string PlatformInfo { get; set; }

            public string User { get; set; }

            public string GlobalState { get; set; }

            /// <summary>
            /// Number given to the message when it is queued for the server.
            /// </summary>
            public int ClientId { get; set; }

            /// <summary>
            /// Shallow copy: the clone shares the same Exception object.
            /// </summary>
            public LogMessage Clone()
            {
                return (LogMessage)MemberwiseClone();
            }

            /// <summary>
            /// The message as named texts, e.g. for the parameters of an error report; with the exception's type, message and stack when given.
            /// </summary>
            public Dictionary<string, string> ToDictionary(System.Exception exception = null)
            {
                // Time uses the round-trip "o" format; empty fields stay in the dictionary with
                // null values.
                var dictionary = new Dictionary<string, string>
                {
                    { "level", Level.ToString() },
                    { "time", Time.ToString("o") },
                    { "function", PrettyFunction },
                    { "description", ShortDescription },
                    { "details", Details },
                    { "appInfo", AppInfo },
                    { "platformInfo", PlatformInfo },
                    { "user", User },
                    { "globalState", GlobalState },
                    { "clientId", ClientId.ToString() },
                };
                // Only the exception passed in is added, not the Exception property.
                if (exception != null)
                {
                    dictionary["exceptionType"] = exception.GetType().FullName;
                    dictionary["exceptionMessage"] = exception.Message;
                    dictionary["exceptionStackTrace"] = exception.StackTrace;
                }
                return dictionary;
            }
        }
    }
}
