/*
 * Decodes a serial byte stream one byte per call and turns valid frames into trace records or into
 * data copied into RAMArray. ReceiveUARTProcess reads a byte, logs it to a circular debug buffer
 * and advances the StatUART state machine. A frame is a start byte, a length byte and a command
 * byte, followed by either a little-endian address and data words or time, trace data, ID and
 * position bytes, and ends with a checksum. A trace frame that passes the checksum only sets
 * FlFastTraceCommandReceived. A read/write frame that passes runs CommandUARTProcessFast,
 * UpdateDeviceCodeAndVersion and RWRequestProcessedCheck in that order. SetAddressing fills fixed
 * register addresses in ADR before LoadAddresses runs.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace HEXMiner {
	public partial class HEXMinerMain : System.Windows.Forms.Form {

        /// <summary>
        /// Handles exactly one byte per call, so all frame progress lives in fields such as
        /// StatUART, CS, CntrUART and DataHighPos, which persist between calls.
        /// </summary>
        private void ReceiveUARTProcess(SerialPort serialPort) {
            byte vRXBUF;
            try {
                // SerialPort.ReadByte throws on a timeout or a closed port. Any exception
                // disconnects the device and returns before the debug buffer, the state or the
                // checksum change.
                vRXBUF = (byte)serialPort.ReadByte();
            }
            catch {
                DisconnectTheDevice(serialPort);
                return;
            }

            // The position wraps before the write, so the index always stays inside the buffer.
            // Afterwards it points one past the newest byte, which is why the start position below
            // subtracts one.
            if (DebugBufferPosition >= DEBUG_BUFFER_LENGTH)
                DebugBufferPosition = 0;
            DebugUartBuffer[DebugBufferPosition] = vRXBUF;
            ++DebugBufferPosition;

            switch (StatUART) {
                #region idle
                // While idle, every byte except START_BYTE is dropped, although it is still logged
                // and still added to CS at the bottom.
                case STAT_IDLE: //wait Command
                    if (vRXBUF == START_BYTE) {
                        if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                        DebugLastStartBytePosition = DebugBufferPosition - 1;
                        StatUART = STAT_LENGTH;
                        TimeoutUART = UART_IN_TIMEOUT;
                        // CS is cleared here, but the start byte itself is added after the switch,
                        // so the checksum covers the start byte too.
                        CS = 0;
                    }
                    break;
                #endregion

                #region cntData
                case STAT_LENGTH:
                    // The length byte is stored raw. Its meaning depends on the command that
                    // follows: a word count for read/write, a data bit mask, packed flags, a
                    // position or a delay.
                    CntDataUART = vRXBUF;
                    StatUART = STAT_COMMAND;
                    break;
                #endregion

                #region command
                case STAT_COMMAND:
                    // These flags are fields, so they are cleared on every command to stop one
                    // frame's settings from leaking into the next.
                    FlFastTraceReceiving = false;
                    FlFastTraceTime2Bytes = false;
                    FlFastTraceTime3Bytes = false;
                    FlFastTraceTime4Bytes = false;

                    CommandUART = vRXBUF;
                    FlErrorMessage = false;
                    FlErrorMessageE1 = false;
                    Fl0x30Messages = false;

                    // Commands below 0x40 are trace frames grouped by bits 4 and 5. For example,
                    // 0x2A gives 0x2A & 0x30 = 0x20 and a delay of 0x0A.
                    if (CommandUART < 0x40) {//0x10..0x1F and 0x20..0x2F Fast Trace
                        FlFastTraceReceiving = true;
                        FastTracePosition = -1;
                        if ((CommandUART & 0x30) == 0x20) {
                            //1pw, ID, Data - Fast
                            FlFastTracePositionUsed = true;
                            // In the 0x20 group the length byte is a bit mask of the data slots
                            // that follow. A zero mask skips straight to the position byte.
                            FastTraceDataMask = CntDataUART;
                            if (FastTraceDataMask == 0) StatUART = STAT_POS;
                            else {
                                CntrUART = 0;
                                StatUART = STAT_FAST_DATA;
                            }
                            FlFastTraceIDChange = false;
                            FastTraceDelay = CommandUART & 0x0F;
                        }
                        else if ((CommandUART & 0x30) == 0x30) {
                            //n/pw, ID, Data - Fast
                            FastTraceDataMask = 0;
                            // In the 0x30 group the length byte is the position itself, and no
                            // data bytes follow before the checksum.
                            FastTracePosition = CntDataUART;
                            StatUART = STAT_CS;
                            FlFastTraceIDChange = false;
                            FastTraceDelay = CommandUART & 0x03;
                            // For example, 0x3D gives a delay of 0x3D & 0x03 = 1 and a count of
                            // ((0x3D >> 2) & 0x03) + 1 = 4.
                            FastTraceMessagesCount = ((CommandUART >> 2) & 0x03) + 1;

                            Fl0x30Messages = true;
                            FastTraceDelay = CommandUART & 0x03;
                        }
                        else if ((CommandUART & 0x30) == 0x10) {
                            //n/pw, ID, Data - Fast
                            FastTraceDataMask = 0;
                            // The 0x10 group also uses the length byte as the position, but takes
                            // the low nibble as the delay and sets no message count.
                            FastTracePosition = CntDataUART;
                            StatUART = STAT_CS;
                            FlFastTraceIDChange = false;
                            FastTraceDelay = CommandUART & 0x0F;
                        }
                        else if ((CommandUART & 0x30) == 0x00) {
                            //n/pw, ID, Data - Fast
                            FlFastTracePositionUsed = (CntDataUART & 0x20) > 0;
                            CntDataUART &= 0x0F;
                            FastTraceDataCount = CntDataUART;
                            FastTraceDataMask = RW_MAX_LENGTH;
                            CntrUART = 0;
                            StatUART = STAT_FAST_DATA;
                            FlFastTraceIDChange = true;
                            FastTraceDelay = CommandUART & 0x0F;
                        }
                        else {
                            if (vRXBUF == START_BYTE) {
                                if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                                StatUART = STAT_LENGTH;
                                TimeoutUART = UART_IN_TIMEOUT;
                                CS = 0;
                            }
                            else StatUART = STAT_IDLE;
                        }
                        break;
                    }
                    // Commands of 0x40 and above are dispatched by exact value.
                    switch (CommandUART) {
                        case COMMAND_LIST1:
                            // LIST1 through LIST4 differ only in how many time bytes follow, one
                            // to four, chosen by the Time2/3/4 flags. The length byte is the data
                            // slot mask.
                            FlFastTraceTime2Bytes = false;
                            FlFastTracePositionUsed = true;
                            FastTraceDataMask = CntDataUART;
                            StatUART = STAT_TIME1;
                            FlFastTraceIDChange = false;
                            break;
                        case COMMAND_LIST2:
                            FlFastTracePositionUsed = true;
                            FlFastTraceTime2Bytes = true;
                            FastTraceDataMask = CntDataUART;
                            StatUART = STAT_TIME1;
                            FlFastTraceIDChange = false;
                            break;
                        case COMMAND_LIST3:
                            FlFastTracePositionUsed = true;
                            FlFastTraceTime2Bytes = true;
                            FlFastTraceTime3Bytes = true;
                            FastTraceDataMask = CntDataUART;
                            StatUART = STAT_TIME1;
                            FlFastTraceIDChange = false;
                            break;
                        case COMMAND_LIST4:
                            FlFastTracePositionUsed = true;
                            FlFastTraceTime2Bytes = true;
                            FlFastTraceTime3Bytes = true;
                            FlFastTraceTime4Bytes = true;
                            FastTraceDataMask = CntDataUART;
                            StatUART = STAT_TIME1;
                            FlFastTraceIDChange = false;
                            break;
                        case COMMAND_FIRST:
                            // Bits 4 and 6 of the length byte select the time width: 0x10 gives 2
                            // bytes, 0x40 gives 3, 0x50 gives 4, and neither gives 1. For example,
                            // 0x53 means 4 time bytes, no position (bit 5 clear) and a data count
                            // of 3.
                            if ((CntDataUART & 0x50) == 0x10)
                                FlFastTraceTime2Bytes = true;
                            else if ((CntDataUART & 0x50) == 0x40)
                                FlFastTraceTime2Bytes = FlFastTraceTime3Bytes = true;
                            else if ((CntDataUART & 0x50) == 0x50)
                                FlFastTraceTime2Bytes = FlFastTraceTime3Bytes = FlFastTraceTime4Bytes = true;
                            FlFastTracePositionUsed = ((CntDataUART & 0x20) > 0);
                            FlFastTraceIDChange = true;
                            // The length byte is masked in place, so CntDataUART holds only the
                            // count from here on.
                            CntDataUART &= 0x0F;
                            FastTraceDataCount = CntDataUART;
                            FastTraceDataMask = RW_MAX_LENGTH;
                            StatUART = STAT_TIME1;
                            break;

                        case COMMAND_READ://Reading from DS
                        case COMMAND_WRITE://Writing into DS
                            DataHighPos = false;
                            // The length byte counts 16-bit words, so the expected byte count is
                            // twice the length. For example, 3 words mean 6 data bytes.
                            CntBytesUART = (ushort)((CntDataUART * 2));
                            StatUART = STAT_ADDRESS;
                            break;
                        case COMMAND_ERR_TIME1://'A' Error
                            FlFastTraceReceiving = true;
                            // For error frames the length byte itself is the low byte of the
                            // delay. ERR_TIME1 has no further time bytes and goes straight to the
                            // checksum.
                            FastTraceDelay = CntDataUART;
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            StatUART = STAT_CS;
                            break;
                        case COMMAND_ERR_TIME2://'C' Attention
                            FlFastTraceReceiving = true;
                            FastTraceDelay = CntDataUART;
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            // FlErrorMessage makes STAT_TIME2 and its later states jump to the
                            // checksum instead of reading data or a position.
                            StatUART = STAT_TIME2;
                            break;
                        case COMMAND_ERR_TIME3://'I' Attention (2 bytes of Time)
                            // The Time3 and Time4 flags extend the delay that follows with a third
                            // or fourth byte.
                            FlFastTraceTime3Bytes = true;
                            FlFastTraceReceiving = true;
                            FastTraceDelay = CntDataUART;
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            StatUART = STAT_TIME2;
                            break;
                        case COMMAND_ERR_TIME4://'J' Attention (3 bytes of Time)
                            FlFastTraceTime3Bytes = true;
                            FlFastTraceTime4Bytes = true;
                            FlFastTraceReceiving = true;
                            FastTraceDelay = CntDataUART;
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            StatUART = STAT_TIME2;
                            break;

                        case COMMAND_E1://'K' - E1 - Collision
                            FlFastTraceReceiving = true;
                            // The length byte packs the delay into bits 5 to 7 and the message
                            // count minus one into bits 0 to 4. For example, 0x62 gives a delay of
                            // 3 and a count of 3.
                            FastTraceDelay = (CntDataUART >> 5);
                            FastTraceCountErrorMessages = (CntDataUART & 0x1F) + 1;
                            if (FastTraceCountErrorMessages > 5) {//>5!!! the area of error codes
                                FlFastTracePositionUsed = false;
                            }
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            FlErrorMessageE1 = true;
                            StatUART = STAT_CS;
                            break;
                        default:
                            // For an unknown command, a byte equal to START_BYTE is treated as the
                            // start of a new frame. Any other value returns to idle.
                            if (vRXBUF == START_BYTE) {
                                if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                                StatUART = STAT_LENGTH;
                                TimeoutUART = UART_IN_TIMEOUT;
                                CS = 0;
                            }
                            else StatUART = STAT_IDLE;
                            break;
                    }
                    break;
                #endregion

                #region address
                // The address arrives low byte first. For example, 0x34 then 0x12 gives 0x1234.
                case STAT_ADDRESS:
                    if (!DataHighPos) {
                        AddressUART = vRXBUF;
                        DataHighPos = true;
                    }
                    else {
                        AddressUART += (ushort)(vRXBUF << 8);
                        DataHighPos = false;
                        // A zero-word read/write skips the data state and expects the checksum
                        // next.
                        if (CntDataUART > 0)
                            StatUART = STAT_DATA;
                        else
                            StatUART = STAT_CS;
                        CntrUART = 0;
                        CntrBytesUART = 0;
                    }
                    break;
                #endregion

                #region data
                // CntrBytesUART advances on every byte and CntrUART on every second byte. Bytes
                // beyond the buffer length are still counted and checksummed but not stored.
                case STAT_DATA:
                    if (!DataHighPos) {
                        if (CntrBytesUART < ReceiveUARTBuffer.Length)
                            ReceiveUARTBuffer[CntrBytesUART] = vRXBUF;
                        DataHighPos = true;
                    }
                    else {
                        if (CntrBytesUART < ReceiveUARTBuffer.Length)
                            ReceiveUARTBuffer[CntrBytesUART] = vRXBUF;
                        DataHighPos = false;
                        ++CntrUART;
                        if (CntrUART >= CntDataUART) StatUART = STAT_CS;
                    }
                    ++CntrBytesUART;
                    break;
                #endregion

                #region fastTime
                // The first time byte overwrites FastTraceDelay, so a delay set by the command
                // byte is replaced here.
                case STAT_TIME1:
                    FlFastTraceReceiving = true;
                    FastTracePosition = -1;
                    FastTraceDelay = vRXBUF;
                    if (FlFastTraceTime2Bytes) {
                        StatUART = STAT_TIME2;
                    }
                    else {
                        if (FastTraceDataMask > 0) {
                            CntrUART = 0;
                            StatUART = STAT_FAST_DATA;
                        }
                        else StatUART = STAT_POS;
                    }
                    break;
                case STAT_TIME2:
                    // Later time bytes are added shifted into higher positions. For example, 0x10
                    // then 0x27 gives 0x2710 = 10000.
                    FastTraceDelay += (vRXBUF << 8);
                    // The routing order is: more time bytes first, then error frames go to the
                    // checksum, then data slots if the mask is non-zero, else the position byte.
                    if (FlFastTraceTime3Bytes) {
                        StatUART = STAT_TIME3;
                    }
                    else if (FlErrorMessage) {
                        StatUART = STAT_CS;
                    }
                    else if (FastTraceDataMask > 0) {
                        CntrUART = 0;
                        StatUART = STAT_FAST_DATA;
                    }
                    else StatUART = STAT_POS;
                    break;
                case STAT_TIME3:
                    FastTraceDelay += (vRXBUF << 16);
                    if (FlFastTraceTime4Bytes) {
                        StatUART = STAT_TIME4;
                    }
                    else if (FlErrorMessage) {
                        StatUART = STAT_CS;
                    }
                    else if (FastTraceDataMask > 0) {
                        CntrUART = 0;
                        StatUART = STAT_FAST_DATA;
                    }
                    else StatUART = STAT_POS;
                    break;

                case STAT_TIME4:
                    FastTraceDelay += (vRXBUF << 24);
                    if (FlErrorMessage) {
                        StatUART = STAT_CS;
                    }
                    else if (FastTraceDataMask > 0) {
                        CntrUART = 0;
                        StatUART = STAT_FAST_DATA;
                    }
                    else StatUART = STAT_POS;
                    break;
                #endregion

                #region fastData
                case STAT_FAST_DATA:
                    // Each set bit of FastTraceDataMask marks one of eight FastTraceData slots
                    // that receives a byte. Leading zero bits are skipped to find the slot for
                    // this byte.
                    while ((FastTraceDataMask & 0x01) == 0) {
                        ++CntrUART;
                        if (CntrUART >= 8) break;
                        FastTraceDataMask >>= 1;
                    }
                    // If no set bit exists within eight slots, the frame is abandoned and
                    // resynced, and an error text is shown.
                    if (CntrUART < 8) {
                        FastTraceData[CntrUART] = vRXBUF;
                        FastTraceDataMask >>= 1;
                        ++CntrUART;

                        // After a byte is stored, zero bits are skipped to reach the next slot.
                        // For example, mask 0x05 fills slots 0 and 2, then shifts out to CntrUART
                        // 8 and leaves the data state.
                        while ((FastTraceDataMask & 0x01) == 0) {
                            FastTraceDataMask >>= 1;
                            ++CntrUART;
                            if (CntrUART >= 8) {
                                // FIRST and commands up to 0x0F carry a four-byte ID next. The
                                // others restore the mask from the length byte and read a
                                // position.
                                if (CommandUART == COMMAND_FIRST || CommandUART <= 0x0F) {
                                    FastTraceDataMask = RW_MAX_LENGTH;
                                    CntrUART = 0;
                                    StatUART = STAT_ID;
                                }
                                else {
                                    FastTraceDataMask = CntDataUART;
                                    StatUART = STAT_POS;
                                }
                                break;
                            }
                        }
                    }
                    else {
                        if (vRXBUF == START_BYTE) {
                            if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                            StatUART = STAT_LENGTH;
                            TimeoutUART = UART_IN_TIMEOUT;
                            CS = 0;
                        }
                        else StatUART = STAT_IDLE;
                        vError.Text = "Wrong UART Position";
                    }
                    break;

                #endregion

                #region fastId
                case STAT_ID:
                    // CntrUART was reset to 0 on entry, so the ID fills indices 0 to 3 in arrival
                    // order.
                    FastTraceID[CntrUART] = vRXBUF;
                    ++CntrUART;
                    if (CntrUART >= 4) {
                        if (FlFastTracePositionUsed) {
                            StatUART = STAT_POS;
                        }
                        else StatUART = STAT_CS;
                    }
                    break;
                #endregion

                #region fastPos
                case STAT_POS:
                    FastTracePosition = vRXBUF;
                    StatUART = STAT_CS;
                    break;
                #endregion

                #region checksum
                case STAT_CS:
                    // CS holds the sum of every byte from the start byte up to, but not including,
                    // this checksum byte.
                    if (CS == vRXBUF) {
                        if (FlFastTraceReceiving) {
                            FlFastTraceReceiving = false;
                            FlFastTraceCommandReceived = true;
                        }
                        else {
                            // The copy into RAMArray must come first so that
                            // UpdateDeviceCodeAndVersion reads the freshly received values.
                            CommandUARTProcessFast();
                            UpdateDeviceCodeAndVersion();
                            RWRequestProcessedCheck();
                            FlRWCommandReceived = true;
                        }
                        StatUART = STAT_IDLE;
                    }
                    else { //Checksum error
                        // A bad checksum is counted. If the checksum byte equals START_BYTE, it
                        // opens a new frame rather than being lost.
                        ++vCSBad.Value;
                        if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                        if (vRXBUF == START_BYTE) {
                            if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                            StatUART = STAT_LENGTH;
                            TimeoutUART = UART_IN_TIMEOUT;
                            CS = 0;
                        }
                        else StatUART = STAT_IDLE;
                    }
                    break;
                #endregion
                default:
                    // An unexpected state value resyncs in the same way as an unknown command.
                    if (vRXBUF == START_BYTE) {
                        if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                        StatUART = STAT_LENGTH;
                        TimeoutUART = UART_IN_TIMEOUT;
                        CS = 0;
                    }
                    else StatUART = STAT_IDLE;
                    if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                    break;

            }
            // The byte is added after the switch, so the checksum state compares before its own
            // byte is included. On a start byte the freshly cleared CS takes the start byte.
            CS += vRXBUF;
            if (UartInLabelUpdate.Checked)//detailed debug log
				lUartIn.Text += vRXBUF.ToString("X2") + " ";
        }

        /// <summary>
        /// Each value is refreshed only when the check on the received range for its address
        /// passes. BitConverter uses the host byte order.
        /// </summary>
        private void UpdateDeviceCodeAndVersion() {
            if (CheckAddressReceivedDataWholeRange(ADR.DeviceCode, 4)) {
                DeviceCode = BitConverter.ToUInt32(RAMArray, ADR.DeviceCode);
                vDeviceCode.Value = DeviceCode;
                if (DeviceCode == VALID_DEVICE_CODE) {
                    // A matching device code clears PingAnswerTimeout.
                    PingAnswerTimeout = 0;
                }
            }
            if (CheckAddressReceivedDataWholeRange(ADR.Version, 4)) {
                Version = BitConverter.ToUInt32(RAMArray, ADR.Version);
                vVersion.Value = Version;
            }
        }

        private void CommandUARTProcessFast() {
            if (CommandUART == COMMAND_READ) {//read from processor
                // For example, 4 words copy 8 bytes to RAMArray at AddressUART. If either the
                // buffer or RAMArray is too short, nothing is copied and ReceivedReadMessage stays
                // unchanged.
                int length = CntDataUART * 2;
                if (length <= ReceiveUARTBuffer.Length && AddressUART + length <= RAMArray.Length) {
                    Array.Copy(ReceiveUARTBuffer, 0, RAMArray, AddressUART, length);
                    ReceivedReadMessage = true;
                }
            }
            else if (CommandUART == COMMAND_WRITE) {//write to processor
                // A write reply carries no data to store, so only the flag is set.
                ReceivedWriteMessage = true;
            }
        }

        private void SetAddressing() {
            // These addresses and bit positions are set in ADR before LoadAddresses is called.
            ADR.C1CTRL1 = 0x0400;
            ADR.REFOCON = 0x074E;
            ADR.REFOCON_ROON_POS = 15; // 'ROON'
            ADR.PTCON = 0x0C00;
            ADR.PTCON_PTEN_POS = 15; // PTEN
            ADR.MDC = 0x0C0A; //'Hi' part
            ADR.PTPER = 0x0C04;//'Lo' part
            ADR.RCON = 0x740;
            LoadAddresses();
        }
    }
}
