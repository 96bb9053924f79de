/*
 * Tests the pool side: the CPU worker mining against the pool process, an address where nothing
 * answers, starting the stratum converter from the form, and the Pool and Work classes used
 * directly to find a share and submit it.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace HEXMiner.Tests
{
    public class PoolTests
    {
        [Fact]
        public void CpuWorkerFindsSharesThePoolAcceptsAndStops()
        {
            using (var pool = StandIn.Pool())
            using (var host = new FormHost())
            {
                host.Click("bStart");
                Assert.True(host.Wait(() => host.Lists("listBoxInfo", "Speed: ")));
                // Waits until an accepted-shares line exists whose figure is not 0; shares may
                // take up to a minute.
                Assert.True(host.Wait(() => host.Lists("listBoxInfo", "SharesAccepted: ") && !host.Lists("listBoxInfo", "SharesAccepted: 0"), 60));
                Assert.True(pool.Said(": accepted"));
                host.Click("bStop");
                Assert.True(host.Wait(() => host.Lists("listBoxInfo", "Hit 'Start' to try again...")));
            }
        }

        [Fact]
        public void PoolThatDoesNotAnswerShowsError()
        {
            using (var host = new FormHost())
            {
                // Nothing listens on port 8339, so starting shows an "ERROR: " line.
                host.Get<ComboBox>("vPool").Text = "http://localhost:8339";
                host.Click("bStart");
                Assert.True(host.Wait(() => host.Lists("listBoxInfo", "ERROR: ")));
            }
        }

        [Fact]
        public void StratumConverterStartRunsTheStandInBesideTheProgram()
        {
            using (var host = new FormHost())
            {
                // Under the test host, Application.ExecutablePath is the host's; the program itself
                // looks beside HEXMiner.exe.
                typeof(HEXMinerMain).GetField("path", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(host.Form, StandIn.Folder);
                try
                {
                    host.Click("bStartStratum");
                    // The converter the form starts answers getwork on localhost:8332, and its
                    // answer includes a midstate.
                    Assert.True(host.Wait(() => StandIn.GetWork() != null));
                    Assert.Contains("\"midstate\": \"", StandIn.GetWork());
                }
                finally
                {
                    // The form started this process rather than the test, so it is ended by
                    // searching for its name in process command lines.
                    StandIn.EndAll("mining_proxy.exe");
                }
            }
        }

        [Fact]
        public void FoundShareCarriesItsNonceWhereThePoolReadsItAndADeclinedShareIsReported()
        {
            using (StandIn.Pool())
            {
                var pool = new Pool("user`1`http://localhost:8332");
                Work work = pool.GetWorkForIcarusMidstate(false);
                uint nonce = 0;
                // Searches the whole nonce range from 0 and must find a share.
                Assert.True(work.FindShareFromMidState(ref nonce, uint.MaxValue, false));
                // The nonce found is written into the 80-byte header at offset 76, where the pool
                // reads it.
                Assert.Equal(nonce, BitConverter.ToUInt32(work.Data, 76));
                Assert.True(pool.SendShareReadyToSend(work.Data));

                // The pool process declines this submission, and LastServerError then starts with
                // "Declined Share!".
                Assert.False(pool.SendShare(work.Current));
                Assert.StartsWith("Declined Share!", pool.LastServerError);
            }
        }
    }
}
