using System;
using System.Collections.Generic;
using VelteVik.Common;
using Xunit;

namespace LorneRo.Tests.Common
{
    // Log's levels and event are static: every test touching them is in this one class, so they never run in parallel.
    public class LogTests : IDisposable
    {
        private readonly List<Log.LogMessage> _messages = new List<Log.LogMessage>();

        public LogTests()
        {
            Log.LocalLogLevel = Log.LogLevel.Debug;
            Log.ServerLogLevel = Log.LogLevel.Warning;
            Log.MessageSubmitted += OnMessageSubmitted;
        }

        public void Dispose()
        {
            Log.MessageSubmitted -= OnMessageSubmitted;
            Log.LocalLogLevel = Log.LogLevel.Debug;
            Log.ServerLogLevel = Log.LogLevel.Warning;
        }

        private void OnMessageSubmitted(object sender, Log.LogMessage message)
        {
            if (message.PrettyFunction?.StartsWith(nameof(LogTests)) == true) _messages.Add(message);
        }

        [Fact]
        public void SubmitBuildsTheMessageAndRaisesMessageSubmitted()
        {
            Log.CurrentUser = () => "user@example.com";
            try
            {
                var exception = new InvalidOperationException("boom");
                Log.Warning().Submit(exception, new { ProjectId = 42 });
                Log.Debug().Submit(new { Count = 3 }, "Synced");
            }
            finally
            {
                Log.CurrentUser = null;
            }

            Assert.Equal(2, _messages.Count);
            var warning = _messages[0];
            Assert.Equal(Log.LogLevel.Warning, warning.Level);
            Assert.Equal("LogTests.SubmitBuildsTheMessageAndRaisesMessageSubmitted", warning.PrettyFunction);
            Assert.IsType<InvalidOperationException>(warning.Exception);
            Assert.Contains("boom", warning.ShortDescription);
            Assert.Contains("\"ProjectId\":42", warning.Details);
            Assert.Equal("user@example.com", warning.User);
            Assert.Equal(typeof(InvalidOperationException).FullName, warning.ToDictionary(warning.Exception)["exceptionType"]);

            Assert.Contains("Synced", _messages[1].ShortDescription);
            Assert.Contains("\"Count\":3", _messages[1].Details);

            var clone = warning.Clone();
            clone.ClientId = 7;
            Assert.Equal(0, warning.ClientId);
        }

        [Fact]
        public void OnlyLevelsWithinTheLocalOrServerLevelAreSubmitted()
        {
            Log.Verbose().Submit("verbose");
            Log.Debug().Submit("debug");
            Assert.Single(_messages);

            Log.LocalLogLevel = Log.LogLevel.Verbose;
            Log.Verbose().Submit("verbose");
            Assert.Equal(2, _messages.Count);

            Log.LocalLogLevel = Log.LogLevel.None;
            Log.ServerLogLevel = Log.LogLevel.Exception;
            Log.Warning().Submit("warning");
            Log.Exception(new Exception("reported"));
            Assert.Equal(3, _messages.Count);
            Assert.Equal(Log.LogLevel.Exception, _messages[2].Level);

            Log.ServerLogLevel = Log.LogLevel.None;
            Log.Exception(new Exception("dropped"));
            Assert.Equal(3, _messages.Count);
        }

        [Fact]
        public void TimeSubmitsOnceWhenDisposed()
        {
            var timer = Log.Debug().Time(new { Entity = "Form" });
            Assert.Empty(_messages);
            timer.Dispose();
            timer.Dispose();
            Assert.Single(_messages);
            Assert.Contains(" ms", _messages[0].ShortDescription);
            Assert.Contains("Form", _messages[0].Details);
        }
    }
}
