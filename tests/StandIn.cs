using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;

namespace HEXMiner.Tests
{
    /// <summary>
    /// A stand-in process of stubs/ that a test starts and ends, with what it has printed.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        public static readonly string Folder = Path.GetDirectoryName(new Uri(typeof(HEXMinerMain).Assembly.CodeBase).LocalPath);

        readonly Process process;
        public readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();

        StandIn(string program, string arguments)
        {
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, program) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            process.OutputDataReceived += (s, e) => { if (e.Data != null) Lines.Enqueue(e.Data); };
            process.BeginOutputReadLine();
        }

        public bool Said(string text) => Lines.Any(line => line.Contains(text));

        public static StandIn Pool()
        {
            var pool = new StandIn("mining_proxy.exe", "");
            Wait(() => GetWork() != null);
            return pool;
        }

        /// <summary>
        /// The board stand-in with its pty linked at link: a name in the working directory, where
        /// the form opens COMnn by name, or a /dev path that the port lists show.
        /// </summary>
        public static StandIn Board(string link, string options = "")
        {
            File.Delete(link);
            var board = new StandIn("board.exe", link + " " + options);
            Wait(() => File.Exists(link));
            return board;
        }

        static void Wait(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end) System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// A getwork answer from localhost:8332, or null when nothing answers there.
        /// </summary>
        public static string GetWork()
        {
            try
            {
                using (var client = new WebClient())
                    return client.UploadString("http://localhost:8332/", "{\"id\": 0, \"method\": \"getwork\", \"params\": []}");
            }
            catch (WebException)
            {
                return null;
            }
        }

        public void Dispose() => End(process);

        static void End(Process process)
        {
            try { process.Kill(); process.WaitForExit(); } catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Ends the processes whose command line names the program, such as those the form starts.
        /// </summary>
        public static void EndAll(string program)
        {
            foreach (Process process in Process.GetProcesses())
            {
                string commandLine = "";
                try { commandLine = File.ReadAllText("/proc/" + process.Id + "/cmdline"); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                if (commandLine.Contains(program) && process.Id != Process.GetCurrentProcess().Id) End(process);
            }
        }
    }
}
