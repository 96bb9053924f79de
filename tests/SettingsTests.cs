/*
 * Tests that the form's tabs depend on whether HEXMiner.ini exists, that the settings changed in
 * one session are written when the form closes and read back at the next start, and how
 * out-of-range saved values are handled.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HEXMiner.Tests
{
    public class SettingsTests
    {
        static string[] Tabs(FormHost host) => host.Get<TabControl>("tabMain").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();

        [Fact]
        public void StartShowsMinerAndDebugTabsAndTheServiceTabsWithConfiguration()
        {
            // With no settings file and none written (FormHost(null)), only the Miner and Debug
            // tabs are shown.
            File.Delete("HEXMiner.ini");
            using (var host = new FormHost(null))
            {
                Assert.StartsWith("HEX Miner ver.", host.Form.Text);
                Assert.Equal(new[] { "Miner", "Debug" }, Tabs(host));
            }
            using (var host = new FormHost())
                Assert.Equal(new[] { "Miner", "DebugInfo", "Utilities", "AvalonTest", "Debug" }, Tabs(host));
        }

        static void ShiftDelete(ComboBox list)
        {
            // Calls the protected OnKeyDown through reflection with Shift+Delete, as a key press
            // would; the removed entry no longer comes back after the restart.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyEventArgs(Keys.Delete | Keys.Shift) });
        }

        /// <summary>
        /// Text typed into a list: a typed entry leaves no item selected.
        /// </summary>
        static void Type(ComboBox list, string text)
        {
            // Clearing the selection first makes the text a typed entry instead of a change to the
            // selected item.
            list.SelectedIndex = -1;
            list.Text = text;
        }

        [Fact]
        public void SettingsWrittenOnCloseComeBackAtTheNextStart()
        {
            using (var host = new FormHost())
            {
                host.Form.SetBounds(40, 30, 950, 700);
                host.Get<CheckBox>("vAvalonProtocolOnly").Checked = true;
                host.Get<CheckBox>("vUseGlobalStatistics").Checked = true;
                host.Get<CheckBox>("vUseQueueBuffer").Checked = false;
                host.Get<CheckBox>("cNoConnectTimeout").Checked = true;
                Type(host.Get<ComboBox>("vPool"), "http://localhost:8333");
                Type(host.Get<ComboBox>("vUserName"), "worker2");
                // A click on Connect made in this session belongs to what is saved;
                // cNoConnectAtStartup is expected on after the restart.
                host.Click("bConnect");
                var options = host.Get<ComboBox>("vStratumConverterOptions");
                options.Items.Add("-o second -p 3334");
                options.SelectedIndex = 0;
                ShiftDelete(options);
                options.SelectedIndex = 0;
                host.Get<CheckBox>("vBitfury").Checked = true;
                host.Get<NumericUpDown>("vVoltageSet").Value = 0.9m;
                host.Get<NumericUpDown>("vHashClockAsic").Value = 300;
                host.Get<CheckBox>("vAutoReset").Checked = true;
                host.Get<NumericUpDown>("vAutoResetTimeout").Value = 7;
            }
            // Null keeps the file that closing the first form wrote.
            using (var host = new FormHost(null))
            {
                Assert.Equal(new[] { 40, 30, 950, 700 }, new[] { host.Form.Left, host.Form.Top, host.Form.Width, host.Form.Height });
                Assert.Equal(new[] { false, true, true, false, true, true },
                    new[] { "vAutoStartStratum", "vAvalonProtocolOnly", "vUseGlobalStatistics", "vUseQueueBuffer", "cNoConnectTimeout", "cNoConnectAtStartup" }.Select(n => host.Get<CheckBox>(n).Checked).ToArray());
                var pool = host.Get<ComboBox>("vPool");
                // The typed pool is added as a second item after the one from the file, and it is
                // selected.
                Assert.Equal(new object[] { "http://localhost:8332", "http://localhost:8333" }, pool.Items.Cast<object>().ToArray());
                Assert.Equal(1, pool.SelectedIndex);
                Assert.Equal("worker2", host.Get<ComboBox>("vUserName").Text);
                Assert.Equal(new object[] { "-o second -p 3334" }, host.Get<ComboBox>("vStratumConverterOptions").Items.Cast<object>().ToArray());
                Assert.True(host.Get<CheckBox>("vBitfury").Checked);
                Assert.Equal(new[] { 0.9m, 300m, 7m }, new[] { "vVoltageSet", "vHashClockAsic", "vAutoResetTimeout" }.Select(n => host.Get<NumericUpDown>(n).Value).ToArray());
                Assert.True(host.Get<CheckBox>("vAutoReset").Checked);
            }
        }

        [Fact]
        public void SavedIndexPastTheListClearsItsTextAndAVoltageOutOfRangeIsNotApplied()
        {
            // PoolIndex 5 points past the one saved pool, and the voltage is changed to 5.
            string ini = FormHost.Settings.Replace("[PoolIndex]\n0", "[PoolIndex]\n5").Replace("False\n1.2\n450", "False\n5\n450");
            using (var host = new FormHost(ini))
            {
                Assert.Equal("", host.Get<ComboBox>("vPool").Text);
                Assert.Equal(-1, host.Get<ComboBox>("vPool").SelectedIndex);
                // The voltage of 5 is not applied, and the control keeps 1.4, while the clock of
                // 450 on the next line is still read.
                Assert.Equal(1.4m, host.Get<NumericUpDown>("vVoltageSet").Value);
                Assert.Equal(450m, host.Get<NumericUpDown>("vHashClockAsic").Value);
            }
        }
    }
}
