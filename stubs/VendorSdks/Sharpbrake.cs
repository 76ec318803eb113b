// Plain stand-in for Sharpbrake.Client (Airbrake error reports; the package is not served here): a notice is
// built from the exception or message as the real notifier does; a sent notice is recorded for the running process, and goes nowhere.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sharpbrake.Client.Model;

namespace Sharpbrake.Client
{
    public class AirbrakeConfig
    {
        public string ProjectId { get; set; }
        public string ProjectKey { get; set; }
        public string Environment { get; set; }
        public string AppVersion { get; set; }
    }

    public class AirbrakeNotifier
    {
        /// <summary>
        /// The config is only checked for null and then dropped, so its project id, key,
        /// environment and app version reach no notice here; the real notifier uses the id and key
        /// to address its reports.
        /// </summary>
        public AirbrakeNotifier(AirbrakeConfig config)
        {
            if (config == null)
                throw new ArgumentNullException(nameof(config));
        }

        public Notice BuildNotice(Exception exception)
        {
            return new Notice(exception, exception.GetType().FullName + ": " + exception.Message);
        }

        public Notice BuildNotice(string message, params object[] args)
        {
            return new Notice(null, args?.Length > 0 ? string.Format(message, args) : message);
        }

        static readonly List<Notice> _sent = new List<Notice>();

        public static IReadOnlyList<Notice> Sent
        {
            get { lock (_sent) return _sent.ToArray(); }
        }

        public Task NotifyAsync(Notice notice)
        {
            if (notice == null)
                throw new ArgumentNullException(nameof(notice));
            lock (_sent) _sent.Add(notice);
            return Task.CompletedTask;
        }
    }
}

namespace Sharpbrake.Client.Model
{
    public class Notice
    {
        internal Notice(Exception exception, string message)
        {
            Exception = exception;
            Message = message;
        }

        public Exception Exception { get; }
        public string Message { get; }
        public IDictionary<string, string> Params { get; set; }
        public Context Context { get; set; } = new Context();
    }

    public class Context
    {
        public string Severity { get; set; } = "error";
        public string UserAgent { get; set; }
    }
}
