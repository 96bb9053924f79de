/*
 * Runs the repeated mining pass for the Avalon devices and handles the test-tab controls that read
 * and write a device's memory over a serial port. On each pass, every device in Avalon gets its
 * timeouts processed and status requests sent. When its work-answer status is 0, it fetches pool
 * work, loads it into the device's queue and sends it. It then drains the serial buffer for found
 * nonces, which are de-duplicated per queued job, and refreshes either a per-device table or a
 * single-device detail view. The test handlers stage values in the local RAMArray mirror at ADR
 * addresses before sending write requests, and ReceivedUARTReadAnswerProcess copies mirrored
 * values back into the controls once a read answer covers a field's whole byte range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;

namespace HEXMiner
{
    public partial class HEXMinerMain : Form
    {
        /// <summary>
        /// One pass over every device. LastAvalonDisplayDelay and FoundNonceDisplayDelay count
        /// calls to this method, so display refresh intervals are measured in passes rather than in
        /// time.
        /// </summary>
        private void AvalonQueuedMiningProcess()
        {
            bool fGetwork = false;
            int i;
            string StringToDisplay;
            int j, k;
            bool fGolden;

            // Global statistics mode keeps one list row per device and rebuilds the rows only once
            // every LAST_AVALON_DISPLAY_TIMEOUT + 1 passes.
            if (vUseGlobalStatistics.Checked)
            {
                LastAvalonDisplayDelay++;
                if (LastAvalonDisplayDelay > LAST_AVALON_DISPLAY_TIMEOUT)
                {
                    LastAvalonDisplayDelay = 0;

                    ClearListBoxInfo();

                    // Brings the row count in line with the device count before rows are written
                    // by index. ListBoxInfoUpdated is resized with it, and any new entries start
                    // as false.
                    if (listBoxInfo.Items.Count != Avalon.Length)
                    {
                        Array.Resize(ref ListBoxInfoUpdated, Avalon.Length);

                        if (listBoxInfo.Items.Count > Avalon.Length)
                        {
                            // Rows are removed until Avalon.Length + 1 remain, while the add
                            // branch below fills up to exactly Avalon.Length.
                            while (listBoxInfo.Items.Count > Avalon.Length + 1)
                            {
                                listBoxInfo.Items.RemoveAt(listBoxInfo.Items.Count - 1);
                            }
                        }
                        else
                        {
                            while (listBoxInfo.Items.Count < Avalon.Length)
                            {
                                listBoxInfo.Items.Add("");
                            }
                        }
                    }

                    for (i = 0; i < Avalon.Length; i++)
                    {
                        // A row is rewritten only while its ListBoxInfoUpdated entry is false.
                        if (!ListBoxInfoUpdated[i])
                        {
                            StringToDisplay = "";
                            for (j = 0; j < Avalon[i].Chip.Length; j++)
                            {
                                StringToDisplay = StringToDisplay + " | " + Avalon[i].Chip[j].Nonces.ToString("00000");
                            }
                            // Ticks are 100 ns units, so dividing by 10000000 gives seconds. Each
                            // accepted share stands for 2^32 hashes, and 2^32 / 1e9 turns shares
                            // per second into GH/s. For example, 100 shares over an AgeTicks of
                            // 100 s gives about 4.295. The raw voltage word is scaled from 0..4095
                            // to 0..3.3, so 2048 reads 1.650.
                            listBoxInfo.Items[i] = "| " + ((System.DateTime.Now.Ticks - Avalon[i].StartTicks) / 10000000f).ToString("000000.00") +
                                                    " | " + ((System.Math.Pow(2, 32) / 1000000000) * Avalon[i].SharesAccepted / (Avalon[i].AgeTicks / 10000000d)).ToString("       00.000    ") +
                                                    " | " + Avalon[i].FoundShares.ToString("000000000") +
                                                    " | " + Avalon[i].SharesAccepted.ToString("000000000") +
                                                    " | " + Avalon[i].HWError.ToString("  000000  ") +
                                                    " | " + (System.BitConverter.ToUInt16(Avalon[i].MCUDevice.RAMArray, ADR.AVA_WorkAnswer.LastVoltage) * 3.3f / 4095).ToString("  0.000 ") +
                                                    " | " + Avalon[i].BlockCounter.ToString(" 0000  ") +
                                                    StringToDisplay +
                                                    " |";
                        }
                    }
                }
            }
            else
            {
                // Single-device view. A negative LastAvalonIndex means no work has been sent yet;
                // it becomes 0 after the first successful send further down.
                if (LastAvalonIndex >= 0)
                {
                    LastAvalonDisplayDelay++;
                    if (LastAvalonDisplayDelay > LAST_AVALON_DISPLAY_TIMEOUT)
                    {
                        LastAvalonDisplayDelay = 0;

                        // Same 0..4095 to 0..3.3 V scaling as the table row.
                        vAvalonVoltage.Text = (System.BitConverter.ToUInt16(Avalon[LastAvalonIndex].MCUDevice.RAMArray, ADR.AVA_WorkAnswer.LastVoltage) * 3.3f / 4095).ToString("0.000") + " V";
                        if (Avalon[LastAvalonIndex].MCUDevice.ReceivedDutyFromMCU)
                        {
                            // Duty values are shown only after the MCU object reports that it has
                            // received them, so the label keeps its old text until then.
                            lDebugAvalon.Text = Avalon[LastAvalonIndex].MCUDevice.vOpenLoadDuty + "/" +
                                                Avalon[LastAvalonIndex].MCUDevice.vWorkingDuty + "/" +
                                                Avalon[LastAvalonIndex].MCUDevice.vLastWorkingDuty + "/" +
                                                Avalon[LastAvalonIndex].MCUDevice.vClockForce;
                        }

                        vSerialNumber.Text = "0x" + Avalon[LastAvalonIndex].MCUDevice.SerialNumber.ToString("X8");
                        // Both share times are divided by 10 and shown with one decimal, so a
                        // stored 125 displays as 12.5.
                        vResetSerial.Text = (Avalon[LastAvalonIndex].ReceivedShareTime / 10f).ToString("00.0") + "/" + (Avalon[LastAvalonIndex].ReceivedShareTimeout / 10f).ToString("00.0") + " Rst:" + Avalon[LastAvalonIndex].TryReConnect + " Fail:" + Avalon[LastAvalonIndex].FailReConnect;
                    }
                }

                // Counted only in single-device mode, and compared against
                // FOUND_NONCE_DISPLAY_TIMEOUT before the detail dump is rebuilt.
                FoundNonceDisplayDelay++;
            }

            for (i = 0; i < Avalon.Length; i++)
            {
                // Timeout bookkeeping runs before the status flags below are read, so any flag it
                // sets is acted on in this same pass.
                Avalon[i].ReceivedShareTimeoutProcess();

                Avalon[i].FlagUseBuffers = vUseQueueBuffer.Checked;

                if (vDisplayDebug.Checked)
                {
                    DisplayIcarusDebug(Avalon[i], i, "Avalon");
                }                
                
                Avalon[i].WorkStatusGetTimeoutProcess();

                // The flag is cleared before the request goes out, so each raised flag produces
                // exactly one status request.
                if (Avalon[i].FlagAskWorkStatus)
                {
                    Avalon[i].FlagAskWorkStatus = false;
                    Avalon[i].IcarusSendNoFlush(WriteRequestArrayPrepare(ADR.AVA_WorkAnswer.Status, 1));
                }

                // A status of 0 marks the device as ready for new work. It is set to 1 before the
                // fetch, so later passes skip this block until the status returns to 0, even when
                // the fetch fails.
                if (Avalon[i].MCUDevice.vWorkAnswerStatus == 0)
                {
                    Avalon[i].MCUDevice.vWorkAnswerStatus = 1;

                    fGetwork = true;
                    try
                    {
                        // User name, password and pool are joined with a backtick separator into a
                        // single argument.
                        if (Avalon[i].JsonGetWorkFromPool(vUserName.Text + "`" + vPassword.Text + "`" + vPool.Text))
                        {
                            if (vDisplayDebug.Checked)
                            {
                                Avalon[i].AddDebugInfo("GetWork | Json = " + Avalon[i].JsonPool.Json + " | MidState = " + Avalon[i].JsonPool.MidState);
                            }
                        }
                        else
                        {
                            fGetwork = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A thrown fetch is treated like a failed one: no work is sent, and the
                        // message is logged with the device index.
                        fGetwork = false;
                        vDebugInfo.Items.Add("Avalon" + i + " | " + System.DateTime.Now + " | " + ex.Message);
                    }

                    if (fGetwork)
                    {
                        // Clears the device-level golden nonce list for the new work. The
                        // duplicate check below uses the per-job lists in JsonWorkQueue instead.
                        Avalon[i].GoldenNonces = new uint[]{};

                        // The queue contents are prepared in the device's RAM mirror first,
                        // because the write request built next is taken from
                        // ADR.AVA_WorkQueue.SendArray with a count of 60.
                        PrepareWorkQueueInAvalonRAMArray(i);

                        Avalon[i].WorkDataToAvalons = WriteRequestArrayPrepare(ADR.AVA_WorkQueue.SendArray, 60);

                        // Snapshots the running time at send, and this is the denominator of the
                        // speed figures. If it is 0, that division yields infinity or NaN instead
                        // of throwing.
                        Avalon[i].AgeTicks = System.DateTime.Now.Ticks - Avalon[i].StartTicks;
                        if (Avalon[i].IcarusSendNoFlush(Avalon[i].WorkDataToAvalons))
                        {
                            if (!vUseGlobalStatistics.Checked)
                            {
                                if (LastAvalonIndex < 0) LastAvalonIndex = 0;
                   
                                // The full detail dump is rebuilt at most once every
                                // FOUND_NONCE_DISPLAY_TIMEOUT passes, and it always shows device
                                // LastAvalonIndex.
                                if (FoundNonceDisplayDelay >= FOUND_NONCE_DISPLAY_TIMEOUT)
                                {
                                    FoundNonceDisplayDelay = 0;

                                    ClearListBoxInfo();
                                    listBoxInfo.Items.Add("Work Age[" + LastAvalonIndex + "]: " + ((System.DateTime.Now.Ticks - Avalon[LastAvalonIndex].StartTicks) / 10000000f).ToString("0.00") + "   Speed: " + ((System.Math.Pow(2, 32) / 1000000000) * Avalon[LastAvalonIndex].SharesAccepted / (Avalon[LastAvalonIndex].AgeTicks / 10000000d)).ToString("0.000") + "GH/s");
                                    listBoxInfo.Items.Add("SharesAccepted[" + LastAvalonIndex + "]: " + Avalon[LastAvalonIndex].SharesAccepted);
                                    listBoxInfo.Items.Add("SharesFound[" + LastAvalonIndex + "]: " + Avalon[LastAvalonIndex].FoundShares);
                                    // Shares not accepted is found minus accepted, so 12 found and
                                    // 10 accepted shows 2.
                                    listBoxInfo.Items.Add("SharesNotAccepted[" + LastAvalonIndex + "]: " + (Avalon[LastAvalonIndex].FoundShares - Avalon[LastAvalonIndex].SharesAccepted));
                                    listBoxInfo.Items.Add("SharesFoundPrevBuffer[" + LastAvalonIndex + "]: " + Avalon[LastAvalonIndex].FoundSharesPrev);
                                    listBoxInfo.Items.Add("SharesFoundNextBuffer[" + LastAvalonIndex + "]: " + Avalon[LastAvalonIndex].FoundSharesNext);
                                    listBoxInfo.Items.Add("");
                                    listBoxInfo.Items.Add("Count Analyzed Blocks[" + LastAvalonIndex + "]: " + Avalon[LastAvalonIndex].BlockCounter);
                                    listBoxInfo.Items.Add("PrevBlockData[" + LastAvalonIndex + "]: " + Avalon[LastAvalonIndex].PrevBlock);
                                    listBoxInfo.Items.Add("LastBlockData [" + LastAvalonIndex + "]: " + Utils.ToString(Avalon[LastAvalonIndex].JsonWork.Data));
                                    listBoxInfo.Items.Add("DataAvalon[" + LastAvalonIndex + "][" + Avalon[LastAvalonIndex].IndexWriteQueue + "]: " + Utils.ToString(Avalon[LastAvalonIndex].WorkDataToAvalons));
                                    listBoxInfo.Items.Add("LastFoundNonce[" + LastAvalonIndex + "][" + Avalon[LastAvalonIndex].MCUDevice.vLastNonceBufferedID + "]: " + Avalon[LastAvalonIndex].LastFoundNonce.ToString("X8") + "    ZeroBytes = " + Avalon[LastAvalonIndex].LastZeroBytes);
                                    listBoxInfo.Items.Add("LastServerError[" + LastAvalonIndex + "][" + Avalon[LastAvalonIndex].MCUDevice.vLastNonceBufferedID + "]: " + Avalon[LastAvalonIndex].LastServerError);
                                    listBoxInfo.Items.Add("HWErrors[" + LastAvalonIndex + "]: " + Avalon[LastAvalonIndex].HWError + "   LastHWErrorNonce = " + Avalon[LastAvalonIndex].LastHWErrorNonce.ToString("X8"));
                                    listBoxInfo.Items.Add("");
                                }

                                // Trimming starts only above 15 entries and stops at 10. For
                                // example, 16 entries shift out the oldest entry six times,
                                // leaving the newest 10.
                                if (PreviousDataWatch.Length > 15)
                                {
                                    while (PreviousDataWatch.Length > 10)
                                    {
                                        for (k = 1; k < PreviousDataWatch.Length; k++)
                                        {
                                            PreviousDataWatch[k - 1] = PreviousDataWatch[k];
                                        }
                                        Array.Resize(ref PreviousDataWatch, PreviousDataWatch.Length - 1);
                                    }
                                }
                                 
                                // The nonce history is appended after every successful send,
                                // whether or not the detail dump was refreshed in this pass.
                                listBoxInfo.Items.AddRange(PreviousDataWatch);
                            }
                        }
                    }

                }

                // Any exception while draining this device ends its reading for this pass without
                // a message, and the loop moves on to the next device.
                try
                {
                    // Keeps decoding while the port still holds unread bytes, so several nonces
                    // can be handled in one pass.
                    while (Avalon[i].serial.BytesToRead > 0)
                    {
                        if (Avalon[i].CheckMCUReceivedNonce() == Icarus.EStatusReceivedNonce.BufferedReceived)
                        {
                            // A chip position outside the Chip array is not counted, but the nonce
                            // is still processed below.
                            if (Avalon[i].MCUDevice.vLastNonceChipPosValue < Avalon[i].Chip.Length)
                            {
                                Avalon[i].Chip[Avalon[i].MCUDevice.vLastNonceChipPosValue].Nonces++;
                            }

                            // With UseNonceCheck set, a nonce is checked against the queued job
                            // named by vLastNonceBufferedID, so the same nonce from a different
                            // job is not a repeat.
                            if (UseNonceCheck)
                            {
                                fGolden = false;
                                // Linear search. If the job's list holds {0x1A2B3C4D}, a second
                                // 0x1A2B3C4D marks this nonce as already seen.
                                foreach (uint vGNonce in Avalon[i].JsonWorkQueue[Avalon[i].MCUDevice.vLastNonceBufferedID].GoldenNonces)
                                {
                                    if (vGNonce == Avalon[i].MCUDevice.vLastNonceBufferedValue)
                                    {
                                        fGolden = true;
                                        break;
                                    }
                                }

                                if (!fGolden)
                                {
                                    // A first-time nonce grows the job's array by one and stores
                                    // the nonce in the new last slot.
                                    Array.Resize(ref Avalon[i].JsonWorkQueue[Avalon[i].MCUDevice.vLastNonceBufferedID].GoldenNonces, Avalon[i].JsonWorkQueue[Avalon[i].MCUDevice.vLastNonceBufferedID].GoldenNonces.Length + 1);
                                    Avalon[i].JsonWorkQueue[Avalon[i].MCUDevice.vLastNonceBufferedID].GoldenNonces[Avalon[i].JsonWorkQueue[Avalon[i].MCUDevice.vLastNonceBufferedID].GoldenNonces.Length - 1] = Avalon[i].MCUDevice.vLastNonceBufferedValue;

                                    if (!vUseGlobalStatistics.Checked)
                                    {
                                        // FlagErasePreviousData empties the history once, just
                                        // before the next entry is added, and is then cleared.
                                        if (FlagErasePreviousData)
                                        {
                                            FlagErasePreviousData = false;
                                            Array.Resize(ref PreviousDataWatch, 0);
                                        }
                                        Array.Resize(ref PreviousDataWatch, PreviousDataWatch.Length + 1);
                                        PreviousDataWatch[PreviousDataWatch.Length - 1] = "LastFoundNonce[" + i + "][" + Avalon[i].MCUDevice.vLastNonceBufferedID + "]: " + Avalon[i].LastFoundNonce.ToString("X8") + "    ZeroBytes = " + Avalon[i].LastZeroBytes;
                                        listBoxInfo.Items.Add(PreviousDataWatch[PreviousDataWatch.Length - 1]);
                                        vDebugInfo.Items.Add("Avalon[" + i + "] | " + System.DateTime.Now + " | FoundNonce=0x" + Avalon[i].LastFoundNonce.ToString("X8"));
                                    }
                                }
                                else
                                {
                                    if (!vUseGlobalStatistics.Checked)
                                    {
                                        if (FlagErasePreviousData)
                                        {
                                            FlagErasePreviousData = false;
                                            Array.Resize(ref PreviousDataWatch, 0);
                                        }
                                        Array.Resize(ref PreviousDataWatch, PreviousDataWatch.Length + 1);
                                        // Repeat nonces are logged the same way, with " Received
                                        // Again " added to both the history and the debug log.
                                        PreviousDataWatch[PreviousDataWatch.Length - 1] = "LastFoundNonce[" + i + "][" + Avalon[i].MCUDevice.vLastNonceBufferedID + "]: " + Avalon[i].LastFoundNonce.ToString("X8") + "    ZeroBytes = " + Avalon[i].LastZeroBytes + " Received Again ";
                                        listBoxInfo.Items.Add(PreviousDataWatch[PreviousDataWatch.Length - 1]);
                                        vDebugInfo.Items.Add("Avalon[" + i + "] | " + System.DateTime.Now + " | FoundNonce=0x" + Avalon[i].LastFoundNonce.ToString("X8") + " Received Again ");
                                    }
                                }

                                if (Avalon[i].LastFoundNonce == 1)
                                {
                                    fGolden = false;
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            if (vDisplayDebug.Checked)
            {
                // The bounds check keeps the status label from indexing past Avalon when no device
                // has sent work yet (index -1) or the index exceeds the device count.
                if (LastAvalonIndex >= 0 && LastAvalonIndex<Avalon.Length)
                {
                    vWorkAnswerStatus.Text = Avalon[LastAvalonIndex].MCUDevice.vWorkAnswerStatus.ToString();
                }
            }
        }

        private void bReadXCLKIN_Click(object sender, EventArgs e)
        {
            // This uses ReadRequest rather than ReadRequestSend, which the other read buttons use.
            ReadRequest(serialPortAvalonTest, ADR.REFOCON, 1);
        }

        /// <summary>
        /// Sets or clears one bit of the 16-bit word at address in RAMArray, then sends a bit-write
        /// request that carries only the bit position. For example, 0x0005 with bitPos 3 and true
        /// becomes 0x000D, and with bitPos 0 and false it becomes 0x0004.
        /// </summary>
        private void BitUpdateInRAMAndSendDirect(SerialPort serialPort, ushort address, ushort bitPos, bool value)
        {
            ushort vTest = System.BitConverter.ToUInt16(RAMArray, address);

            if (value)
            {
                vTest |= (ushort)(1 << bitPos);
            }
            else
            {
                vTest &= (ushort)~(1 << bitPos);
            }

            // The two bytes go back to the same address, so the mirror holds the new bit before
            // the request is sent.
            Array.Copy(System.BitConverter.GetBytes(vTest), 0, RAMArray, address, 2);

            WriteBitRequestSendDirect(serialPort, address, (byte)(bitPos));
        }

        /// <summary>
        /// Same read-modify-write of the mirror word as BitUpdateInRAMAndSendDirect; only the send
        /// call differs.
        /// </summary>
        private void BitUpdateInRAMAndSend(SerialPort serialPort, ushort address, ushort bitPos, bool value)
        {
            ushort vTest = System.BitConverter.ToUInt16(RAMArray, address);

            if (value)
            {
                vTest |= (ushort)(1 << bitPos);
            }
            else
            {
                vTest &= (ushort)~(1 << bitPos);
            }

            Array.Copy(System.BitConverter.GetBytes(vTest), 0, RAMArray, address, 2);

            WriteBitRequestSend(serialPort, address, (byte)(bitPos));
        }

        private void vXCLKIN_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox state is mirrored into the REFOCON bit at REFOCON_ROON_POS and sent to
            // the test port.
            BitUpdateInRAMAndSend(serialPortAvalonTest, ADR.REFOCON, ADR.REFOCON_ROON_POS, vXCLKIN.Checked);
        } 


        private void bReadClockCFG_Click(object sender, EventArgs e)
        {
            // The count is 4, while the clock configuration occupies 8 bytes, matching the 8-byte
            // check in ReceivedUARTReadAnswerProcess.
            ReadRequestSend(serialPortAvalonTest, ADR.AVA_Data.ClockCfg, 4);  
        }

        private void bWriteClockCFG_Click(object sender, EventArgs e)
        {
            // Layout: the high 32 bits go at ClockCfg + 4 and the low 32 bits at ClockCfg. The
            // write count of 4 covers these 8 bytes.
            Array.Copy(System.BitConverter.GetBytes((UInt32)vClockCFGH.Value), 0, RAMArray, ADR.AVA_Data.ClockCfg + 4, 4);
            Array.Copy(System.BitConverter.GetBytes((UInt32)vClockCFGL.Value), 0, RAMArray, ADR.AVA_Data.ClockCfg, 4);

            WriteRequestSend(serialPortAvalonTest, ADR.AVA_Data.ClockCfg, 4);
        }

        private void bReadSendWords_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.AVA_Data.SendCount, 1);  
        }

        private void bWriteSendWords_Click(object sender, EventArgs e)
        {
            // Two bytes are staged and the request count is 1.
            Array.Copy(System.BitConverter.GetBytes((UInt16)vSendWords.Value), 0, RAMArray, ADR.AVA_Data.SendCount, 2);
            
            WriteRequestSend(serialPortAvalonTest, ADR.AVA_Data.SendCount, 1);
        }

        private void bGetHashClock_Click(object sender, EventArgs e)
        {
            // The PLL divider is the 11-bit field at bits 18..28 of the low word. A field value of
            // 400 gives a hash clock of 200.
            var vPLLDIV = ((UInt64)vClockCFGL.Value >> 18) & 0x000007FF;

            vHashClock.Value = vPLLDIV / 2;
        }

        /// <summary>
        /// Builds the 64-bit clock word from the high and low parts. Because vXCLK equals
        /// XCLKINClock, vPLLDIV reduces to HashClock * 2; an XCLKINClock of 0 makes the division
        /// throw.
        /// </summary>
        private UInt64 GenerateConfigWord(int HashClock, int XCLKINClock)
        {
            ulong Res = 0;

            uint vClockCFGL_Local = 0;
            uint vClockCFGH_Local = 0;

            int vXCLK = XCLKINClock;
            // Multiplying by vXCLK and dividing by XCLKINClock cancel out, leaving HashClock * 2.
            int vPLLDIV = HashClock * 2 * vXCLK / XCLKINClock;

            // The low 3 bits of vXCLK land in bits 29..31 and the rest go to the high word. For
            // example, HashClock 200 and XCLKIN 10 give PLLDIV 400 (0x06400000) and 0x40000000 in
            // the low word, plus 1 in the high word, each ORed with its CLOCK_*_CFG constant.
            vClockCFGL_Local = (UInt32)((vXCLK << 29) | (vPLLDIV << 18) | CLOCK_LOW_CFG);
            vClockCFGH_Local = (UInt32)((vXCLK >> 3) | CLOCK_HIGH_CFG);
            Res = vClockCFGH_Local;
            // The high part is shifted up by 32 and the low part added, forming one 64-bit word.
            Res = Res << 32;
            Res += vClockCFGL_Local;

            return Res;
        }

        private void bSetHashClock_Click(object sender, EventArgs e)
        {
            // Only vClockCFGL in the form is changed; nothing is written to the device until
            // bWriteClockCFG_Click.
            uint vPLLDIV = (uint)(vHashClock.Value * 2);

            uint vClockCFGL_Local = (uint)vClockCFGL.Value;
            // The mask clears bits 18..28, the 11-bit divider field, and keeps every other bit.
            // The field can hold hash clock values up to 1023.
            vClockCFGL_Local &= 0xE003FFFF;
            vClockCFGL_Local |= vPLLDIV << 18;

            vClockCFGL.Value = vClockCFGL_Local;

        }

        private void bAConnect_Click(object sender, EventArgs e)
        {
            // The same call both connects and disconnects. After it returns, test-port processing
            // is switched on in either case.
            ButtonAutoConnectClick(serialPortAvalonTest);

            vProcessTestSerialPort.Checked = true;
        }

        /// <summary>
        /// Toggles the port. If it is open, the port is closed and the connection state is reset.
        /// If not, a name of the form COMn opens that port directly and sets the status to
        /// AUTO_ASK. A name shorter than 4 characters, such as an empty one, is not opened here; it
        /// starts auto-connect with status AUTO_START instead.
        /// </summary>
        private void ButtonAutoConnectClick(SerialPort serialPort)
        {
            // The button stays disabled while the port is opened or closed, and is re-enabled at
            // the end.
            bAConnect.Enabled = false;

            if (serialPort.IsOpen)
            {
                try
                {
                    serialPort.Close();
                }
                catch 
                {
                    // If Close throws, PortName is set to COM0, and the state below is still reset
                    // as disconnected.
                    serialPort.PortName = "COM0";
                }

                lStatus.Text = "Serial Port Closed";
                bAConnect.Text = "Connect";

                AutoConnectStatus = AUTO_IDLE;

                this.Text = stringFormCaption + " - Device Disconnected";

                DeviceConnected = false;
            }
            else
            {
                if (vPortName.Text.Length >= 4)
                {
                    // The suffix must parse as a byte, so COM3 opens port 3, while COM300 or COMX
                    // does nothing at all, with no status message.
                    if (vPortName.Text.Substring(0, 3) == "COM" && byte.TryParse(vPortName.Text.Substring(3), out PortName))
                    {
                        if (vSerialPortBaud.Value <= 0)
                        {
                            // A zero or negative baud value is replaced with 115200 before use.
                            vSerialPortBaud.Value = 115200;
                        }

                        serialPort.BaudRate = (int)(vSerialPortBaud.Value);
                        serialPort.PortName = "COM" + PortName;
                        // The read buffer size must be set before Open, so it takes effect for
                        // this connection.
                        serialPort.ReadBufferSize = (int)vSerialBufferSize.Value;

                        try
                        {
                            serialPort.Open();

                            bAConnect.Text = "Disconnect";
                            lStatus.Text = "" + serialPort.PortName + " Opened";

                            AutoConnectStatus = AUTO_ASK;
                            cAutoConnect.Checked = true;

                            // DeviceCode is reset so that the auto-connect query in status
                            // AUTO_ASK starts without a known device.
                            DeviceCode = 0;
                        }
                        catch
                        {
                            lStatus.Text = serialPort.PortName + " could not open";
                        }
                    }
                }
                else
                {
                    cAutoConnect.Checked = true;
                    AutoConnectStatus = AUTO_START;
                }
            }

            bAConnect.Enabled = true;
        }

        private void vPortName_DropDown(object sender, EventArgs e)
        {
            vPortName.Items.Clear();
            // The list is rebuilt from the system's current port names each time it drops down, so
            // newly attached ports appear.
            vPortName.Items.AddRange(SerialPort.GetPortNames());
        }                           

        private void cAutoConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (!cAutoConnect.Checked)
            {
                bConnect.Enabled = true;
                vPortName.Enabled = true;

                // When auto-connect is switched off, the state is reset unless AutoConnectStatus
                // is AUTO_CONNECTED, in which case the existing state is kept.
                if (AutoConnectStatus != AUTO_CONNECTED)
                {
                    bConnect.Text = "Connect";
                    AutoConnectStatus = AUTO_IDLE;
                }
            }
            else
            {
                // While auto-connect runs, the manual connect button and port selection are
                // disabled.
                bConnect.Enabled = false;
                vPortName.Enabled = false;

                // Each time auto-connect is switched on, its timeout restarts from
                // AUTO_CONNECT_TIMEOUT.
                AutoConnectTimeout = AUTO_CONNECT_TIMEOUT;
            }
        }

        private void bReadDeviceCode_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.SaveData.DeviceCode, 2);  
        }

        private void bWriteDeviceCode_Click(object sender, EventArgs e)
        {
            // Four bytes are staged, and the request count of 2 covers them.
            Array.Copy(System.BitConverter.GetBytes((UInt32)vDeviceCode.Value), 0, RAMArray, ADR.SaveData.DeviceCode, 4);

            WriteRequestSend(serialPortAvalonTest, ADR.SaveData.DeviceCode, 2);
        }

        private void bWriteVersion_Click(object sender, EventArgs e)
        {
            // Same layout as the device code: a 4-byte value with a count of 2.
            Array.Copy(System.BitConverter.GetBytes((UInt32)vVersion.Value), 0, RAMArray, ADR.SaveData.Version, 4);

            WriteRequestSend(serialPortAvalonTest, ADR.SaveData.Version, 2);
        }

        private void bReadVersion_Click(object sender, EventArgs e)
        {
            ReadRequestSend(serialPortAvalonTest, ADR.SaveData.Version, 2);  
        }

        private void ReceivedUARTReadAnswerProcess()
        {
            // Each block runs only when CheckAddressReceivedDataWholeRange passes for the field's
            // full byte length. A control is never refreshed from a partly received value.
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_Data.Flags, 2))
            {
                ushort vFlag = System.BitConverter.ToUInt16(RAMArray, ADR.AVA_Data.Flags);
                // Each flag is one bit of the word. With FlagSendWorkPos 2, a word of 0x0004
                // checks the box.
                vFlagSendWork.Checked = (vFlag & (1 << ADR.AVA_Data.FlagSendWorkPos)) > 0;
                vFlagSendTestWork.Checked = (vFlag & (1 << ADR.AVA_Data.FlagSendTestWorkPos)) > 0;
                vFlagSendTestInitWork.Checked = (vFlag & (1 << ADR.AVA_Data.FlagSendTestInitWorkPos)) > 0;
                vFlagDebugBreak.Checked = (vFlag & (1 << ADR.AVA_Data.FlagDebugBreakPos)) > 0;
            }

            if (CheckAddressReceivedDataWholeRange(ADR.REFOCON, 2))
            {
                ushort vFlag = System.BitConverter.ToUInt16(RAMArray, ADR.REFOCON);
                vXCLKIN.Checked = (vFlag & (1 << ADR.REFOCON_ROON_POS)) > 0;
            }

            if (CheckAddressReceivedDataWholeRange(ADR.PTCON, 2))
            {
                ushort vFlag = System.BitConverter.ToUInt16(RAMArray, ADR.PTCON);
                vBuck.Checked = (vFlag & (1 << ADR.PTCON_PTEN_POS)) > 0;
            }

            if (CheckAddressReceivedDataWholeRange(ADR.MDC, 2))
            {
                vPWMDuty.Value = System.BitConverter.ToUInt16(RAMArray, ADR.MDC);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.PTPER, 2))
            {
                vPWMPeriod.Value = System.BitConverter.ToUInt16(RAMArray, ADR.PTPER);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.RCON, 2))
            {
                vRCON.Value = System.BitConverter.ToUInt16(RAMArray, ADR.RCON);
            }


            // The 8-byte check covers both halves. The high 32 bits are read from ClockCfg + 4 and
            // the low from ClockCfg, the same layout bWriteClockCFG_Click writes.
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_Data.ClockCfg, 8))
            {
                UInt32 vTemp = System.BitConverter.ToUInt32(RAMArray, ADR.AVA_Data.ClockCfg + 4);
                vClockCFGH.Value = vTemp;
                vTemp = System.BitConverter.ToUInt32(RAMArray, ADR.AVA_Data.ClockCfg);
                vClockCFGL.Value = vTemp;
            }

            if (CheckAddressReceivedDataWholeRange(ADR.AVA_Data.LastNonce, 4))
            {                                
                vLastNonce.Value = System.BitConverter.ToUInt32(RAMArray, ADR.AVA_Data.LastNonce);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.AVA_Data.SendCount, 2))
            {
                // The 16-bit count is widened to 32 bits before it is assigned to the control.
                UInt32 vTemp = System.BitConverter.ToUInt16(RAMArray, ADR.AVA_Data.SendCount);
                vSendWords.Value = vTemp;
            }


            if (CheckAddressReceivedDataWholeRange(ADR.BUCK_Data.LastVoltage, 2))
            {
                vLastVoltage.Value = System.BitConverter.ToUInt16(RAMArray, ADR.BUCK_Data.LastVoltage);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.BUCK_Data.RefVoltage, 2))
            {
                vRefVoltage.Value = System.BitConverter.ToUInt16(RAMArray, ADR.BUCK_Data.RefVoltage);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.BUCK_Data.MinVoltage, 2))
            {
                vMinVoltage.Value = System.BitConverter.ToUInt16(RAMArray, ADR.BUCK_Data.MinVoltage);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.BUCK_Data.MaxDutyCoef, 2))
            {
                vMaxDutyCoef.Value = System.BitConverter.ToUInt16(RAMArray, ADR.BUCK_Data.MaxDutyCoef);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.BUCK_Data.MinDutyCoef, 2))
            {
                vMinDutyCoef.Value = System.BitConverter.ToUInt16(RAMArray, ADR.BUCK_Data.MinDutyCoef);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.BUCK_Data.MeasureCoef, 2))
            {
                vMeasureCoef.Value = System.BitConverter.ToUInt16(RAMArray, ADR.BUCK_Data.MeasureCoef);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.BUCK_Data.FinestTimeout, 2))
            {
                vFinestTimeout.Value = System.BitConverter.ToUInt16(RAMArray, ADR.BUCK_Data.FinestTimeout);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.BUCK_Data.FinestDiff, 2))
            {
                vFinestDiff.Value = System.BitConverter.ToUInt16(RAMArray, ADR.BUCK_Data.FinestDiff);
            }

            if (CheckAddressReceivedDataWholeRange(ADR.BUCK_Data.Flags, 2))
            {
                ushort vFlag = System.BitConverter.ToUInt16(RAMArray, ADR.BUCK_Data.Flags);

                vTrackVoltage.Checked = (vFlag & (1 << ADR.BUCK_Data.UseVoltageTrackingPos)) > 0;
                vFineIncrease.Checked = (vFlag & (1 << ADR.BUCK_Data.UseFinestIncreasePos)) > 0;
                vFineDecrease.Checked = (vFlag & (1 << ADR.BUCK_Data.UseFinestDecreasePos)) > 0;
            }
        }

        private void bReadLastNonce_Click(object sender, EventArgs e)
        {
            // A count of 2 matches the 4-byte nonce that ReceivedUARTReadAnswerProcess checks for.
            ReadRequestSend(serialPortAvalonTest, ADR.AVA_Data.LastNonce, 2);  
        }

        private void bWriteLastNonce_Click(object sender, EventArgs e)
        {
            // The full 32-bit nonce is staged in the mirror, and the count of 2 sends those 4
            // bytes.
            Array.Copy(System.BitConverter.GetBytes((UInt32)vLastNonce.Value), 0, RAMArray, ADR.AVA_Data.LastNonce, 4);
            
            WriteRequestSend(serialPortAvalonTest, ADR.AVA_Data.LastNonce, 2);
        }

        private void vFlagSendWork_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the checkbox into the FlagSendWorkPos bit of the AVA_Data flags word and
            // sends that bit to the test port.
            BitUpdateInRAMAndSend(serialPortAvalonTest, ADR.AVA_Data.Flags, ADR.AVA_Data.FlagSendWorkPos, vFlagSendWork.Checked);
        }
    }
}
