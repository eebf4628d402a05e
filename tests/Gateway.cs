/*
 * Runs the gateway script under bash as a child process, collects every line it prints, and waits
 * until it reports a port, which tests then read from Port. Tests send commands through its
 * standard input and wait for printed lines. Dispose sends quit and kills the process if it has
 * not ended within 10 seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace ProComm.Tests
{
    /// <summary>
    /// The gateway stand-in of stubs/gateway as a process: its printed lines are collected and
    /// commands go to its standard input.
    /// </summary>
    sealed class Gateway : IDisposable
    {
        /// <summary>
        /// Found once, by walking up from the test output folder to the first folder holding
        /// stubs/gateway/run.sh.
        /// </summary>
        public static readonly string Root = FindRoot();

        private readonly Process process;
        private readonly List<string> lines = new List<string>();

        public string Port { get; private set; }

        public Gateway(string arguments = "")
        {
            var info = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "stubs", "gateway", "run.sh") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            // Keeps any library preloaded into the test host out of bash and the script.
            info.EnvironmentVariables.Remove("LD_PRELOAD");
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) =>
            {
                // A null line marks the end of output. The lock guards the list because this
                // handler runs off the test thread.
                if (e.Data != null)
                    lock (lines)
                        lines.Add(e.Data);
            };
            process.BeginOutputReadLine();
            if (!WaitFor(l => l.StartsWith("PORT "), 120))
                throw new InvalidOperationException("the gateway stand-in did not start");
            // Substring(5) drops the "PORT " prefix, so "PORT X" gives "X".
            Port = Lines.First(l => l.StartsWith("PORT ")).Substring(5);
        }

        public string[] Lines
        {
            get
            {
                // Callers get a copy taken under the lock, so they can search it while new lines
                // arrive.
                lock (lines)
                    return lines.ToArray();
            }
        }

        public void Send(string command)
        {
            process.StandardInput.WriteLine(command);
            process.StandardInput.Flush();
        }

        public bool WaitFor(Func<string, bool> match, double seconds = 10)
        {
            return Ui.WaitUntil(() => Lines.Any(match), seconds);
        }

        public bool WaitFor(string line, double seconds = 10)
        {
            return WaitFor(l => l == line, seconds);
        }

        public void Dispose()
        {
            try
            {
                Send("quit");
            }
            catch (IOException)
            {
            }
            if (!process.WaitForExit(10000))
                process.Kill();
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // If no folder holds the script, the walk reaches the root, GetDirectoryName returns
            // null, and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "gateway", "run.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }
    }
}
