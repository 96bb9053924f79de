using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace HEXMiner.Tests
{
    public class AvalonTestTabTests
    {
        static FormHost Connect(string port)
        {
            var host = new FormHost();
            host.Get<ComboBox>("vPortName").Text = port;
            host.Click("bAConnect");
            return host;
        }

        [Fact]
        public void ConnectsByNameStoresAndReadsBackRegistersAndFlagsAndDropsASilentBoard()
        {
            using (var board = StandIn.Board("COM12"))
            {
                using (var host = Connect("COM12"))
                {
                    Assert.True(host.Wait(() => host.Form.Text.StartsWith("HEX Miner ver.") && host.Form.Text.EndsWith(" - Device ver.1.0.0.3 Connected")));
                    var duty = host.Get<NumericUpDown>("vPWMDuty");
                    duty.Value = 1234;
                    host.Click("bWritePWMDuty");
                    host.Wait(() => false, 1);
                    duty.Value = 0;
                    host.Click("bReadPWMDuty");
                    Assert.True(host.Wait(() => duty.Value == 1234));

                    host.Get<CheckBox>("vFlagSendTestWork").Checked = true;
                    host.Wait(() => false, 1);

                    var clock = host.Get<NumericUpDown>("vHashClock");
                    clock.Value = 200;
                    host.Click("bSetHashClock");
                    clock.Value = 0;
                    host.Click("bGetHashClock");
                    Assert.Equal(200, clock.Value);
                }
                using (var host = Connect("COM12"))
                {
                    Assert.True(host.Wait(() => host.Form.Text.EndsWith("Connected")));
                    Assert.False(host.Get<CheckBox>("vFlagSendTestWork").Checked);
                    host.Click("bReadAVADataFlags");
                    Assert.True(host.Wait(() => host.Get<CheckBox>("vFlagSendTestWork").Checked));
                    Assert.False(host.Get<CheckBox>("vFlagSendWork").Checked);

                    board.Dispose();
                    Assert.True(host.Wait(() => host.Form.Text.EndsWith(" - Device Disconnected")));
                }
            }
        }

        [Fact]
        public void AMissingPortIsNotShownOpenedAndASingleDigitPortOpensByNameAndReopensToSend()
        {
            using (StandIn.Board("COM3"))
            using (var host = Connect("COM55"))
            {
                Assert.Equal("COM55 could not open", host.Get<Label>("lStatus").Text);
                Assert.Equal("Connect", host.Get<Button>("bAConnect").Text);

                host.Get<ComboBox>("vPortName").Text = "COM3";
                host.Click("bAConnect");
                Assert.True(host.Wait(() => host.Form.Text.EndsWith(" - Device ver.1.0.0.3 Connected")));
                // With Auto Connect off, the closed port is not searched away from COM3.
                host.Get<CheckBox>("cAutoConnect").Checked = false;
                host.Click("bAConnect");
                Assert.True(host.Wait(() => host.Form.Text.EndsWith(" - Device Disconnected")));
                host.Click("bWritePWMDuty");
                Assert.True(host.Wait(() => host.Form.Text.EndsWith(" - Device ver.1.0.0.3 Connected")));
            }
        }

        static FormHost ConnectTo(Wire wire)
        {
            var host = Connect(wire.Name);
            Assert.True(host.Wait(() => wire.Received().Count >= 8));
            wire.Send(Wire.Frame('S', 4, 'R', 0xEE, 0x13, 'U', 'N', 'A', 'C', 3, 0, 0, 1));
            Assert.True(host.Wait(() => host.Form.Text.EndsWith("Connected")));
            return host;
        }

        [Fact]
        public void BadChecksumIsDroppedAndCountedAndAReadAnswerFillsOnlyTheFieldsItCoversWhole()
        {
            using (var wire = new Wire("COM13"))
            using (var host = ConnectTo(wire))
            {
                byte[] bad = Wire.Frame('S', 1, 'R', 0x0A, 0x0C, 0x34, 0x12);
                bad[bad.Length - 1]++;
                wire.Send(bad);
                Assert.True(host.Wait(() => host.Get<NumericUpDown>("vCSBad").Value == 1));
                // A trace frame whose count byte has bit 6 set carries a 3-byte time.
                wire.Send(Wire.Frame('S', 0x40, 0x46, 1, 2, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0x11, 0x22, 0x33, 0x44));
                // The form shows, each tick, what the last answer of that tick covers.
                wire.Send(Wire.Frame('S', 1, 'R', 0x00, 0x68, 0x02, 0x01));
                Assert.True(host.Wait(() => host.Get<NumericUpDown>("vLastVoltage").Value == 0x0102));
                wire.Send(Wire.Frame('S', 1, 'R', 0xEE, 0x13, 0x55, 0x55));
                host.Wait(() => false, 1);
                Assert.Equal(0, host.Get<NumericUpDown>("vPWMDuty").Value);
                Assert.Equal(0, host.Get<NumericUpDown>("vRefVoltage").Value);
                Assert.Equal(0x43414E55, host.Get<NumericUpDown>("vDeviceCode").Value);
                Assert.Equal(1, host.Get<NumericUpDown>("vCSBad").Value);
            }
        }

        [Fact]
        public void WriteFrameCarriesTheWordsOfTheRamImageAndTheirChecksum()
        {
            using (var wire = new Wire("COM13"))
            using (var host = ConnectTo(wire))
            {
                wire.Received().Clear();
                host.Get<NumericUpDown>("vPWMDuty").Value = 0x1234;
                host.Click("bWritePWMDuty");
                byte[] expected = Wire.Frame('S', 1, 'W', 0x0A, 0x0C, 0x34, 0x12);
                Assert.True(host.Wait(() => wire.Find(expected, 0) != null));
            }
        }
    }
}
