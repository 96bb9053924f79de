/*
 * Runs the main form's utility tools and its board handling. The hex helpers strip separators,
 * then flip or reverse byte order. The hash tools compute SHA-256, a midstate, and a hash
 * continued from a given midstate, and show each step in the form fields. Selecting a serial port
 * finds which ICA, Klondike or Avalon board owns it. KlondikeMiningProcess and AvalonMiningProcess
 * each walk their board array once per call: they advance timers, fetch pool work for idle boards
 * and poll for nonces. Avalon work is laid out in the shared RAMArray through the scratch arrays
 * AvalonMidState, AvalonMerkle, AvalonPrecalc and AvalonNonces, so a Prepare call must come just
 * before the WriteRequestArrayPrepare that reads it.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;





namespace HEXMiner
{
    public partial class HEXMinerMain : Form
    {
        /// <summary>
        /// Covers the pool, password, user name and stratum converter boxes. Text that is not empty
        /// and has no selected item (SelectedIndex below zero) is added as a new item and selected,
        /// so it stays in the list. Empty text or an already selected item leaves the box as it is.
        /// </summary>
        private void CheckAddDataToIniFile()
        {
            if (vPool.SelectedIndex < 0 && vPool.Text != "")
            {
                vPool.Items.Add(vPool.Text);
                vPool.SelectedIndex = vPool.Items.Count - 1;
            }

            if (vPassword.SelectedIndex < 0 && vPassword.Text != "")
            {
                vPassword.Items.Add(vPassword.Text);
                vPassword.SelectedIndex = vPassword.Items.Count - 1;
            }

            if (vUserName.SelectedIndex < 0 && vUserName.Text != "")
            {
                vUserName.Items.Add(vUserName.Text);
                vUserName.SelectedIndex = vUserName.Items.Count - 1;
            }

            if (vStratumConverterOptions.SelectedIndex < 0 && vStratumConverterOptions.Text != "")
            {
                vStratumConverterOptions.Items.Add(vStratumConverterOptions.Text);
                vStratumConverterOptions.SelectedIndex = vStratumConverterOptions.Items.Count - 1;
            }
        }

        /// <summary>
        /// Spaces, commas and every "0x" are stripped first, so input such as "0x01020304,
        /// 0x05060708" reaches EndianFlip32BitChunks as one hex run. Each loop writes back to
        /// vUtilInput.Text, so the cleaned text also stays in the input box.
        /// </summary>
        private void bEndianFlip32Bit_Click(object sender, EventArgs e)
        {
            while (vUtilInput.Text.IndexOf(' ') >= 0) vUtilInput.Text = vUtilInput.Text.Remove(vUtilInput.Text.IndexOf(' '), 1);       //delete old style spaces
            while (vUtilInput.Text.IndexOf(',') >= 0) vUtilInput.Text = vUtilInput.Text.Remove(vUtilInput.Text.IndexOf(','), 1);       //delete new style spaces
            while (vUtilInput.Text.IndexOf("0x") >= 0) vUtilInput.Text = vUtilInput.Text.Remove(vUtilInput.Text.IndexOf("0x"), 2);     //delete prefixes
            vUtilOutput.Text = Utils.EndianFlip32BitChunks(vUtilInput.Text);
        }

        /// <summary>
        /// Only spaces are removed here, unlike the 32-bit flip, so commas or "0x" prefixes still
        /// reach Utils.ReverseBytes.
        /// </summary>
        private void bReverseBytes_Click(object sender, EventArgs e)
        {
            while (vUtilInput.Text.IndexOf(' ') >= 0) vUtilInput.Text = vUtilInput.Text.Remove(vUtilInput.Text.IndexOf(' '), 1);       //delete old style spaces

            vUtilOutput.Text = Utils.ReverseBytes(vUtilInput.Text);
        }

        private void bHash_Click(object sender, EventArgs e)
        {
            while (vHashInput.Text.IndexOf(' ') >= 0) vHashInput.Text = vHashInput.Text.Remove(vHashInput.Text.IndexOf(' '), 1);       //delete old style spaces
            // The Work object, built on a 65-byte zero array, is used here only for its hashing
            // methods.
            Work WorkTempCalc = new Work(new byte[65]);

            byte[] data = Utils.ToBytes(vHashInput.Text);

            // hash0 is the single SHA-256 of the input bytes. Hashing it again gives the double
            // hash, which is shown in its own field.
            byte[] hash0 = WorkTempCalc.Sha256(data);
            vHashOutput.Text = Utils.ToString(hash0);

            byte[] hash1 = WorkTempCalc.Sha256(hash0);
            vDoubleHash.Text = Utils.ToString(hash1);
        }

        private void bCalcMidState_Click(object sender, EventArgs e)
        {
            while (vHashInput.Text.IndexOf(' ') >= 0) vHashInput.Text = vHashInput.Text.Remove(vHashInput.Text.IndexOf(' '), 1);       //delete old style spaces
            Work WorkTempCalc = new Work(new byte[65]);

            byte[] midstate_data = Utils.ToBytes(vHashInput.Text);
            // Bytes are packed into 32-bit words with the byte order reversed inside each word
            // before the midstate is computed. The result goes back out without that reversal.
            uint[] data32 = Utils.ConvertByteTo32BitArrayBytesInWordReversed(midstate_data);
            uint[] midstateOut = WorkTempCalc.CalculateMidState(data32);

            vMidState.Text = Utils.ToString(Utils.Convert32BitToByteArray(midstateOut));
        }

        /// <summary>
        /// Continues a hash from a given midstate instead of starting from scratch. The midstate
        /// field supplies the eight chaining words and the hash input supplies the remaining
        /// message words. The intermediate state, the first hash and the double hash are all
        /// written back to the form.
        /// </summary>
        private void bHashFromMidState_Click(object sender, EventArgs e)
        {
            while (vMidState.Text.IndexOf(' ') >= 0) vMidState.Text = vMidState.Text.Remove(vMidState.Text.IndexOf(' '), 1);       //delete old style spaces
            while (vHashInput.Text.IndexOf(' ') >= 0) vHashInput.Text = vHashInput.Text.Remove(vHashInput.Text.IndexOf(' '), 1);       //delete old style spaces
            Work MidStateWork = new Work(new byte[65]);

            uint[] midstateTemp = Utils.ConvertByteTo32BitArray(Utils.ToBytes(vMidState.Text));
            // A midstate shorter than eight words is padded with zero words, so the eight display
            // fields and MidState32 always get eight values.
            if (midstateTemp.Length < 8) Array.Resize<uint>(ref midstateTemp, 8);
            vMidStateA.Value = midstateTemp[0];
            vMidStateB.Value = midstateTemp[1];
            vMidStateC.Value = midstateTemp[2];
            vMidStateD.Value = midstateTemp[3];
            vMidStateE.Value = midstateTemp[4];
            vMidStateF.Value = midstateTemp[5];
            vMidStateG.Value = midstateTemp[6];
            vMidStateH.Value = midstateTemp[7];

            uint[] hashinput = Utils.ConvertByteTo32BitArray(Utils.ToBytes(vHashInput.Text));
            // hashinputsize is taken before the resize, so it counts only the real input words and
            // marks where the padding starts.
            int hashinputsize = hashinput.Length;
            // The block is widened with zeros to 16 words (64 bytes), which leaves room for the
            // pad word and the length word.
            Array.Resize<uint>(ref hashinput, 16);      //128
            vMerkle0.Value = hashinput[0];
            vMerkle1.Value = hashinput[1];
            vMerkle2.Value = hashinput[2];
            vMerkle3Nonce.Value = hashinput[3];

            // SHA-256 padding puts a single 1 bit right after the data. The last word holds the
            // whole message length in bits, including the 512 bits already folded into the
            // midstate. With 4 input words, word 4 gets 0x80000000 and word 15 becomes 4*4*8+512 =
            // 640.
            hashinput[hashinputsize] = 0x80000000;      //add padding
            hashinput[15] = (uint)(hashinputsize * 4 * 8 + 512);

            // MidState32 must be set before CalculateSHA256FromMidState, which continues from it.
            MidStateWork.MidState32 = midstateTemp;
            uint[] hash = MidStateWork.CalculateSHA256FromMidState(hashinput);

            // MidState3 is shown in reverse index order: element 7 fills the A field and element 0
            // fills H.
            vMidState3A.Value = MidStateWork.MidState3[7];
            vMidState3B.Value = MidStateWork.MidState3[6];
            vMidState3C.Value = MidStateWork.MidState3[5];
            vMidState3D.Value = MidStateWork.MidState3[4];
            vMidState3E.Value = MidStateWork.MidState3[3];
            vMidState3F.Value = MidStateWork.MidState3[2];
            vMidState3G.Value = MidStateWork.MidState3[1];
            vMidState3H.Value = MidStateWork.MidState3[0];
            
            // The first hash is shown with the bytes reversed inside each word, matching how the
            // input words were read.
            vHashOutput.Text = Utils.ToString(Utils.Convert32BitToByteArrayBytesInWordReversed(hash));


            // The 256-bit result is padded as a message of its own and run through
            // CalculateMidState. That output is shown as the double hash.
            uint[] hashinput2 = MidStateWork.AddPadding256BitForHash(hash);
            uint[] hashFinal = MidStateWork.CalculateMidState(hashinput2);
            vDoubleHash.Text = Utils.ToString(Utils.Convert32BitToByteArrayBytesInWordReversed(hashFinal));
        }


        


        

        #region Stop
        /// <summary>
        /// Only switches MiningStatus to Idle; this handler itself closes no ports and clears no
        /// boards.
        /// </summary>
        private void bStop_Click(object sender, EventArgs e)
        {
            MiningStatus = EMiningStatus.Idle;
        }
        #endregion

        #region Connection

        /// <summary>
        /// Searches ICA, then Klondike, then Avalon for a board on the selected port and stops at
        /// the first match. A match loads that board's settings into the form and offers Stop. With
        /// no match, the port is tested by opening and closing it, and Start is offered only if the
        /// open worked.
        /// </summary>
        private void vSerialPortName_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Index;
            bool FlagConnected = false;
            bool FlagICA = false;
            bool FlagKlondike = false;
            bool FlagAvalon = false;
            string SerialPortName;
            bool FlagPortBusy = false;

            SerialPortName = vSerialPortName.Text;

            // The break leaves Index on the matching board, and the settings code below reads ICA,
            // Klondike or Avalon at that same Index.
            for (Index = 0; Index < ICA.Length; Index++) //ICA Miners
            {
                if (ICA[Index].serial.PortName == SerialPortName)
                {
                    FlagConnected = true;
                    FlagICA = true;

                    break;
                }
            }

            if (!FlagConnected)
                for (Index = 0; Index < Klondike.Length; Index++) //Klondike Miners
                {
                    if (Klondike[Index].serial.PortName == SerialPortName)
                    {
                        FlagConnected = true;
                        FlagKlondike = true;

                        break;
                    }
                }

            // Reset on every selection, so the Avalon voltage readout in AvalonMiningProcess
            // follows only a port that an Avalon board currently owns.
            LastAvalonIndex = -1;
            if (!FlagConnected)
                for (Index = 0; Index < Avalon.Length; Index++) //Avalon Miners
                {
                    if (Avalon[Index].serial.PortName == SerialPortName)
                    {
                        FlagConnected = true;
                        FlagAvalon = true;

                        break;
                    }
                }

            if (FlagConnected)
            {
                bConnect.Enabled = true;
                bConnect.Text = "Stop";

                if (FlagICA)
                {
                    vSerialBaudRate.Text = ICA[Index].serial.BaudRate.ToString();
                    // The timeout box shows WorkingTimeout divided by 10; for example, 50 shows as
                    // 5.
                    vTimeout.Value = (decimal)ICA[Index].WorkingTimeout / 10;
                    vICAIndex.Text = "ICA[" + Index.ToString() + "]";
                    vProtocol.SelectedIndex = PROTOCOL_ICARUS;
                }
                else if (FlagKlondike)
                {
                    vSerialBaudRate.Text = Klondike[Index].serial.BaudRate.ToString();
                    vTimeout.Value = (decimal)Klondike[Index].WorkingTimeout / 10;
                    vHashClockAsic.Value = Klondike[Index].HashClock;
                    vICAIndex.Text = "Klondike[" + Index.ToString() + "]";
                    vProtocol.SelectedIndex = PROTOCOL_KLONDIKE;
                }
                else if (FlagAvalon)
                {
                    vSerialBaudRate.Text = Avalon[Index].serial.BaudRate.ToString();
                    vTimeout.Value = (decimal)Avalon[Index].WorkingTimeout / 10;
                    vHashClockAsic.Value = Avalon[Index].HashClock;
                    vChipCount.Value = Avalon[Index].ASICCount;
                    vVoltageSet.Value = Avalon[Index].VoltageSet;
                    vICAIndex.Text = "Avalon[" + Index.ToString() + "]";
                    vProtocol.SelectedIndex = PROTOCOL_AVALON;

                    LastAvalonIndex = Index;
                }
            }
            else
            {
                vICAIndex.Text = "";
                // The protocol defaults to Avalon only when none is chosen, so a free port keeps a
                // protocol picked earlier.
                if (vProtocol.SelectedIndex < 0) vProtocol.SelectedIndex = PROTOCOL_AVALON;


                // If Open throws, the port is marked busy. The finally block always tries Close,
                // so the management port does not stay open after the probe, and a failure there
                // is only logged.
                try
                {
                    serialForICAManagement.PortName = SerialPortName;
                    serialForICAManagement.Open();
                }
                catch (Exception ex)
                {
                    vDebugInfo.Items.Add("Port Test Open | " + ex.Message);
                    FlagPortBusy = true;
                }
                finally
                {
                    try { serialForICAManagement.Close(); }
                    catch (Exception ex)
                    {
                        vDebugInfo.Items.Add("Port Close After Test | " + ex.Message);
                    }
                }

                if (FlagPortBusy)
                {
                    // A port that failed the open test cannot be started from here until another
                    // selection passes the test.
                    bConnect.Enabled = false;
                    bConnect.Text = "Denied";
                }
                else
                {
                    bConnect.Enabled = true;
                    bConnect.Text = "Start";
                }
            }
        }

        /// <summary>
        /// Makes one pass over all Klondike boards. Busy boards have their work timer advanced.
        /// Idle boards ask the pool for work, and on success are marked busy with WorkingTime reset
        /// to 0. Every board, busy or not, is then checked for a received nonce.
        /// </summary>
        private void KlondikeMiningProcess()
        {
            for (int i = 0; i < Klondike.Length; i++)
            {
                DisplayIcarusDebug(Klondike[i], i, "Klondike");

                if (Klondike[i].IsBusy) Klondike[i].WorkTimeoutProcess(); //update timer

                if (!Klondike[i].IsBusy)    //not working now
                {
                    // User name, password and pool are joined with backticks into one string, in
                    // that order.
                    if (Klondike[i].JsonGetWorkFromPool(vUserName.Text + "`" + vPassword.Text + "`" + vPool.Text, 1))
                    {
                        ClearListBoxInfo();
                        listBoxInfo.Items.Add("SharesAccepted[" + i.ToString() + "]: " + Klondike[i].SharesAccepted.ToString());
                        listBoxInfo.Items.Add("SharesFound[" + i.ToString() + "]: " + Klondike[i].FoundShares.ToString());
                        listBoxInfo.Items.Add("Data[" + i.ToString() + "]: " + Utils.ToString(Klondike[i].JsonWork.Data));
                        listBoxInfo.Items.Add("DataKlondike[" + i.ToString() + "]: " + Utils.ToString(Klondike[i].JsonWork.DataIcarus));
                        listBoxInfo.Items.Add("LastFoundNonce[" + i.ToString() + "]: " + Klondike[i].LastFoundNonce.ToString("X8"));

                        Klondike[i].IsBusy = true;
                        Klondike[i].WorkingTime = 0;
                    }
                }

                if (Klondike[i].CheckReceivedNonce())
                {
                    listBoxInfo.Items.Add("LastFoundNonce[" + i.ToString() + "]: " + Klondike[i].LastFoundNonce.ToString("X8"));
                }
            }
        }

        /// <summary>
        /// Lays out one unit of Avalon work at the AVA_Data offsets in RAMArray. It writes the
        /// 8-byte clock config word, the 32-byte midstate, 12 bytes of work data from offset 64,
        /// six precalculated words, 16 start nonces, and then the send count and flags. The Avalon
        /// scratch arrays are shared fields and are overwritten on every call.
        /// </summary>
        private void PrepareWorkInAvalonRAMArray(int index)
        {
            //--Begin fill RAM array

            Buffer.BlockCopy(BitConverter.GetBytes(GenerateConfigWord(Avalon[index].HashClock, Avalon[index].XCLKINClock)), 0, RAMArray, ADR.AVA_Data.ClockCfg, 8);
            Buffer.BlockCopy(Avalon[index].JsonWork.MidState, 0, AvalonMidState, 0, 32);
            Buffer.BlockCopy(Avalon[index].JsonWork.Data, 64, AvalonMerkle, 0, 12);
            // The six PreCalc values are written 4 bytes each in order, then copied one by one to
            // A0, A1, A2, E0, E1 and E2.
            for (int DataI = 0; DataI < 6; DataI++) Buffer.BlockCopy(BitConverter.GetBytes(Avalon[index].JsonWork.PreCalc[DataI]), 0, AvalonPrecalc, 4 * DataI, 4);

            Buffer.BlockCopy(AvalonMidState, 0, RAMArray, ADR.AVA_Data.MidState, 32);
            Buffer.BlockCopy(AvalonMerkle, 0, RAMArray, ADR.AVA_Data.Merkle, 12);

            Buffer.BlockCopy(AvalonPrecalc, 0, RAMArray, ADR.AVA_Data.A0, 4);
            Buffer.BlockCopy(AvalonPrecalc, 4, RAMArray, ADR.AVA_Data.A1, 4);
            Buffer.BlockCopy(AvalonPrecalc, 8, RAMArray, ADR.AVA_Data.A2, 4);
            Buffer.BlockCopy(AvalonPrecalc, 12, RAMArray, ADR.AVA_Data.E0, 4);
            Buffer.BlockCopy(AvalonPrecalc, 16, RAMArray, ADR.AVA_Data.E1, 4);
            Buffer.BlockCopy(AvalonPrecalc, 20, RAMArray, ADR.AVA_Data.E2, 4);

            uint StartNonceLoc;
            if (Avalon[index].JsonPool.FLAG_USE_DEBUG_REPLY)
            {
                // Reads the uint at byte 76 of the work data and starts DETECT_DELAY_COUNT below
                // it. The uint subtraction wraps around if the value is smaller.
                StartNonceLoc = BitConverter.ToUInt32(Avalon[index].JsonWork.Data, 76);
                StartNonceLoc = StartNonceLoc - DETECT_DELAY_COUNT;
                Buffer.BlockCopy(BitConverter.GetBytes(StartNonceLoc), 0, AvalonNonces, 0, 4);
            }

            uint CoefLoc;
            long ValueLoc;
            // 2^32 is divided as a long so that the split is computed before narrowing to uint;
            // ASICCount must not be zero. With 3 chips, CoefLoc is 1431655765 (0x55555555).
            ValueLoc = 4294967296 / Avalon[index].ASICCount;
            CoefLoc = (uint)ValueLoc;

            // Slot n gets n * CoefLoc, truncated to 32 bits, so with 4 chips slots 0..3 hold
            // 0x00000000, 0x40000000, 0x80000000, 0xC0000000 and slot 4 wraps back to 0. With the
            // debug reply, slot 0 keeps the debug start nonce written just above.
            for (int NonceI = Avalon[index].JsonPool.FLAG_USE_DEBUG_REPLY ? 1 : 0; NonceI < 16; NonceI++) Buffer.BlockCopy(BitConverter.GetBytes((uint)(NonceI * CoefLoc)), 0, AvalonNonces, (NonceI * 4), 4);
            // All 16 slots (64 bytes) are copied, whatever the chip count.
            Buffer.BlockCopy(AvalonNonces, 0, RAMArray, ADR.AVA_Data.Nonces, 64);

            // Stored as a 16-bit value of (19 + chip count) * 4 / 2; for example, 4 chips give 46.
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)((19 + Avalon[index].ASICCount) * 4 / 2)), 0, RAMArray, ADR.AVA_Data.SendCount, 2);
            // Only the send-work bit is set, and the whole 16-bit Flags word is overwritten.
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)(1 << ADR.AVA_Data.FlagSendWorkPos)), 0, RAMArray, ADR.AVA_Data.Flags, 2);
            //--End fill RAM array
        }

        /// <summary>
        /// Writes the same work fields as PrepareWorkInAvalonRAMArray, but at the AVA_WorkQueue
        /// offsets. It adds the chip count, hash clock, reference voltage, a queue ID byte and a
        /// status byte.
        /// </summary>
        private void PrepareWorkQueueInAvalonRAMArray(int index)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(GenerateConfigWord(Avalon[index].HashClock, Avalon[index].XCLKINClock)), 0, RAMArray, ADR.AVA_WorkQueue.ClockCfg, 8);
            Buffer.BlockCopy(Avalon[index].JsonWork.MidState, 0, AvalonMidState, 0, 32);
            Buffer.BlockCopy(Avalon[index].JsonWork.Data, 64, AvalonMerkle, 0, 12);
            for (int DataI = 0; DataI < 6; DataI++) Buffer.BlockCopy(BitConverter.GetBytes(Avalon[index].JsonWork.PreCalc[DataI]), 0, AvalonPrecalc, 4 * DataI, 4);

            Buffer.BlockCopy(AvalonMidState, 0, RAMArray, ADR.AVA_WorkQueue.MidState, 32);
            Buffer.BlockCopy(AvalonMerkle, 0, RAMArray, ADR.AVA_WorkQueue.Merkle, 12);

            Buffer.BlockCopy(AvalonPrecalc, 0, RAMArray, ADR.AVA_WorkQueue.A0, 4);
            Buffer.BlockCopy(AvalonPrecalc, 4, RAMArray, ADR.AVA_WorkQueue.A1, 4);
            Buffer.BlockCopy(AvalonPrecalc, 8, RAMArray, ADR.AVA_WorkQueue.A2, 4);
            Buffer.BlockCopy(AvalonPrecalc, 12, RAMArray, ADR.AVA_WorkQueue.E0, 4);
            Buffer.BlockCopy(AvalonPrecalc, 16, RAMArray, ADR.AVA_WorkQueue.E1, 4);
            Buffer.BlockCopy(AvalonPrecalc, 20, RAMArray, ADR.AVA_WorkQueue.E2, 4);

            uint StartNonceLoc;
            if (Avalon[index].JsonPool.FLAG_USE_DEBUG_REPLY)
            {
                StartNonceLoc = BitConverter.ToUInt32(Avalon[index].JsonWork.Data, 76);
                StartNonceLoc = StartNonceLoc - DETECT_DELAY_COUNT;
                Buffer.BlockCopy(BitConverter.GetBytes(StartNonceLoc), 0, AvalonNonces, 0, 4);
            }

            uint CoefLoc;
            long ValueLoc;
            ValueLoc = 4294967296 / Avalon[index].ASICCount;
            CoefLoc = (uint)ValueLoc;

            for (int NonceI = Avalon[index].JsonPool.FLAG_USE_DEBUG_REPLY ? 1 : 0; NonceI < 16; NonceI++) Buffer.BlockCopy(BitConverter.GetBytes((uint)(NonceI * CoefLoc)), 0, AvalonNonces, (NonceI * 4), 4);
            // Unlike the direct-send layout, the queue keeps only one start nonce, taken from slot
            // 0, which the loop above sets to 0 unless the debug reply put its start nonce there.
            Buffer.BlockCopy(AvalonNonces, 0, RAMArray, ADR.AVA_WorkQueue.StartNonce, 4);

            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)Avalon[index].ASICCount), 0, RAMArray, ADR.AVA_WorkQueue.ChipCount, 2);
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)Avalon[index].HashClock), 0, RAMArray, ADR.AVA_WorkQueue.HashClock, 2);

            Avalon[index].VoltageSet = Avalon[index].VoltageSet;
            UInt16 VoltageLoc;
            // VoltageSet is scaled so that 3.3 maps to 4095 and 1.65 maps to 2047 after
            // truncation, then stored as 16 bits.
            VoltageLoc = (UInt16)(((float)Avalon[index].VoltageSet / 3.3F) * 4095F);
            Buffer.BlockCopy(BitConverter.GetBytes(VoltageLoc), 0, RAMArray, ADR.AVA_WorkQueue.RefVoltage, 2);

            // Only the low byte of IndexWriteQueue is stored.
            RAMArray[ADR.AVA_WorkQueue.ID] = (byte)Avalon[index].IndexWriteQueue;

            // A pending new block is sent once as STAT_NEW_WORK_CLEAR_OLD and FlagNewBlock is
            // cleared, so later queue entries go back to STAT_NEW_WORK.
            if (!Avalon[index].FlagNewBlock)
            {
                RAMArray[ADR.AVA_WorkQueue.Status] = STAT_NEW_WORK;
            }
            else
            {
                Avalon[index].FlagNewBlock = false;
                RAMArray[ADR.AVA_WorkQueue.Status] = STAT_NEW_WORK_CLEAR_OLD;
            }
        }
        /// <summary>
        /// Makes one pass over all Avalon boards. For each it updates share timeouts and the buffer
        /// mode, sends any pending voltage write, and advances the work timer. Idle boards get new
        /// work fetched and sent. Nonces reported by the MCU are recorded in a list kept per unit
        /// of work, so repeats can be told apart.
        /// </summary>
        private void AvalonMiningProcess()
        {
            bool FlagGoldenNonceIsNew;

            if (LastAvalonIndex >= 0)
            {
                // Reverses the RefVoltage scaling on the LastVoltage reading: a raw 4095 reads as
                // 3.300 V.
                vAvalonVoltage.Text = ((float)(BitConverter.ToUInt16(Avalon[LastAvalonIndex].MCUDevice.RAMArray, ADR.BUCK_Data.LastVoltage) * 3.3F / 4095F)).ToString("0.000") + " V";
                
            }

            bool FlagHasGetWork;
            for (int i = 0; i < Avalon.Length; i++)
            {
                Avalon[i].ReceivedShareTimeoutProcess();

                // Read on every pass, so changing the checkbox takes effect on the next call.
                Avalon[i].FlagUseBuffers = vUseQueueBuffer.Checked;

                if (Avalon[i].FlagSetVoltage)
                {
                    // Writes one unit from BUCK_Data.RefVoltage. FlagSetVoltage is cleared
                    // whatever IcarusSend returns.
                    Avalon[i].IcarusSend(WriteRequestArrayPrepare(ADR.BUCK_Data.RefVoltage, 1));
                    Avalon[i].FlagSetVoltage = false;
                }

                DisplayIcarusDebug(Avalon[i], i, "Avalon");

                if (Avalon[i].IsBusy) Avalon[i].WorkTimeoutProcess(); //update timer

                if (!Avalon[i].IsBusy)    //not working now
                {
                    FlagHasGetWork = true;
                    // An exception from JsonGetWorkFromPool is logged with the board and the time
                    // and treated as a failed fetch, so the pass continues with the other boards.
                    try
                    {
                        if (!Avalon[i].JsonGetWorkFromPool(vUserName.Text + "`" + vPassword.Text + "`" + vPool.Text))
                        {
                            FlagHasGetWork = false;
                        }
                        else
                        {
                            Avalon[i].AddDebugInfo("GetWork | Json = " + Avalon[i].JsonPool.Json + " | MidState = " + Avalon[i].JsonPool.MidState);
                        }
                    }
                    catch (Exception ex)
                    {
                        FlagHasGetWork = false;
                        vDebugInfo.Items.Add("Avalon" + i.ToString() + " | " + DateTime.Now.ToString() + " | " + ex.Message);
                    }

                    if (FlagHasGetWork)
                    {
                        // GoldenNonces is emptied for each new unit of work, so repeats are
                        // detected only within the current work.
                        Avalon[i].GoldenNonces = new uint[0];
                        PrepareWorkInAvalonRAMArray(i);

                        // Must follow PrepareWorkInAvalonRAMArray, because it reads the RAMArray
                        // that call just filled, starting at AVA_Data.SendArray.
                        Avalon[i].WorkDataToAvalons = WriteRequestArrayPrepare(ADR.AVA_Data.SendArray, 72);
                        if (Avalon[i].IcarusSend(Avalon[i].WorkDataToAvalons))
                        {
                            ClearListBoxInfo();
                            listBoxInfo.Items.Add("SharesAccepted[" + i.ToString() + "]: " + Avalon[i].SharesAccepted.ToString());
                            listBoxInfo.Items.Add("SharesFound[" + i.ToString() + "]: " + Avalon[i].FoundShares.ToString());
                            listBoxInfo.Items.Add("Data[" + i.ToString() + "]: " + Utils.ToString(Avalon[i].JsonWork.Data));
                            listBoxInfo.Items.Add("DataAvalon[" + i.ToString() + "]: " + Utils.ToString(Avalon[i].WorkDataToAvalons));
                            listBoxInfo.Items.Add("LastFoundNonce[" + i.ToString() + "]: " + Avalon[i].LastFoundNonce.ToString("X8"));
                            listBoxInfo.Items.Add("LastServerError[" + i.ToString() + "]: " + Avalon[i].LastServerError);
                            listBoxInfo.Items.Add("HWErrors[" + i.ToString() + "]: " + Avalon[i].HWError + " LastHWErrorNonce=" + Avalon[i].LastHWErrorNonce.ToString());

                        }
                        // The board is marked busy whether or not IcarusSend reports success; only
                        // the info list depends on the send result.
                        Avalon[i].IsBusy = true;
                        Avalon[i].WorkingTime = 0;
                    }
                }

                if (Avalon[i].CheckMCUReceivedNonce() == Icarus.EStatusReceivedNonce.NormalReceived)
                {
                    // The flag becomes true when LastFoundNonce is already in GoldenNonces. A
                    // first sighting is appended and logged; a repeat is logged with "Received
                    // Again".
                    FlagGoldenNonceIsNew = false;
                    foreach (uint GoldenNonceLoc in Avalon[i].GoldenNonces)
                    {
                        if (GoldenNonceLoc == Avalon[i].LastFoundNonce)
                        {
                            FlagGoldenNonceIsNew = true;
                            break;
                        }
                    }


                    if (!FlagGoldenNonceIsNew)
                    {
                        // The list grows by one element for each distinct nonce within the current
                        // work.
                        Array.Resize<uint>(ref Avalon[i].GoldenNonces, Avalon[i].GoldenNonces.Length + 1);
                        Avalon[i].GoldenNonces[Avalon[i].GoldenNonces.Length - 1] = Avalon[i].LastFoundNonce;

                        listBoxInfo.Items.Add("LastFoundNonce[" + i.ToString() + "]: " + Avalon[i].LastFoundNonce.ToString("X8"));
                        vDebugInfo.Items.Add("Avalon[" + i.ToString() + "] | " + DateTime.Now.ToString() + " | FoundNonce=0x" + Avalon[i].LastFoundNonce.ToString("X8"));
                    }
                    else
                    {
                        listBoxInfo.Items.Add("LastFoundNonce[" + i.ToString() + "]: " + Avalon[i].LastFoundNonce.ToString("X8") + " Received Again ");
                        vDebugInfo.Items.Add("Avalon[" + i.ToString() + "] | " + DateTime.Now.ToString() + " | FoundNonce=0x" + Avalon[i].LastFoundNonce.ToString("X8") + " Received Again ");

                    }

                    if (Avalon[i].LastFoundNonce == 1) FlagGoldenNonceIsNew = false;
                }
            }
        }


        #endregion

        private void FillListBoxInfoHeader()
        {
            // Sets the fixed column titles shown above the per-board info lines.
            listBoxInfoHeader.Text = "|  Work Age  | Speed, GH/s  |   Found      |  Accepted   | HW Errors | Voltage | Blocks | #0x01 | #0x02 | #0x03 | #0x04 | #0x05 | #0x06 | #0x07 | #0x08 | #0x09 | #0x10 | #0x11 | #0x12 | #0x13 | #0x14 | #0x15 | #0x16 |";
        }
    }
}
