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
        /// Starts the board stand-in with its pty linked at link (relative to the working
        /// directory, where the form opens COMnn by name).
        /// </summary>
        public static Process StartBoard(string link, string options = "")
        {
            File.Delete(link);
            Process board = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "board.exe") + "\" " + link + " " + options)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            board.OutputDataReceived += (s, e) => { };
            board.BeginOutputReadLine();
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!File.Exists(link) && DateTime.Now < end) System.Threading.Thread.Sleep(50);
            return board;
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
