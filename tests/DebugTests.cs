/*
 * Tests that the Display Debug checkbox copies worker and board messages into both the debug list
 * and the info list, each tagged with its source, and that the Debug tab shows a number as the
 * work-answer status.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace HEXMiner.Tests
{
    public class DebugTests
    {
        [Fact]
        public void DisplayDebugShowsWorkerAndBoardMessagesAndTheDebugTabShowsTheWorkAnswerStatus()
        {
            using (StandIn.Pool())
            using (StandIn.Board("COM14"))
            using (var host = new FormHost())
            {
                host.Get<CheckBox>("vDisplayDebug").Checked = true;
                BoardMiningTests.Connect(host, "COM14", BoardMiningTests.Avalon);
                // Board messages carry the prefix "Avalon[0] | ".
                Assert.True(host.Wait(() => host.Lists("vDebugInfo", "Avalon[0] | ") && host.Lists("listBoxInfo", "Avalon[0] | ")));
                Assert.True(host.Wait(() => Regex.IsMatch(host.Get<Label>("vWorkAnswerStatus").Text, "^[0-9]+$")));

                // Starting the CPU worker as well adds lines prefixed "Background | ", and
                // stopping it ends with the retry hint.
                host.Click("bStart");
                Assert.True(host.Wait(() => host.Lists("vDebugInfo", "Background | ") && host.Lists("listBoxInfo", "Background | ")));
                host.Click("bStop");
                Assert.True(host.Wait(() => host.Lists("listBoxInfo", "Hit 'Start' to try again...")));
            }
        }
    }
}
