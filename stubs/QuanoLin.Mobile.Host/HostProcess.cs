// Stand-in for the person holding the phone, for the tests: starts this host as a child process (dotnet QuanoLin.Mobile.Host.dll
// --data <folder>) and drives it one command at a time, returning what it printed up to the ready line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace QuanoLin.Mobile.Host
{
    public sealed class HostProcess : IDisposable
    {
        readonly Process _process;
        readonly object _gate = new object();
        readonly StringBuilder _output = new StringBuilder();
        readonly StringBuilder _errors = new StringBuilder();
        int _readyLines;
        bool _exited;

        // Starts the phone on dataDirectory (its storage) with the given environment (QUANOLIN_API_URL) and waits for the first screen.
        public HostProcess(string dataDirectory, IDictionary<string, string> environment = null, string platform = "Android")
        {
            var info = new ProcessStartInfo(DotNet())
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
            };
            foreach (var arg in new[] { typeof(HostProcess).Assembly.Location, "--data", dataDirectory, "--platform", platform })
            {
                info.ArgumentList.Add(arg);
            }
            foreach (var variable in environment ?? new Dictionary<string, string>())
            {
                info.Environment[variable.Key] = variable.Value;
            }
            _process = new Process { StartInfo = info };
            _process.OutputDataReceived += (s, e) => Received(_output, e.Data, true);
            _process.ErrorDataReceived += (s, e) => Received(_errors, e.Data, false);
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            Screen = WaitReady(0, 0, TimeSpan.FromSeconds(90));
        }

        // What the last command (or the start) printed: its messages and the screen, without the ready line.
        public string Screen { get; private set; }

        public string Output
        {
            get
            {
                lock (_gate)
                {
                    return _output.ToString();
                }
            }
        }

        public string Errors
        {
            get
            {
                lock (_gate)
                {
                    return _errors.ToString();
                }
            }
        }

        public string Send(string command, TimeSpan? timeout = null)
        {
            int start, seen;
            lock (_gate)
            {
                start = _output.Length;
                seen = _readyLines;
            }
            _process.StandardInput.WriteLine(command);
            _process.StandardInput.Flush();
            return Screen = WaitReady(start, seen, timeout ?? TimeSpan.FromSeconds(60));
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                try
                {
                    _process.StandardInput.WriteLine("quit");
                    _process.StandardInput.Close();
                }
                catch (IOException)
                {
                }
                if (!_process.WaitForExit(10000))
                {
                    _process.Kill(true);
                }
            }
            _process.Dispose();
        }

        void Received(StringBuilder text, string line, bool output)
        {
            lock (_gate)
            {
                if (line == null)
                {
                    _exited |= output;
                }
                else
                {
                    text.Append(line).Append('\n');
                    _readyLines += output && line == Phone.Ready ? 1 : 0;
                }
                Monitor.PulseAll(_gate);
            }
        }

        string WaitReady(int start, int seen, TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            lock (_gate)
            {
                while (_readyLines <= seen)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (_exited || left <= TimeSpan.Zero)
                    {
                        var why = _exited ? "the phone's host exited" : $"no screen after {timeout.TotalSeconds} s";
                        throw new InvalidOperationException($"{why}\n--- output:\n{_output.ToString(start, _output.Length - start)}--- errors:\n{_errors}");
                    }
                    Monitor.Wait(_gate, left);
                }
                var text = _output.ToString(start, _output.Length - start);
                return text.Substring(0, text.IndexOf(Phone.Ready + "\n", StringComparison.Ordinal)).TrimEnd('\n');
            }
        }

        static string DotNet()
        {
            var host = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH");
            if (File.Exists(host))
            {
                return host;
            }
            return Path.GetFileNameWithoutExtension(Environment.ProcessPath) == "dotnet" ? Environment.ProcessPath : "dotnet";
        }
    }
}
