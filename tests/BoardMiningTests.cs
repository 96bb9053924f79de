/*
 * Tests that drive the main form to attach mining boards by protocol and port, and that check the
 * results in its labels, its info list and the lines that the board and pool processes print. Each
 * UI test starts those processes, opens the form through FormHost and repeatedly calls Wait, which
 * pumps messages until a condition holds or the time runs out. The open boards are read from a
 * private form field by reflection. The last tests work without the form: one feeds buffered
 * nonces straight into an Icarus object, and one decodes frames captured on a Wire to check the
 * SHA-256 values inside them.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace HEXMiner.Tests
{
    public class BoardMiningTests
    {
        /// <summary>
        /// Indexes into the vProtocol list; Connect assigns one directly to SelectedIndex, and the
        /// tests expect the labels ICA, Klondike and Avalon for them in that order.
        /// </summary>
        internal const int Icarus = 0, Klondike = 1, Avalon = 2;

        static Icarus[] Boards(FormHost host)
        {
            // Reads the form's private instance field "Avalon", the array of open boards, so a
            // test can inspect board objects or check that a disconnect has emptied it.
            return (Icarus[])typeof(HEXMinerMain).GetField("Avalon", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(host.Form);
        }

        internal static void Connect(FormHost host, string port, int protocol)
        {
            // The protocol is set before the port and the click, so it is already in place when
            // the connect handler runs.
            host.Get<ComboBox>("vProtocol").SelectedIndex = protocol;
            host.Get<ComboBox>("vSerialPortName").Text = port;
            host.Click("bConnect");
        }

        /// <summary>
        /// Selects the port in the serial list, as a user does after the list drops down.
        /// </summary>
        static void Choose(FormHost host, string port)
        {
            var ports = host.Get<ComboBox>("vSerialPortName");
            // SelectedItem only selects an item the list already holds, so a port the list lacks
            // is added first.
            if (!ports.Items.Contains(port)) ports.Items.Add(port);
            // Clearing the selection first makes the next line a real change even when the port is
            // already selected, so choosing the same port again still fires the selection handler.
            ports.SelectedIndex = -1;
            ports.SelectedItem = port;
            // Lets the messages raised by the selection handler run before the test reads any
            // controls.
            Application.DoEvents();
        }

        static int Shown(FormHost host, string label)
        {
            // Uses the last matching line, so a refreshed figure wins over an older one; the rest
            // of the line is parsed, so "SharesAccepted[0]: 3" gives 3.
            string line = host.Get<ListBox>("listBoxInfo").Items.Cast<object>().Select(i => i.ToString()).LastOrDefault(i => i.StartsWith(label));
            // Returns -1 while no such line exists, which keeps "> 0" waits false until the line
            // appears.
            return line == null ? -1 : int.Parse(line.Substring(label.Length).Trim());
        }

        /// <summary>
        /// The Global Statistics row of the first board, split into its columns.
        /// </summary>
        static string[] Row(FormHost host)
        {
            var items = host.Get<ListBox>("listBoxInfo").Items;
            // An empty list gives 12 nulls, so callers that index a column and run TryParse get
            // false rather than an index error while the form is still filling the list.
            return items.Count == 0 ? new string[12] : items[0].ToString().Split('|').Select(c => c.Trim()).ToArray();
        }

        [Fact]
        public void ConnectButtonTogglesABoardAndChoosingItsPortShowsItsSettings()
        {
            using (StandIn.Pool())
            using (var board = StandIn.Board("COM14"))
            using (var host = new FormHost())
            {
                var button = host.Get<Button>("bConnect");
                // No board answers on COM99, so the button shows "Denied".
                Connect(host, "COM99", Avalon);
                Assert.Equal("Denied", button.Text);

                // Choosing a port with a live board behind it sets the button back to "Start".
                Choose(host, "COM14");
                Assert.Equal("Start", button.Text);
                host.Click("bConnect");
                Assert.Equal("Stop", button.Text);
                Assert.Equal("Avalon[0]", host.Get<Label>("vICAIndex").Text);
                // The board process prints "queued job" when it receives queued work.
                Assert.True(host.Wait(() => board.Said("queued job")));

                // Changes the protocol and clears the index label, so the asserts that follow can
                // only pass if choosing the open port writes that board's settings back into the
                // controls.
                host.Get<ComboBox>("vProtocol").SelectedIndex = Icarus;
                host.Get<Label>("vICAIndex").Text = "";
                Choose(host, "COM14");
                Assert.Equal(Avalon, host.Get<ComboBox>("vProtocol").SelectedIndex);
                Assert.Equal("Avalon[0]", host.Get<Label>("vICAIndex").Text);
                Assert.Equal("115200", host.Get<ComboBox>("vSerialBaudRate").Text);

                // A second click on a connected port disconnects it: the board list empties and
                // the board reports "queue: stop".
                host.Click("bConnect");
                Assert.Equal("Start", button.Text);
                Assert.Empty(Boards(host));
                Assert.True(host.Wait(() => board.Said("queue: stop")));
            }
        }

        [Fact]
        public void IcarusBoardNoncesBecomeAcceptedShares()
        {
            using (var pool = StandIn.Pool())
            using (var board = StandIn.Board("COM15", "--icarus"))
            using (var host = new FormHost())
            {
                Connect(host, "COM15", Icarus);
                Assert.Equal("ICA[0]", host.Get<Label>("vICAIndex").Text);
                // Shares can take a while to turn up, so this wait is allowed 60 seconds instead
                // of the default 20.
                Assert.True(host.Wait(() => Shown(host, "SharesAccepted[0]:") > 0, 60));
                Assert.True(board.Said("icarus job"));
                Assert.True(pool.Said(": accepted"));
            }
        }

        [Fact]
        public void KlondikeBoardLogsThatItsProtocolIsNotImplemented()
        {
            using (StandIn.Pool())
            using (StandIn.Board("COM14"))
            using (var host = new FormHost())
            {
                Connect(host, "COM14", Klondike);
                Assert.Equal("Klondike[0]", host.Get<Label>("vICAIndex").Text);
                // Klondike connects under its own label, and its work only produces the debug line
                // "Protocol Not Implemented".
                Assert.True(host.Wait(() => host.Lists("vDebugInfo", "Protocol Not Implemented")));
            }
        }

        [Fact]
        public void AvalonQueuedNoncesAreSubmittedAndShownInGlobalStatisticsAndInDetail()
        {
            using (var pool = StandIn.Pool())
            using (var board = StandIn.Board("COM14"))
            using (var host = new FormHost())
            {
                // With Global Statistics on, the first info line becomes a '|'-separated row for
                // the board, which Row splits; column 4 holds accepted shares.
                host.Get<CheckBox>("vUseGlobalStatistics").Checked = true;
                Connect(host, "COM14", Avalon);
                Assert.True(host.Wait(() => int.TryParse(Row(host)[4], out int accepted) && accepted > 0, 60));
                string[] row = Row(host);
                Assert.Equal("000000", row[5]);
                // Column 6 shows the voltage from the settings file (1.2) to three decimals.
                Assert.Equal("1.200", row[6]);
                Assert.Equal("0001", row[7]);
                // The non-empty columns from index 8 onward must add up to the found-share total
                // in column 3.
                Assert.Equal(int.Parse(row[3]), row.Skip(8).Where(c => c != "").Sum(int.Parse));
                Assert.True(pool.Said(": accepted"));

                // Turning Global Statistics off brings back the per-board "SharesAccepted[0]:"
                // lines.
                host.Get<CheckBox>("vUseGlobalStatistics").Checked = false;
                Assert.True(host.Wait(() => Shown(host, "SharesAccepted[0]:") > 0, 60));
                Assert.Equal("1.200 V", host.Get<Label>("vAvalonVoltage").Text);
                // The serial number label shows "0x" and eight uppercase hex digits, and it must
                // not be all zeros.
                Assert.Matches("^0x[0-9A-F]{8}$", host.Get<Label>("vSerialNumber").Text);
                Assert.NotEqual("0x00000000", host.Get<Label>("vSerialNumber").Text);
            }
        }

        [Fact]
        public void AvalonDirectNoncesAreSubmittedAndANewVoltageIsWrittenToTheBoard()
        {
            using (var pool = StandIn.Pool())
            using (var board = StandIn.Board("COM14"))
            using (var host = new FormHost())
            {
                Connect(host, "COM14", Avalon);
                Assert.True(host.Wait(() => board.Said("queued job"), 60));
                // Turning the queue buffer off switches the board to direct jobs, which the board
                // process logs as "direct job".
                host.Get<CheckBox>("vUseQueueBuffer").Checked = false;
                Assert.True(host.Wait(() => board.Said("direct job"), 60));
                // The count accepted so far is noted, so the next wait only passes once a share is
                // accepted in direct mode.
                int queued = Boards(host)[0].SharesAccepted;
                Assert.True(host.Wait(() => Shown(host, "SharesAccepted[0]:") > queued, 60));
                Assert.True(pool.Said(": accepted"));

                // A new voltage is sent to the board while it runs; the expected code is the one
                // the board process prints.
                host.Get<NumericUpDown>("vVoltageSet").Value = 1.1m;
                Assert.True(host.Wait(() => board.Said("voltage code 1365")));
            }
        }

        [Fact]
        public void BoardSettingsApplyToTheLastChosenAvalonAndClearResetsItsFigures()
        {
            using (StandIn.Pool())
            using (StandIn.Board("COM14"))
            using (var host = new FormHost())
            {
                host.Get<CheckBox>("vUseGlobalStatistics").Checked = true;
                Connect(host, "COM14", Avalon);
                Assert.True(host.Wait(() => int.TryParse(Row(host)[3], out int found) && found > 0, 60));

                host.Get<NumericUpDown>("vVoltageSet").Value = 1.1m;
                // Column 6 follows the new voltage as "1.100".
                Assert.True(host.Wait(() => Row(host)[6] == "1.100", 30));
                host.Get<NumericUpDown>("vHashClockAsic").Value = 300;
                host.Get<NumericUpDown>("vChipCount").Value = 8;
                // The form derives the timeout as the time to sweep 2^32 nonces at the clock in
                // MHz across the chips, cut down to tenths: 4294967296 × 10 / 300 / 1000000 / 8 ≈
                // 17.9, truncated to 17, giving 1.7 seconds.
                Assert.Equal((decimal)(int)(Math.Pow(2, 32) * 10 / 300 / 1000000 / 8) / 10, host.Get<NumericUpDown>("vTimeout").Value);
                host.Get<NumericUpDown>("vTimeout").Value = 2.5m;
                var avalon = Boards(host)[0];
                // WorkingTimeout holds tenths of a second, so 2.5 is stored as 25, while clock,
                // chip count and voltage are kept as set.
                Assert.Equal(new object[] { 300, 8, 25, 1.1m }, new object[] { avalon.HashClock, avalon.ASICCount, avalon.WorkingTimeout, avalon.VoltageSet });

                host.Get<Button>("bClear").PerformClick();
                // Clear sets the board's found, accepted, hardware-error and block counters to
                // zero and empties its last server error.
                Assert.Equal(new object[] { 0, 0, 0, 0, "" }, new object[] { avalon.FoundShares, avalon.SharesAccepted, avalon.HWError, avalon.BlockCounter, avalon.LastServerError });
            }
        }

        [Fact]
        public void AllButtonsConnectEveryListedPortAndAutoResetRestartsThem()
        {
            using (StandIn.Pool())
            using (var first = StandIn.Board("/dev/ttyUSB0"))
            using (var second = StandIn.Board("/dev/ttyUSB1"))
            using (var host = new FormHost())
            {
                host.Get<ComboBox>("vProtocol").SelectedIndex = Avalon;
                // StartAll opens every port in the serial list; the /dev/ttyUSB links show up
                // there, while COMnn links would not.
                host.Click("bStartAll");
                var ports = Boards(host).Select(b => b.serial.PortName).ToArray();
                Assert.Contains("/dev/ttyUSB0", ports);
                Assert.Contains("/dev/ttyUSB1", ports);
                Assert.True(host.Wait(() => first.Said("queued job") && second.Said("queued job")));

                host.Get<NumericUpDown>("vAutoResetTimeout").Value = 1;
                host.Get<CheckBox>("vAutoReset").Checked = true;
                // A board has restarted when it prints "queued job" after its first "queue: stop".
                Func<StandIn, bool> restarted = board => board.Lines.SkipWhile(l => !l.Contains("queue: stop")).Any(l => l.Contains("queued job"));
                // The auto-reset timeout is set to 1, so both boards should be stopped and
                // requeued within the 180-second wait.
                Assert.True(host.Wait(() => restarted(first) && restarted(second), 180));
                host.Get<CheckBox>("vAutoReset").Checked = false;

                host.Click("bStopAll");
                Assert.Empty(Boards(host));
            }
        }

        static void Report(Icarus board, uint nonce, byte id)
        {
            // Fills in the MCU's buffered nonce and its work slot id, then raises the received
            // flag, as a reply from the board would.
            board.MCUDevice.vLastNonceBufferedValue = nonce;
            board.MCUDevice.vLastNonceBufferedID = id;
            board.MCUDevice.ReceivedNonceBufferedFromMCU = true;
            // CheckMCUReceivedNonce must accept the reply as a buffered nonce before the caller
            // checks the counters.
            Assert.Equal(HEXMiner.Icarus.EStatusReceivedNonce.BufferedReceived, board.CheckMCUReceivedNonce());
        }

        [Fact]
        public void BufferedNonceIsMatchedOnThePreviousSlotElseCountedAsHardwareError()
        {
            using (StandIn.Pool())
            {
                // The data and midstate come from the getwork answer the Pool class holds in
                // DBG_REPLY, picked out as hex strings.
                string reply = new Pool().DBG_REPLY;
                byte[] data = Utils.ToBytes(Regex.Match(reply, "\"data\": \"([0-9a-f]+)").Groups[1].Value);
                byte[] midstate = Utils.ToBytes(Regex.Match(reply, "\"midstate\": \"([0-9a-f]+)").Groups[1].Value);
                byte[] other = (byte[])data.Clone();
                // Flipping one bit of byte 64, inside the header's second SHA-256 block, makes a
                // different work that the first work's nonce does not solve.
                other[64] ^= 1;
                var board = new Icarus { JsonPool = new Pool("user`1`http://localhost:8332"), FlagUseBuffers = true };
                // The real work sits in slot 4 and the changed copies in slots 5 and 6, so a match
                // can only come from slot 4.
                board.JsonWorkQueue[4] = new Work(data, midstate, 4);
                board.JsonWorkQueue[5] = new Work(other, midstate, 4);
                board.JsonWorkQueue[6] = new Work(other, midstate, 4);

                // Reported with id 5, the nonce is found in slot 4, one before it: FoundSharesPrev
                // and FoundShares become 1, and LastFoundNonceID is 4.
                Report(board, 0xEAB3560D, 5);
                Assert.Equal(new object[] { 1, 1, 0, (byte)4 }, new object[] { board.FoundSharesPrev, board.FoundShares, board.HWError, board.LastFoundNonceID });

                // Nonce + 1 with id 5 solves neither slot 4 nor slot 5, so it counts as a hardware
                // error and is kept in LastHWErrorNonce.
                Report(board, 0xEAB3560E, 5);
                Assert.Equal(new object[] { 1, 1, 0xEAB3560Eu }, new object[] { board.FoundShares, board.HWError, board.LastHWErrorNonce });

                // The next slot of the newest work is still empty.
                Report(board, 0xEAB3560E, 6);
                Assert.Equal(new object[] { 1, 2 }, new object[] { board.FoundShares, board.HWError });
            }
        }

        /// <summary>
        /// BitConverter reads in machine byte order, which is little-endian on the x86 machines
        /// these tests run on.
        /// </summary>
        static uint Word(byte[] bytes, int offset) => BitConverter.ToUInt32(bytes, offset);

        /// <summary>
        /// A right rotation of a 32-bit word; n must be between 1 and 31.
        /// </summary>
        static uint Rotate(uint x, int n) => (x >> n) | (x << (32 - n));

        /// <summary>
        /// The a and e values after SHA-256 rounds 0 to 2 from the midstate: A0, A1, A2, E0, E1, E2.
        /// </summary>
        static uint[] PreCalc(uint[] state, uint[] words)
        {
            // The first three SHA-256 round constants, one for each round computed here.
            uint[] k = { 0x428a2f98, 0x71374491, 0xb5c0fbcf };
            uint a = state[0], b = state[1], c = state[2], d = state[3], e = state[4], f = state[5], g = state[6], h = state[7];
            uint[] result = new uint[6];
            for (int i = 0; i < 3; i++)
            {
                // One SHA-256 compression round: t1 from h, Σ1(e), Ch(e,f,g), the round constant
                // and the message word, and t2 from Σ0(a) and Maj(a,b,c).
                uint t1 = h + (Rotate(e, 6) ^ Rotate(e, 11) ^ Rotate(e, 25)) + ((e & f) ^ (~e & g)) + k[i] + words[i];
                uint t2 = (Rotate(a, 2) ^ Rotate(a, 13) ^ Rotate(a, 22)) + ((a & b) ^ (a & c) ^ (b & c));
                h = g; g = f; f = e; e = d + t1; d = c; c = b; b = a; a = t1 + t2;
                // The a value of round i goes to slot i and the e value to slot i + 3, which gives
                // the order A0, A1, A2, E0, E1, E2.
                result[i] = a;
                result[i + 3] = e;
            }
            return result;
        }

        /// <summary>
        /// Checks the work fields of a record the form sent against the work the pool served.
        /// </summary>
        static void AssertWork(StandIn pool, byte[] record)
        {
            // Every frame has a 5-byte header, so record offset x is at index 5 + x; the 12 bytes
            // at 0x08 are header bytes 64 to 75.
            string merkle = Utils.ToString(record.Skip(5 + 0x08).Take(12).ToArray());
            // Hex characters 128 to 151 of the 80-byte data that was served are those same bytes
            // 64 to 75, and they pick out the work this record came from.
            Match served = pool.Lines.Select(l => Regex.Match(l, "served ([0-9a-f]{160}) midstate ([0-9a-f]{64})")).First(m => m.Success && m.Groups[1].Value.Substring(128, 24) == merkle);
            byte[] midstate = Utils.ToBytes(served.Groups[2].Value);
            Assert.Equal(midstate, record.Skip(5 + 0x28).Take(32).ToArray());
            // Recomputes the three rounds from the served midstate and the three record words at
            // 0x08, so it checks the form's values without trusting its own copy.
            uint[] expected = PreCalc(Enumerable.Range(0, 8).Select(i => Word(midstate, 4 * i)).ToArray(), Enumerable.Range(0, 3).Select(i => Word(record, 5 + 0x08 + 4 * i)).ToArray());
            // The record offsets of A0, A1, A2, E0, E1 and E2, in the order PreCalc returns them.
            int[] at = { 0x18, 0x14, 0x48, 0x24, 0x20, 0x1C };
            Assert.Equal(expected, at.Select(offset => Word(record, 5 + offset)).ToArray());
        }

        [Fact]
        public void QueueRecordAndDataBlockCarryTheWorkWhereTheAddressesSay()
        {
            using (var pool = StandIn.Pool())
            using (var wire = new Wire("COM13"))
            using (var host = new FormHost())
            {
                // Four chips set here come back as the 4 at 0x54 and as the four-way nonce split
                // in the data block.
                host.Get<NumericUpDown>("vChipCount").Value = 4;
                Connect(host, wire.Name, Avalon);
                byte[] record = null;
                // Waits for the first captured frame that starts with these five bytes and is 126
                // bytes long, which is the queue record.
                Assert.True(host.Wait(() => (record = wire.Find(new byte[] { (byte)'S', 60, (byte)'W', 0x00, 0x40 }, 6 + 120)) != null));
                // The frame must equal Wire.Frame of its first 125 bytes, so its last byte is the
                // one Frame derives from them.
                Assert.Equal(Wire.Frame(record.Take(125).Select(b => (int)b).ToArray()), record);
                AssertWork(pool, record);
                Assert.Equal(0u, Word(record, 5 + 0x4C));
                Assert.Equal(new byte[] { 0, 5 }, record.Skip(5 + 0x50).Take(2).ToArray());
                // The 450 is the ASIC clock from the settings file and the 4 is the chip count set
                // above.
                Assert.Equal(new ushort[] { 450, 4, 1489 }, new[] { 0x52, 0x54, 0x56 }.Select(o => BitConverter.ToUInt16(record, 5 + o)).ToArray());

                host.Get<CheckBox>("vUseQueueBuffer").Checked = false;
                byte[] block = null;
                // Direct mode writes a 150-byte frame with a different header in place of the
                // queue record.
                Assert.True(host.Wait(() => (block = wire.Find(new byte[] { (byte)'S', 72, (byte)'W', 0x00, 0x64 }, 6 + 144)) != null));
                Assert.Equal(Wire.Frame(block.Take(149).Select(b => (int)b).ToArray()), block);
                AssertWork(pool, block);
                // Sixteen starting nonces that split 2^32 across the 4 chips: n × 0x40000000 wraps
                // to 32 bits, so the sequence 0, 0x40000000, 0x80000000, 0xC0000000 repeats four
                // times.
                Assert.Equal(Enumerable.Range(0, 16).Select(n => (uint)(n * 0x40000000L)).ToArray(), Enumerable.Range(0, 16).Select(n => Word(block, 5 + 0x4C + 4 * n)).ToArray());
                Assert.Equal(new ushort[] { (19 + 4) * 2, 1 << 1 }, new[] { 0x8C, 0x8E }.Select(o => BitConverter.ToUInt16(block, 5 + o)).ToArray());
            }
        }
    }
}
