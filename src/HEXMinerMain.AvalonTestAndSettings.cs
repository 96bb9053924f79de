/*
 * Event handlers for a board test and settings screen that talks to the board over
 * serialPortAvalonTest through a local RAMArray copy of its registers. Write buttons copy a
 * control's value into RAMArray at the register address and then call WriteRequestSend. Read
 * buttons call ReadRequestSend or ReadRequest. Checkboxes flip one bit of a flag word with
 * BitUpdateInRAMAndSend. Other handlers edit the settings of the board picked by LastAvalonIndex
 * and recompute its working timeout from clock and chip count. iniMake and iniLoad keep settings
 * in a positional text file, so both must write and read lines in the same order.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security;
using System.Security.Principal;

namespace HEXMiner
{
    public partial class HEXMinerMain : Form
    {
    #region GUI

        private void vFlagSendTestWork_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox state becomes the value of bit FlagSendTestWorkPos in the flag word at
            // ADR.AVA_Data.Flags. The helper updates that bit in RAMArray and sends it in one
            // call.
            BitUpdateInRAMAndSend(serialPortAvalonTest, ADR.AVA_Data.Flags, ADR.AVA_Data.FlagSendTestWorkPos, vFlagSendTestWork.Checked);
        }
        private void bReadAVADataFlags_Click(object sender, EventArgs e)
        {
            // Flag words such as this one, PTCON and BUCK_Data.Flags are read with ReadRequest,
            // while the plain value registers below use ReadRequestSend.
            ReadRequest(serialPortAvalonTest, ADR.AVA_Data.Flags, 1);
        }

        private void vBuck_CheckedChanged(object sender, EventArgs e)
        {
            BitUpdateInRAMAndSend(serialPortAvalonTest, ADR.PTCON, ADR.PTCON_PTEN_POS, vBuck.Checked);
        }

        private void bReadPWMDuty_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.MDC, 1);
        }

        private void bWritePWMDuty_Click(object sender, EventArgs e)
        {
            // The two bytes copied match the count of 1 passed next, which is one 16-bit register.
            // BitConverter uses machine byte order, so on a little-endian PC a duty of 1000
            // (0x03E8) is stored as E8 03 from ADR.MDC. The decimal-to-ushort cast drops any
            // fraction.
            Array.Copy(BitConverter.GetBytes((ushort)vPWMDuty.Value), 0, RAMArray, ADR.MDC, 2);
            // RAMArray must be filled before this call, because the request sends the bytes at
            // that address.
            WriteRequestSend(serialPortAvalonTest, ADR.MDC, 1);
        }

        private void bReadPWMPeriod_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.PTPER, 1);
        }

        private void bWritePWMPeriod_Click(object sender, EventArgs e)
        {
            // Uses the same two-byte, little-endian-on-PC copy as the duty write, here at
            // ADR.PTPER.
            Array.Copy(BitConverter.GetBytes((ushort)vPWMPeriod.Value), 0, RAMArray, ADR.PTPER, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.PTPER, 1);
        }

        private void bReadBuck_Click(object sender, EventArgs e)
        {
            ReadRequest(serialPortAvalonTest, ADR.PTCON, 1);
        }

        private void bReadLastVoltage_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.BUCK_Data.LastVoltage, 1);
        }
        private void bWriteLastVoltage_Click(object sender, EventArgs e)
        {
            // Each BUCK_Data write below follows the same pattern: the control value is cut to
            // ushort, its two bytes go into RAMArray at the field address, and one register is
            // sent.
            Array.Copy(BitConverter.GetBytes((ushort)vLastVoltage.Value), 0, RAMArray, ADR.BUCK_Data.LastVoltage, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.BUCK_Data.LastVoltage, 1);
        }

        private void bReadRefVoltage_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.BUCK_Data.RefVoltage, 1);
        }

        private void bWriteRefVoltage_Click(object sender, EventArgs e)
        {
            Array.Copy(BitConverter.GetBytes((ushort)vRefVoltage.Value), 0, RAMArray, ADR.BUCK_Data.RefVoltage, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.BUCK_Data.RefVoltage, 1);
        }

        private void bReadMinVoltage_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.BUCK_Data.MinVoltage, 1);
        }

        private void bWriteMinVoltage_Click(object sender, EventArgs e)
        {
            Array.Copy(BitConverter.GetBytes((ushort)vMinVoltage.Value), 0, RAMArray, ADR.BUCK_Data.MinVoltage, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.BUCK_Data.MinVoltage, 1);
        }

        private void bReadMeasureCoef_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.BUCK_Data.MeasureCoef, 1);
        }

        private void bWriteMeasureCoef_Click(object sender, EventArgs e)
        {
            // Stores the measurement coefficient as a raw 16-bit value. Any scaling is left to the
            // board.
            Array.Copy(BitConverter.GetBytes((ushort)vMeasureCoef.Value), 0, RAMArray, ADR.BUCK_Data.MeasureCoef, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.BUCK_Data.MeasureCoef, 1);
        }

        private void bReadMaxDutyCoef_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.BUCK_Data.MaxDutyCoef, 1);
        }

        private void bWriteMaxDutyCoef_Click(object sender, EventArgs e)
        {
            Array.Copy(BitConverter.GetBytes((ushort)vMaxDutyCoef.Value), 0, RAMArray, ADR.BUCK_Data.MaxDutyCoef, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.BUCK_Data.MaxDutyCoef, 1);
        }

        private void bReadMinDutyCoef_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.BUCK_Data.MinDutyCoef, 1);
        }

        private void bWriteMinDutyCoef_Click(object sender, EventArgs e)
        {
            Array.Copy(BitConverter.GetBytes((ushort)vMinDutyCoef.Value), 0, RAMArray, ADR.BUCK_Data.MinDutyCoef, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.BUCK_Data.MinDutyCoef, 1);
        }
        private void bReadFinestTimeout_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.BUCK_Data.FinestTimeout, 1);
        }

        private void bWriteFinestTimeout_Click(object sender, EventArgs e)
        {
            // The timeout goes to the board as a raw 16-bit count, in whatever unit the board
            // firmware uses.
            Array.Copy(BitConverter.GetBytes((ushort)vFinestTimeout.Value), 0, RAMArray, ADR.BUCK_Data.FinestTimeout, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.BUCK_Data.FinestTimeout, 1);
        }

        private void bReadFinestDiff_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.BUCK_Data.FinestDiff, 1);
        }

        private void bWriteFinestDiff_Click(object sender, EventArgs e)
        {
            Array.Copy(BitConverter.GetBytes((ushort)vFinestDiff.Value), 0, RAMArray, ADR.BUCK_Data.FinestDiff, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.BUCK_Data.FinestDiff, 1);
        }

        private void bReadBuckFlags_Click(object sender, EventArgs e)
        {
            ReadRequest(serialPortAvalonTest, ADR.BUCK_Data.Flags, 1);
        }

        private void vTrackVoltage_CheckedChanged(object sender, EventArgs e)
        {
            // Each checkbox here and in the next two handlers owns one bit of the shared
            // BUCK_Data.Flags word. The bit positions differ, so toggling one leaves the others as
            // RAMArray holds them.
            BitUpdateInRAMAndSend(serialPortAvalonTest, ADR.BUCK_Data.Flags, ADR.BUCK_Data.UseVoltageTrackingPos, vTrackVoltage.Checked);

        }

        private void vFineIncrease_CheckedChanged(object sender, EventArgs e)
        {
            BitUpdateInRAMAndSend(serialPortAvalonTest, ADR.BUCK_Data.Flags, ADR.BUCK_Data.UseFinestIncreasePos, vFineIncrease.Checked);

        }

        private void vFineDecrease_CheckedChanged(object sender, EventArgs e)
        {
            BitUpdateInRAMAndSend(serialPortAvalonTest, ADR.BUCK_Data.Flags, ADR.BUCK_Data.UseFinestDecreasePos, vFineDecrease.Checked);

        }

        private void HEXMinerMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are written out on every close, so the file always reflects the controls at
            // that moment.
            iniMake();
        }

        private void bStartStratum_Click(object sender, EventArgs e)
        {
            // Starts mining_proxy.exe from the folder in path and passes the selected options text
            // as its command line. The call does not wait for the process to exit.
            Process.Start(path + "\\mining_proxy.exe", vStratumConverterOptions.Text);
        }

        private void vTimeout_ValueChanged(object sender, EventArgs e)
        {
            // If no board is selected (index below 0), the control changes but no board is
            // updated.
            if (LastAvalonIndex >= 0)
            {
                // WorkingTimeout is kept in tenths of the displayed value. For example, 2.5 in
                // vTimeout is stored as 25.
                Avalon[LastAvalonIndex].WorkingTimeout = (int)(vTimeout.Value * 10);
            }
        }

        private void vHashClockAsic_ValueChanged(object sender, EventArgs e)
        {
            if (LastAvalonIndex >= 0)
            {
                Avalon[LastAvalonIndex].HashClock = (int)vHashClockAsic.Value;

                // Recomputes the timeout as 2^32 divided by HashClock×10^6×ASICCount, times 10 for
                // tenths. With a clock of 282 and 10 chips: 42949672960/282 = 152303804.8, /10^6 =
                // 152.30, /10 = 15.23, so the int is 15. Math.Pow makes the whole expression
                // double, so the int divisors do not truncate partway.
                Avalon[LastAvalonIndex].WorkingTimeout =
                    (int)(Math.Pow(2, 32) * 10 / Avalon[LastAvalonIndex].HashClock / 1000000 / Avalon[LastAvalonIndex].ASICCount);

                // Setting vTimeout.Value fires vTimeout_ValueChanged. That handler writes back
                // (int)(1.5×10) = 15, the same value, so the two stay consistent.
                vTimeout.Value = (decimal)Avalon[LastAvalonIndex].WorkingTimeout / 10;
            }

        }

        private void vChipCount_ValueChanged(object sender, EventArgs e)
        {
            if (LastAvalonIndex >= 0)
            {
                // The new count is stored before the clamp below, so the board record never keeps
                // a count of 0 or less.
                Avalon[LastAvalonIndex].ASICCount = (int)vChipCount.Value;

                // Keeps the divisor in the timeout formula from being zero. The control itself may
                // still show 0.
                if (Avalon[LastAvalonIndex].ASICCount <= 0) Avalon[LastAvalonIndex].ASICCount = 1;

                Avalon[LastAvalonIndex].WorkingTimeout =
                    (int)(Math.Pow(2, 32) * 10 / Avalon[LastAvalonIndex].HashClock / 1000000 / Avalon[LastAvalonIndex].ASICCount);

                vTimeout.Value = (decimal)Avalon[LastAvalonIndex].WorkingTimeout / 10;
            }

        }

        private void vVoltageSet_ValueChanged(object sender, EventArgs e)
        {
            if (LastAvalonIndex >= 0)
            {
                Avalon[LastAvalonIndex].VoltageSet = vVoltageSet.Value;

                // Maps 0..3.3 onto the 12-bit range 0..4095. For example, 1.2 gives 1.2/3.3×4095 =
                // 1489.09, which truncates to 1489.
                ushort voltageCode = (ushort)((float)Avalon[LastAvalonIndex].VoltageSet / 3.3f * 4095f);
                // The code is only placed in RAMArray at RefVoltage and is not sent here.
                // FlagSetVoltage is set so code that checks that flag can act on it.
                Array.Copy(BitConverter.GetBytes(voltageCode), 0, RAMArray, ADR.BUCK_Data.RefVoltage, 2);

                Avalon[LastAvalonIndex].FlagSetVoltage = true;
            }
        }

        private void bReadRCON_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.RCON, 1);
        }

        private void bWriteRCON_Click(object sender, EventArgs e)
        {
            // Writes RCON with the same two-byte copy as the other registers.
            Array.Copy(BitConverter.GetBytes((ushort)vRCON.Value), 0, RAMArray, ADR.RCON, 2);
            WriteRequestSend(serialPortAvalonTest, ADR.RCON, 1);
        }

        private void bClear_Click(object sender, EventArgs e)
        {
            if (LastAvalonIndex >= 0)
            {
                // Resets every share, error, block and reconnect counter of the selected board.
                // StartTicks restarts at the current time, so any elapsed time measured from it
                // starts again from zero.
                ClearListBoxInfo();
                Avalon[LastAvalonIndex].SharesAccepted = 0;
                Avalon[LastAvalonIndex].FoundShares = 0;
                Avalon[LastAvalonIndex].LastServerError = "";
                Avalon[LastAvalonIndex].LastFoundNonce = 0;
                Avalon[LastAvalonIndex].HWError = 0;
                Avalon[LastAvalonIndex].LastHWErrorNonce = 0;
                Avalon[LastAvalonIndex].StartTicks = DateTime.Now.Ticks;
                Avalon[LastAvalonIndex].FoundSharesPrev = 0;
                Avalon[LastAvalonIndex].FoundSharesNext = 0;
                Avalon[LastAvalonIndex].BlockCounter = 0;
                Avalon[LastAvalonIndex].PrevBlock = "";
                Avalon[LastAvalonIndex].TryReConnect = 0;
                Avalon[LastAvalonIndex].FailReConnect = 0;
            }
        }

        private void StopAllBoards()
        {
            // The loop ends only once TryDisconnectBoard has removed the board at index 0 on each
            // pass and shrunk Avalon to zero length.
            while (Avalon.Length > 0)
            {
                TryDisconnectBoard(new BoardTypeIndex(BoardType.Avalon, 0));
            }
        }

        private void StartAllBoards()
        {
            // If the text does not parse, the default 115200 is used.
            int baudRate = 115200;
            // TryParse writes 0 into baudRate when it fails, so the default has to be assigned
            // again here.
            if (!int.TryParse(vSerialBaudRate.Text, out baudRate)) baudRate = 115200;
            // A connection is attempted on every listed port name, whether or not a board is
            // attached. All ports share one baud rate.
            for (int i = 0; i < vSerialPortName.Items.Count; i++)
            {
                TryConnectBoard(vSerialPortName.Items[i].ToString(), baudRate);
            }
        }
        
        #endregion

        private void bStartAll_Click(object sender, EventArgs e)
        {
            // Runs first because StartAllBoards goes through whatever vSerialPortName.Items holds
            // at that moment.
            UartGUI_ComboBoxPortNameFill(vSerialPortName);

            StartAllBoards();
        }

        private void bStopAll_Click(object sender, EventArgs e)
        {
            StopAllBoards();
        }

        private void vFlagSendTestInitWork_CheckedChanged(object sender, EventArgs e)
        {
            BitUpdateInRAMAndSend(serialPortAvalonTest, ADR.AVA_Data.Flags, ADR.AVA_Data.FlagSendTestInitWorkPos, vFlagSendTestInitWork.Checked);
        }

        private void iniMake()
        {
            // File.CreateText replaces any existing file. The line order written here is the order
            // iniLoad expects, so a new setting must be added at the same position in both
            // methods.
            using (StreamWriter writer = File.CreateText(iniFilePath))
            {
                int intV = 0;
                // The marker line is optional. iniLoad checks the first line for it and sets
                // FlConfiguration when it is present.
                if (FlConfiguration)
                {
                    writer.WriteLine("Configuration");
                }
                // iniLoad reads this line back as an integer and shows it as "COM" plus the
                // number, so 3 becomes COM3.
                writer.WriteLine(PortName);

                // A negative window position is saved as 0, so the restored window starts on
                // screen.
                if (Left >= 0)
                    intV = Left;
                else
                    intV = 0;
                writer.WriteLine(intV);

                if (Top >= 0)
                    intV = Top;
                else
                    intV = 0;
                writer.WriteLine(intV);

                // Sizes below MinimumSize are saved as the minimum. iniLoad rejects anything
                // smaller anyway.
                if (Width >= MinimumSize.Width)
                    intV = Width;
                else
                    intV = MinimumSize.Width;
                writer.WriteLine(intV);

                if (Height >= MinimumSize.Height)
                    intV = Height;
                else
                    intV = MinimumSize.Height;
                writer.WriteLine(intV);
                // Booleans are written as "True" or "False". iniLoad treats any line other than
                // exactly "False" as true.
                writer.WriteLine(vAutoStartStratum.Checked);
                writer.WriteLine(vAvalonProtocolOnly.Checked);
                writer.WriteLine(vUseGlobalStatistics.Checked);
                writer.WriteLine(vUseQueueBuffer.Checked);
                writer.WriteLine(cNoConnectTimeout.Checked);
                writer.WriteLine(cNoConnectAtStartup.Checked);

                // Each list is written as a header line, one item per line, an index header, then
                // SelectedIndex. iniLoad collects items until it meets the index header.
                writer.WriteLine("[Pool]");
                foreach (object obj in vPool.Items)
                {
                    writer.WriteLine((string)obj);
                }
                writer.WriteLine("[PoolIndex]");
                // SelectedIndex is -1 when nothing is selected. iniLoad accepts -1 and so restores
                // an empty selection.
                writer.WriteLine(vPool.SelectedIndex);

                writer.WriteLine("[UserName]");
                foreach (object obj in vUserName.Items)
                {
                    writer.WriteLine((string)obj);
                }

                writer.WriteLine("[UserNameIndex]");
                writer.WriteLine(vUserName.SelectedIndex);

                writer.WriteLine("[Password]");
                foreach (object obj in vPassword.Items)
                {
                    writer.WriteLine((string)obj);
                }

                writer.WriteLine("[PasswordIndex]");
                writer.WriteLine(vPassword.SelectedIndex);

                writer.WriteLine("[StratumConverterOptions]");
                foreach (object obj in vStratumConverterOptions.Items)
                {
                    writer.WriteLine((string)obj);
                }

                writer.WriteLine("[StratumConverterOptionsIndex]");
                writer.WriteLine(vStratumConverterOptions.SelectedIndex);

                // These trailing values have no headers and are read back purely by position:
                // Bitfury, voltage, clock, auto reset, then timeout.
                writer.WriteLine(vBitfury.Checked);
                writer.WriteLine(vVoltageSet.Value);
                writer.WriteLine(vHashClockAsic.Value);
                writer.WriteLine(vAutoReset.Checked);
                writer.WriteLine(vAutoResetTimeout.Value);
            }
        }
        private void iniLoad()
        {
            // Without the file, every control keeps its designer default.
            if (File.Exists(iniFilePath))
            {
                using (StreamReader reader = File.OpenText(iniFilePath))
                {
                    int intV = 0;
                    string str = "";
                    decimal val = 0;
                    // Any exception stops reading at that point. Values applied before the failure
                    // stay set, and the rest keep their defaults because the catch is empty.
                    try
                    {
                        str = reader.ReadLine();
                        // The first line is either the "Configuration" marker followed by the port
                        // line, or the port line itself.
                        if (str == "Configuration")
                        {
                            FlConfiguration = true;
                            str = reader.ReadLine();
                        }

                        if (int.TryParse(str, out intV))
                        {
                            vPortName.Text = "COM" + intV.ToString();
                        }

                        // Each position or size is applied only if it parses and passes the same
                        // bound iniMake uses. Otherwise the current value stays.
                        if (int.TryParse(reader.ReadLine(), out intV))
                        {
                            if (intV >= 0)
                            {
                                Left = intV;
                            }
                        }
                        if (int.TryParse(reader.ReadLine(), out intV))
                        {
                            if (intV >= 0)
                            {
                                Top = intV;
                            }
                        }
                        if (int.TryParse(reader.ReadLine(), out intV))
                        {
                            if (intV >= MinimumSize.Width)
                            {
                                Width = intV;
                            }
                        }
                        if (int.TryParse(reader.ReadLine(), out intV))
                        {
                            if (intV >= MinimumSize.Height)
                            {
                                Height = intV;
                            }
                        }
                        // Only an exact "False" clears a box. A missing line (null at end of file)
                        // sets the box to true.
                        vAutoStartStratum.Checked = (reader.ReadLine() == "False") ? false : true;
                        vAvalonProtocolOnly.Checked = (reader.ReadLine() == "False") ? false : true;
                        vUseGlobalStatistics.Checked = (reader.ReadLine() == "False") ? false : true;
                        vUseQueueBuffer.Checked = (reader.ReadLine() == "False") ? false : true;
                        cNoConnectTimeout.Checked = (reader.ReadLine() == "False") ? false : true;
                        cNoConnectAtStartup.Checked = (reader.ReadLine() == "False") ? false : true;
                        
                        // The sections are optional but checked in a fixed order. Each handled
                        // section reads the following line into str, so the next if tests that
                        // line.
                        str = reader.ReadLine();
                        if (str == "[Pool]")
                        {
                            vPool.Items.Clear();
                            str = reader.ReadLine();
                            // If the index header never appears, ReadLine returns null at end of
                            // file. Items.Add(null) then throws ArgumentNullException, which ends
                            // the load in the catch.
                            while (str != "[PoolIndex]")
                            {
                                vPool.Items.Add(str);
                                str = reader.ReadLine();
                            }
                            // Only the upper bound is checked. An index of -1 passes and clears
                            // the selection, while a value below -1 makes the SelectedIndex setter
                            // throw.
                            if (int.TryParse(reader.ReadLine(), out intV))
                            {
                                if (intV < vPool.Items.Count)
                                {
                                    vPool.SelectedIndex = intV;
                                }
                                else
                                {
                                    // An index past the end of the list leaves no item applied and
                                    // blanks the text.
                                    vPool.Text = "";
                                }
                            }
                            str = reader.ReadLine();
                        }

                        if (str == "[UserName]")
                        {
                            vUserName.Items.Clear();
                            str = reader.ReadLine();
                            while (str != "[UserNameIndex]")
                            {
                                vUserName.Items.Add(str);
                                str = reader.ReadLine();
                            }
                            if (int.TryParse(reader.ReadLine(), out intV))
                            {
                                if (intV < vUserName.Items.Count)
                                {
                                    vUserName.SelectedIndex = intV;
                                }
                                else
                                {
                                    vUserName.Text = "";
                                }
                            }
                            str = reader.ReadLine();
                        }

                        if (str == "[Password]")
                        {
                            vPassword.Items.Clear();
                            str = reader.ReadLine();
                            while (str != "[PasswordIndex]")
                            {
                                vPassword.Items.Add(str);
                                str = reader.ReadLine();
                            }
                            if (int.TryParse(reader.ReadLine(), out intV))
                            {
                                if (intV < vPassword.Items.Count)
                                {
                                    vPassword.SelectedIndex = intV;
                                }
                                else
                                {
                                    vPassword.Text = "";
                                }
                            }
                            str = reader.ReadLine();
                        }

                        // Unlike the three sections above, this block does not read a further
                        // line. The next ReadLine takes the Bitfury line that iniMake writes right
                        // after this index.
                        if (str == "[StratumConverterOptions]")
                        {
                            vStratumConverterOptions.Items.Clear();
                            str = reader.ReadLine();
                            while (str != "[StratumConverterOptionsIndex]")
                            {
                                vStratumConverterOptions.Items.Add(str);
                                str = reader.ReadLine();
                            }
                            if (int.TryParse(reader.ReadLine(), out intV))
                            {
                                if (intV < vStratumConverterOptions.Items.Count)
                                {
                                    vStratumConverterOptions.SelectedIndex = intV;
                                }
                                else
                                {
                                    vStratumConverterOptions.Text = "";
                                }
                            }
                        }

                        vBitfury.Checked = (reader.ReadLine() == "False") ? false : true;

                        if (decimal.TryParse(reader.ReadLine(), out val))
                        {
                            // An in-range value is applied. An out-of-range value is not applied,
                            // and the control's Maximum is reset to the board-type limit chosen by
                            // the Bitfury box already loaded above.
                            if (val <= vVoltageSet.Maximum && val >= vVoltageSet.Minimum)
                            {
                                vVoltageSet.Value = val;
                            }
                            else
                            {
                                if (vBitfury.Checked)
                                {
                                    vVoltageSet.Maximum = MAX_VOLTAGE_BITFURY;
                                }
                                else
                                {
                                    vVoltageSet.Maximum = MAX_VOLTAGE_AVALON;
                                }
                            }
                        }

                        if (decimal.TryParse(reader.ReadLine(), out val))
                        {
                            // Applies the same rule to the clock: use the value if it is in range,
                            // otherwise reset the Maximum by board type.
                            if (val <= vHashClockAsic.Maximum && val >= vHashClockAsic.Minimum)
                            {
                                vHashClockAsic.Value = val;
                            }
                            else
                            {
                                if (vBitfury.Checked)
                                {
                                    vHashClockAsic.Maximum = MAX_CLOCK_BITFURY;
                                }
                                else
                                {
                                    vHashClockAsic.Maximum = MAX_CLOCK_AVALON;
                                }
                            }
                        }

                        vAutoReset.Checked = (reader.ReadLine() == "False") ? false : true;

                        if (decimal.TryParse(reader.ReadLine(), out val))
                        {
                            // A value above the maximum is clamped. A value below the minimum
                            // makes the Value setter throw and ends the load in the catch.
                            if (val > vAutoResetTimeout.Maximum)
                            {
                                val = vAutoResetTimeout.Maximum;
                            }
                            vAutoResetTimeout.Value = val;
                        }

                    }
                    catch
                    {

                    }
                    
                }

            }
        }

        private void vPool_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBoxUpdateProcess(vPool, e);
        }

        private void ComboBoxUpdateProcess(ComboBox comboBox, KeyEventArgs e)
        {
            // Shift+Delete removes the selected item from the list. Because iniMake saves Items,
            // the removal persists after the next close.
            if (e.Shift)
            {
                // Any other key pressed with Shift is ignored.
                if (e.KeyCode != Keys.Delete)
                {
                }
                else if (comboBox.SelectedIndex >= 0)
                {
                    // Nothing happens when no item is selected (index -1).
                    comboBox.Items.RemoveAt(comboBox.SelectedIndex);
                }
            }
        }

        private void vUserName_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBoxUpdateProcess(vUserName, e);
        }

        private void vPassword_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBoxUpdateProcess(vPassword, e);
        }

        private void vStratumConverterOptions_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBoxUpdateProcess(vStratumConverterOptions, e);
        }

        private void bFillData_Click(object sender, EventArgs e)
        {
            string resString;
            string resMidState;
            string resHashInput;

            if (vFillData.SelectedIndex == 0) //Bitcoin test data
            {
                // Only index 0 fills data. Any other selection leaves the text boxes unchanged.
                resString = new Pool().DBG_REPLY;

                // Splits the reply into the midstate and hash-input strings that are shown in the
                // two text boxes.
                new Pool().ParseDataForASIC(resString, out resMidState, out resHashInput);

                vMidState.Text = resMidState;
                vHashInput.Text = resHashInput;
            }

        }

        private void vFlagDebugBreak_CheckedChanged(object sender, EventArgs e)
        {
            BitUpdateInRAMAndSend(serialPortAvalonTest, ADR.AVA_Data.Flags, ADR.AVA_Data.FlagDebugBreakPos, vFlagDebugBreak.Checked);
        }

        private void vAutoResetTimeout_ValueChanged(object sender, EventArgs e)
        {
            // Changing the timeout restarts AutoResetCounter from 0, so counting starts fresh
            // against the new limit.
            AutoResetCounter = 0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose (disposing true).
            // The base Form cleanup runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
