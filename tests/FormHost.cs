using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HEXMiner.Tests
{
    /// <summary>
    /// Opens the program's main window as Program.Main does (with HEXMiner.ini in the working
    /// directory when the service tabs are wanted) and finds its controls by name.
    /// </summary>
    sealed class FormHost : IDisposable
    {
        /// <summary>
        /// A whole settings file in the order iniMake writes it, with the service tabs shown. Global
        /// Statistics is off: on, it clears the info list every few ticks for its Avalon rows.
        /// </summary>
        public const string Settings = "Configuration\n1\n0\n0\n900\n640\n"
            + "False\nFalse\nFalse\nTrue\nFalse\nTrue\n"
            + "[Pool]\nhttp://localhost:8332\n[PoolIndex]\n0\n[UserName]\nuser\n[UserNameIndex]\n0\n"
            + "[Password]\n1\n[PasswordIndex]\n0\n"
            + "[StratumConverterOptions]\n-o localhost -p 3333\n[StratumConverterOptionsIndex]\n0\n"
            + "False\n1.2\n450\nFalse\n30\n";

        public readonly HEXMinerMain Form;

        public FormHost(string ini = Settings)
        {
            // With no text, the settings file in the working directory stays as it is.
            if (ini != null) File.WriteAllText("HEXMiner.ini", ini);
            Form = new HEXMinerMain();
            Form.Show();
            Application.DoEvents();
            System.Threading.SynchronizationContext.SetSynchronizationContext(new FormContext(Form));
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Whether the list box holds an item with the text.
        /// </summary>
        public bool Lists(string list, string text) => Get<ListBox>(list).Items.Cast<object>().Any(i => i.ToString().Contains(text));

        /// <summary>
        /// Selects the tab page that holds the control, then clicks it.
        /// </summary>
        public void Click(string name)
        {
            Button button = Get<Button>(name);
            Control parent = button.Parent;
            while (!(parent is TabPage)) parent = parent.Parent;
            ((TabControl)parent.Parent).SelectedTab = (TabPage)parent;
            Wait(() => button.CanSelect, 5);
            button.PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Pumps the window's messages, so its timer runs, until the condition holds.
        /// </summary>
        public bool Wait(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// As under Application.Run, the worker's reports come back in order on the thread of the
        /// window, which Wait pumps. (Mono's own context posts to the thread of the first window.)
        /// </summary>
        sealed class FormContext : System.Threading.SynchronizationContext
        {
            readonly Control window;

            public FormContext(Control window) { this.window = window; }

            public override void Post(System.Threading.SendOrPostCallback callback, object state) => window.BeginInvoke(callback, state);

            public override void Send(System.Threading.SendOrPostCallback callback, object state) => window.Invoke(callback, state);
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            Application.DoEvents();
        }
    }
}
