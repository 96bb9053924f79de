using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace HEXMiner.Tests
{
    public class DebugTests
    {
        static bool Lists(FormHost host, string list, string text) => host.Get<ListBox>(list).Items.Cast<object>().Any(i => i.ToString().Contains(text));

        [Fact]
        public void DisplayDebugShowsWorkerAndBoardMessagesAndTheDebugTabShowsTheWorkAnswerStatus()
        {
            using (StandIn.Pool())
            using (StandIn.Board("COM14"))
            using (var host = new FormHost())
            {
                host.Get<CheckBox>("vDisplayDebug").Checked = true;
                host.Get<ComboBox>("vProtocol").SelectedIndex = 2;
                host.Get<ComboBox>("vSerialPortName").Text = "COM14";
                host.Click("bConnect");
                Assert.True(host.Wait(() => Lists(host, "vDebugInfo", "Avalon[0] | ") && Lists(host, "listBoxInfo", "Avalon[0] | ")));
                Assert.True(host.Wait(() => Regex.IsMatch(host.Get<Label>("vWorkAnswerStatus").Text, "^[0-9]+$")));

                host.Click("bStart");
                Assert.True(host.Wait(() => Lists(host, "vDebugInfo", "Background | ") && Lists(host, "listBoxInfo", "Background | ")));
                host.Click("bStop");
                Assert.True(host.Wait(() => Lists(host, "listBoxInfo", "Hit 'Start' to try again...")));
            }
        }
    }
}
