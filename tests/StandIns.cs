using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

namespace HEXMiner.Tests
{
    /// <summary>
    /// Starts and ends the stand-ins of stubs/ that a test uses.
    /// </summary>
    static class StandIns
    {
        public static readonly string Folder = Path.GetDirectoryName(new Uri(typeof(HEXMinerMain).Assembly.CodeBase).LocalPath);

        public static Process StartPool()
        {
            Process pool = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "mining_proxy.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            pool.OutputDataReceived += (s, e) => { };
            pool.BeginOutputReadLine();
            DateTime end = DateTime.Now.AddSeconds(20);
            while (GetWork() == null && DateTime.Now < end) System.Threading.Thread.Sleep(100);
            return pool;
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

        public static void End(Process process)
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
