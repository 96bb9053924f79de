/*
 * Tests drive the form's utilities tab through FormHost and check the work classes against the
 * debug pool reply. The getwork data, midstate and target are pulled from that reply by regex. The
 * hex helpers and the word-swapped header let the expected hashes be computed directly with
 * SHA256. The UI test's clicks run in sequence on shared text boxes: fill data is checked to set
 * the hash input and midstate, and then the midstate hash button runs.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace HEXMiner.Tests
{
    public class UtilitiesTests
    {
        static readonly string Reply = new Pool().DBG_REPLY;
        /// <summary>
        /// The regex captures the run of lowercase hex digits after the "data" key. The midstate
        /// line below does the same for its key.
        /// </summary>
        static readonly string Data = Regex.Match(Reply, "\"data\": \"([0-9a-f]+)").Groups[1].Value;
        static readonly string MidState = Regex.Match(Reply, "\"midstate\": \"([0-9a-f]+)").Groups[1].Value;

        static string Hex(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("x2")));

        /// <summary>
        /// Two hex digits make one byte, so "616263" gives 0x61, 0x62, 0x63. An odd last digit is
        /// dropped.
        /// </summary>
        static byte[] Bytes(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => System.Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();

        /// <summary>
        /// The header as it is hashed: each 4-byte word of the getwork data turned round.
        /// </summary>
        static byte[] Header(int bytes) => Enumerable.Range(0, bytes).Select(i => Bytes(Data)[i - i % 4 + 3 - i % 4]).ToArray();

        [Fact]
        public void UtilitiesTabButtonsGiveTheirFigures()
        {
            using (var host = new FormHost())
            {
                var input = host.Get<TextBox>("vUtilInput");
                var output = host.Get<TextBox>("vUtilOutput");
                // Each 32-bit word has its four bytes reversed, and the "0x" prefixes and
                // separators do not appear in the output.
                input.Text = "0x01020304, 0x05060708";
                host.Click("bEndianFlip32Bit");
                Assert.Equal("0403020108070605", output.Text);
                input.Text = "01 02 03 04 05";
                host.Click("bReverseBytes");
                Assert.Equal("0504030201", output.Text);

                var hashInput = host.Get<TextBox>("vHashInput");
                var sha = SHA256.Create();
                hashInput.Text = "61 62 63";
                host.Click("bHash");
                Assert.Equal(Hex(sha.ComputeHash(Bytes("616263"))), host.Get<TextBox>("vHashOutput").Text);
                Assert.Equal(Hex(sha.ComputeHash(sha.ComputeHash(Bytes("616263")))), host.Get<TextBox>("vDoubleHash").Text);

                // The first 64 header bytes are exactly one SHA-256 block. The midstate of that
                // block should equal the pool's midstate.
                hashInput.Text = Hex(Header(64));
                host.Click("bCalcMidState");
                Assert.Equal(MidState, host.Get<TextBox>("vMidState").Text);

                host.Get<TextBox>("vMidState").Text = "";
                host.Get<ComboBox>("vFillData").SelectedIndex = 0;
                host.Click("bFillData");
                Assert.Equal(MidState, host.Get<TextBox>("vMidState").Text);
                // The first 128 hex digits are the 64 bytes already covered by the midstate. The
                // next 32 digits are the 16 bytes that complete the 80-byte header.
                Assert.Equal(Data.Substring(128, 32), hashInput.Text);

                host.Click("bHashFromMidState");
                Assert.Equal(Hex(sha.ComputeHash(Header(80))), host.Get<TextBox>("vHashOutput").Text);
                Assert.Equal(Hex(sha.ComputeHash(sha.ComputeHash(Header(80)))), host.Get<TextBox>("vDoubleHash").Text);
                Assert.Equal(System.BitConverter.ToUInt32(Bytes(Data), 64), (uint)host.Get<NumericUpDown>("vMerkle0").Value);
                // This is the same nonce that the second test finds to meet the target.
                Assert.Equal(0xEAB3560Du, (uint)host.Get<NumericUpDown>("vMerkle3Nonce").Value);
            }
        }

        [Fact]
        public void GoldenNonceMeetsDifficultyAndItsNeighbourDoesNot()
        {
            var work = new Work(Utils.ToBytes(Data), Utils.ToBytes(MidState), 4);
            uint nonce = 0xEAB3560D;
            // The nonce 0xEAB3560D gives a share, while the next nonce up does not. The pool
            // target works out to difficulty 4.
            Assert.True(work.FindShareFromMidState(ref nonce, 1, false));
            nonce = 0xEAB3560E;
            Assert.False(work.FindShareFromMidState(ref nonce, 1, false));
            Assert.Equal(4, Utils.GetDifficultyFromHEXString(Regex.Match(Reply, "\"target\": \"([0-9a-f]+)").Groups[1].Value));

            // Clone passes a copy, so any change CalculateMidState makes to its argument leaves
            // work.Data32First512 as it was.
            Assert.Equal(Utils.ConvertByteTo32BitArray(Utils.ToBytes(MidState)), work.CalculateMidState((uint[])work.Data32First512.Clone()));

            // Work with no midstate from the pool computes its own.
            var computed = new Work(Utils.ToBytes(Data), new byte[0], 4);
            Assert.Equal(work.DataIcarus, computed.DataIcarus);
        }
    }
}
