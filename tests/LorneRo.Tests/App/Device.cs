// Test helper (not a test): the app started by the start program (stubs/AndroidHost) in a process of its
// own, on its own temporary storage (the app's files and the device's shared storage), driven by the
// program's commands as a person would type them.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace LorneRo.Tests.App
{
    public sealed class Device : IDisposable
    {
        readonly Process _process;
        readonly StringBuilder _errors = new StringBuilder();

        /// <summary>
        /// One folder for each device, holding HOME and the sdcard root; Dispose deletes it.
        /// </summary>
        public string Storage { get; } = Path.Combine(Path.GetTempPath(), "lornero-device-" + Guid.NewGuid().ToString("N"));

        public Device()
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll"));
            start.Environment["HOME"] = Storage;
            start.Environment["ANDROID_DEVICE_ROOT"] = Path.Combine(Storage, "sdcard");
            _process = Process.Start(start);
            // Error lines arrive on another thread, hence the lock.
            _process.ErrorDataReceived += (sender, e) => { lock (_errors) _errors.AppendLine(e.Data); };
            // Error output is drained as it comes, so a full error pipe never stalls the program.
            _process.BeginErrorReadLine();
            // Takes the first prompt, so each Run returns only its own command's output.
            Read();
        }

        // One command; its output
        public string Run(string command)
        {
            _process.StandardInput.WriteLine(command);
            return Read();
        }

        // The app works on after a command returns: repeats the action (if any) until the screen shows the text
        public string Showing(string text, string action = null)
        {
            var deadline = DateTime.UtcNow.AddSeconds(90);
            while (true)
            {
                if (action != null) Run(action);
                var screen = Run("screen");
                if (screen.Contains(text)) return screen;
                if (DateTime.UtcNow > deadline) throw new TimeoutException($"the screen did not show \"{text}\":\n{screen}\n{_errors}");
                // With an action, it waits longer, as each round runs the action again.
                Thread.Sleep(action == null ? 500 : 2000);
            }
        }

        // the output up to the program's prompt
        string Read()
        {
            var output = new StringBuilder();
            var reading = Task.Run(() =>
            {
                for (int c; (c = _process.StandardOutput.Read()) >= 0;)
                {
                    output.Append((char)c);
                    // The prompt is "> " at the very start or right after a newline: "ok\n> " ends
                    // the output, "a> " does not.
                    if (output.Length >= 2 && output[^2] == '>' && output[^1] == ' ' && (output.Length == 2 || output[^3] == '\n')) return true;
                }
                return false;
            });
            // A false result means the output ended (the program exited) before a prompt.
            if (!reading.Wait(TimeSpan.FromSeconds(120)) || !reading.Result)
                throw new InvalidOperationException($"the start program did not answer:\n{output}\n{_errors}");
            // Drops the two prompt characters.
            return output.ToString(0, output.Length - 2);
        }

        public void Dispose()
        {
            // Kills the whole process tree and waits for it, so no file under Storage is still
            // held when it is deleted.
            _process.Kill(true);
            _process.WaitForExit();
            if (Directory.Exists(Storage)) Directory.Delete(Storage, true);
        }
    }
}
