using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace HEXMiner {
	public partial class HEXMinerMain : System.Windows.Forms.Form {

        private void ReceiveUARTProcess(SerialPort serialPort) {
            byte vRXBUF;
            try {
                vRXBUF = (byte)serialPort.ReadByte();
            }
            catch {
                DisconnectTheDevice(serialPort);
                return;
            }

            // Debug capture is a ring: the position wraps to zero before the write, so it always
            // stays inside DEBUG_BUFFER_LENGTH.
            if (DebugBufferPosition >= DEBUG_BUFFER_LENGTH)
                DebugBufferPosition = 0;
            DebugUartBuffer[DebugBufferPosition] = vRXBUF;
            ++DebugBufferPosition;

            switch (StatUART) {
                #region idle
                case 0: //wait Command
                    if (vRXBUF == 0x53) {//'S'
                        if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                        // The position points at the start byte just stored, since the counter was
                        // already advanced.
                        DebugLastStartBytePosition = DebugBufferPosition - 1;
                        StatUART = 1;
                        TimeoutUART = UART_IN_TIMEOUT;
                        CS = 0;
                    }
                    break;
                #endregion

                #region cntData
                case 1:
                    CntDataUART = vRXBUF;
                    StatUART = 2;
                    break;
                #endregion

                #region command
                case 2:
                    // All frame-type flags are cleared on every command byte, so no flag from a
                    // previous frame leaks into this one.
                    FlFastTraceReceiving = false;
                    FlFastTraceTime2Bytes = false;
                    FlFastTraceTime3Bytes = false;
                    FlFastTraceTime4Bytes = false;

                    CommandUART = vRXBUF;
                    FlErrorMessage = false;
                    FlErrorMessageE1 = false;
                    Fl0x30Messages = false;

                    // Commands below 0x40 are fast trace frames; bits 4 and 5 select the layout
                    // and the low bits carry the delay.
                    if (CommandUART < 0x40) {//0x10..0x1F and 0x20..0x2F Fast Trace
                        FlFastTraceReceiving = true;
                        FastTracePosition = -1;
                        // For 0x20..0x2F the count byte is used as a mask of which of the 8 data
                        // slots follow; a zero mask skips straight to the position byte.
                        if ((CommandUART & 0x30) == 0x20) {
                            //1pw, ID, Data - Fast
                            FlFastTracePositionUsed = true;
                            FastTraceDataMask = CntDataUART;
                            if (FastTraceDataMask == 0) StatUART = 12;
                            else {
                                CntrUART = 0;
                                StatUART = 10;
                            }
                            FlFastTraceIDChange = false;
                            FastTraceDelay = CommandUART & 0x0F;
                        }
                        else if ((CommandUART & 0x30) == 0x30) {
                            //n/pw, ID, Data - Fast
                            FastTraceDataMask = 0;
                            FastTracePosition = CntDataUART;
                            StatUART = 5;
                            FlFastTraceIDChange = false;
                            FastTraceDelay = CommandUART & 0x03;
                            FastTraceMessagesCount = ((CommandUART >> 2) & 0x03) + 1;

                            Fl0x30Messages = true;
                            FastTraceDelay = CommandUART & 0x03;
                        }
                        else if ((CommandUART & 0x30) == 0x10) {
                            //n/pw, ID, Data - Fast
                            FastTraceDataMask = 0;
                            FastTracePosition = CntDataUART;
                            StatUART = 5;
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
                            StatUART = 10;
                            FlFastTraceIDChange = true;
                            FastTraceDelay = CommandUART & 0x0F;
                        }
                        else {
                            if (vRXBUF == 0x53) {//'S'
                                if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                                StatUART = 1;
                                TimeoutUART = UART_IN_TIMEOUT;
                                CS = 0;
                            }
                            else StatUART = 0;
                        }
                        break;
                    }
                    switch (CommandUART) {
                        case 0x44:
                            FlFastTraceTime2Bytes = false;
                            FlFastTracePositionUsed = true;
                            FastTraceDataMask = CntDataUART;
                            StatUART = 6;
                            FlFastTraceIDChange = false;
                            break;
                        case 0x45:
                            FlFastTracePositionUsed = true;
                            FlFastTraceTime2Bytes = true;
                            FastTraceDataMask = CntDataUART;
                            StatUART = 6;
                            FlFastTraceIDChange = false;
                            break;
                        case 0x47:
                            FlFastTracePositionUsed = true;
                            FlFastTraceTime2Bytes = true;
                            FlFastTraceTime3Bytes = true;
                            FastTraceDataMask = CntDataUART;
                            StatUART = 6;
                            FlFastTraceIDChange = false;
                            break;
                        case 0x48:
                            FlFastTracePositionUsed = true;
                            FlFastTraceTime2Bytes = true;
                            FlFastTraceTime3Bytes = true;
                            FlFastTraceTime4Bytes = true;
                            FastTraceDataMask = CntDataUART;
                            StatUART = 6;
                            FlFastTraceIDChange = false;
                            break;
                        case 0x46:
                            // For 0x46 bits 4 and 6 of the count byte choose the time width: only
                            // bit 4 gives 2 bytes, only bit 6 gives 3, both give 4.
                            if ((CntDataUART & 0x50) == 0x10)
                                FlFastTraceTime2Bytes = true;
                            else if ((CntDataUART & 0x50) == 0x40)
                                FlFastTraceTime2Bytes = FlFastTraceTime3Bytes = true;
                            else if ((CntDataUART & 0x50) == 0x50)
                                FlFastTraceTime2Bytes = FlFastTraceTime3Bytes = FlFastTraceTime4Bytes = true;
                            FlFastTracePositionUsed = ((CntDataUART & 0x20) > 0);
                            FlFastTraceIDChange = true;
                            CntDataUART &= 0x0F;
                            FastTraceDataCount = CntDataUART;
                            FastTraceDataMask = RW_MAX_LENGTH;
                            StatUART = 6;
                            break;

                        case 0x52://Reading from DS
                        case 0x57://Writing into DS
                            DataHighPos = false;
                            // Read and write replies carry CntDataUART 16-bit words, so the
                            // payload is twice as many bytes, for example 3 words give 6 bytes.
                            CntBytesUART = (ushort)((CntDataUART * 2));
                            StatUART = 3;
                            break;
                        case 0x41://'A' Error
                            FlFastTraceReceiving = true;
                            FastTraceDelay = CntDataUART;
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            StatUART = 5;
                            break;
                        case 0x43://'C' Attention
                            FlFastTraceReceiving = true;
                            FastTraceDelay = CntDataUART;
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            StatUART = 7;
                            break;
                        case 0x49://'I' Attention (2 bytes of Time)
                            FlFastTraceTime3Bytes = true;
                            FlFastTraceReceiving = true;
                            FastTraceDelay = CntDataUART;
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            StatUART = 7;
                            break;
                        case 0x4A://'J' Attention (3 bytes of Time)
                            FlFastTraceTime3Bytes = true;
                            FlFastTraceTime4Bytes = true;
                            FlFastTraceReceiving = true;
                            FastTraceDelay = CntDataUART;
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            StatUART = 7;
                            break;

                        case 0x4B://'K' - E1 - Collision
                            FlFastTraceReceiving = true;
                            // For 'K' the top three bits of the count byte are the delay and the
                            // low five bits plus one are the message count, for example 0x45 gives
                            // delay 2 and 6 messages.
                            FastTraceDelay = (CntDataUART >> 5);
                            FastTraceCountErrorMessages = (CntDataUART & 0x1F) + 1;
                            if (FastTraceCountErrorMessages > 5) {//>5!!! the area of error codes
                                FlFastTracePositionUsed = false;
                            }
                            FlFastTracePositionUsed = false;
                            FlErrorMessage = true;
                            FlErrorMessageE1 = true;
                            StatUART = 5;
                            break;
                        default:
                            // An unknown command that is itself 'S' is taken as the start of a new
                            // frame, so a lost byte does not cost the next frame.
                            if (vRXBUF == 0x53) {//'S'
                                if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                                StatUART = 1;
                                TimeoutUART = UART_IN_TIMEOUT;
                                CS = 0;
                            }
                            else StatUART = 0;
                            break;
                    }
                    break;
                #endregion

                #region address
                case 3:
                    if (!DataHighPos) {
                        AddressUART = vRXBUF;
                        DataHighPos = true;
                    }
                    else {
                        // The address arrives low byte first, then high byte.
                        AddressUART += (ushort)(vRXBUF << 8);
                        DataHighPos = false;
                        // A read or write with zero words has no data, so it goes straight to the
                        // checksum.
                        if (CntDataUART > 0)
                            StatUART = 4;
                        else
                            StatUART = 5;
                        CntrUART = 0;
                        CntrBytesUART = 0;
                    }
                    break;
                #endregion

                #region data
                case 4:
                    if (!DataHighPos) {
                        // Bytes beyond the buffer are dropped but still counted, so the frame
                        // stays in step and still reaches its checksum.
                        if (CntrBytesUART < ReceiveUARTBuffer.Length)
                            ReceiveUARTBuffer[CntrBytesUART] = vRXBUF;
                        DataHighPos = true;
                    }
                    else {
                        if (CntrBytesUART < ReceiveUARTBuffer.Length)
                            ReceiveUARTBuffer[CntrBytesUART] = vRXBUF;
                        DataHighPos = false;
                        ++CntrUART;
                        // The word counter advances only on the second byte of each pair; the
                        // state ends after CntDataUART words.
                        if (CntrUART >= CntDataUART) StatUART = 5;
                    }
                    ++CntrBytesUART;
                    break;
                #endregion

                #region fastTime
                case 6:
                    FlFastTraceReceiving = true;
                    FastTracePosition = -1;
                    FastTraceDelay = vRXBUF;
                    // The time is little-endian: each further state adds the next byte 8 bits
                    // higher, so 2, 3 or 4 bytes build the delay.
                    if (FlFastTraceTime2Bytes) {
                        StatUART = 7;
                    }
                    else {
                        if (FastTraceDataMask > 0) {
                            CntrUART = 0;
                            StatUART = 10;
                        }
                        else StatUART = 12;
                    }
                    break;
                case 7:
                    FastTraceDelay += (vRXBUF << 8);
                    if (FlFastTraceTime3Bytes) {
                        StatUART = 8;
                    }
                    else if (FlErrorMessage) {
                        StatUART = 5;
                    }
                    else if (FastTraceDataMask > 0) {
                        CntrUART = 0;
                        StatUART = 10;
                    }
                    else StatUART = 12;
                    break;
                case 8:
                    FastTraceDelay += (vRXBUF << 16);
                    if (FlFastTraceTime4Bytes) {
                        StatUART = 9;
                    }
                    else if (FlErrorMessage) {
                        StatUART = 5;
                    }
                    else if (FastTraceDataMask > 0) {
                        CntrUART = 0;
                        StatUART = 10;
                    }
                    else StatUART = 12;
                    break;

                case 9:
                    FastTraceDelay += (vRXBUF << 24);
                    if (FlErrorMessage) {
                        StatUART = 5;
                    }
                    else if (FastTraceDataMask > 0) {
                        CntrUART = 0;
                        StatUART = 10;
                    }
                    else StatUART = 12;
                    break;
                #endregion

                #region fastData
                case 10:
                    // Empty slots in the mask are skipped; each received byte goes to the next
                    // slot whose mask bit is set.
                    while ((FastTraceDataMask & 0x01) == 0) {
                        ++CntrUART;
                        if (CntrUART >= 8) break;
                        FastTraceDataMask >>= 1;
                    }
                    // When no set bit is left within 8 slots, the byte has no place and the frame
                    // is dropped.
                    if (CntrUART < 8) {
                        FastTraceData[CntrUART] = vRXBUF;
                        FastTraceDataMask >>= 1;
                        ++CntrUART;

                        while ((FastTraceDataMask & 0x01) == 0) {
                            FastTraceDataMask >>= 1;
                            ++CntrUART;
                            if (CntrUART >= 8) {
                                // When the mask is used up, ID frames go on to read the 4 ID
                                // bytes; the others read a position byte, with the mask restored
                                // to the count byte.
                                if (CommandUART == 0x46 || CommandUART <= 0x0F) {
                                    FastTraceDataMask = RW_MAX_LENGTH;
                                    CntrUART = 0;
                                    StatUART = 11;
                                }
                                else {
                                    FastTraceDataMask = CntDataUART;
                                    StatUART = 12;
                                }
                                break;
                            }
                        }
                    }
                    else {
                        if (vRXBUF == 0x53) {//'S'
                            if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                            StatUART = 1;
                            TimeoutUART = UART_IN_TIMEOUT;
                            CS = 0;
                        }
                        else StatUART = 0;
                        vError.Text = "Wrong UART Position";
                    }
                    break;

                #endregion

                #region fastId
                case 11:
                    // Four ID bytes are stored in order; then a position byte follows only when
                    // the frame marked it as used.
                    FastTraceID[CntrUART] = vRXBUF;
                    ++CntrUART;
                    if (CntrUART >= 4) {
                        if (FlFastTracePositionUsed) {
                            StatUART = 12;
                        }
                        else StatUART = 5;
                    }
                    break;
                #endregion

                #region fastPos
                case 12:
                    FastTracePosition = vRXBUF;
                    StatUART = 5;
                    break;
                #endregion

                #region checksum
                case 5:
                    // CS wraps as the running sum, so the check compares only against the sum kept
                    // by CS, with the start byte included and the checksum byte excluded.
                    if (CS == vRXBUF) {
                        // Trace, error and attention frames only raise a flag for later
                        // processing; memory read and write replies are handled here at once.
                        if (FlFastTraceReceiving) {
                            FlFastTraceReceiving = false;
                            FlFastTraceCommandReceived = true;
                        }
                        else {
                            // The order matters: the received bytes are first copied into
                            // RAMArray, so the device code and version check below sees the fresh
                            // data.
                            CommandUARTProcessFast();
                            UpdateDeviceCodeAndVersion();
                            RWRequestProcessedCheck();
                            FlRWCommandReceived = true;
                        }
                        StatUART = 0;
                    }
                    else { //Checksum error
                        ++vCSBad.Value;
                        if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                        // A bad checksum byte that is 'S' starts a new frame at once, so
                        // resynchronising does not need an extra byte.
                        if (vRXBUF == 0x53) {//'S'
                            if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                            StatUART = 1;
                            TimeoutUART = UART_IN_TIMEOUT;
                            CS = 0;
                        }
                        else StatUART = 0;
                    }
                    break;
                #endregion
                default:
                    if (vRXBUF == 0x53) {//'S'
                        if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                        StatUART = 1;
                        TimeoutUART = UART_IN_TIMEOUT;
                        CS = 0;
                    }
                    else StatUART = 0;
                    if (UartInLabelUpdate.Checked) lUartIn.Text = "";
                    break;

            }
            // The checksum is the byte-wise sum of every byte from the 'S' start byte up to the
            // byte before the checksum itself; it is added after the switch, so the checksum state
            // still compares against the sum of the earlier bytes only.
            CS += vRXBUF;
            if (UartInLabelUpdate.Checked)//detailed debug log
				lUartIn.Text += vRXBUF.ToString("X2") + " ";
        }

        private void UpdateDeviceCodeAndVersion() {
            // The value is read only when all 4 bytes at that address have been received, so a
            // partial read never changes the shown code.
            if (CheckAddressReceivedDataWholeRange(ADR.DeviceCode, 4)) {
                DeviceCode = BitConverter.ToUInt32(RAMArray, ADR.DeviceCode);
                vDeviceCode.Value = DeviceCode;
                // A matching device code resets the ping answer timeout.
                if (DeviceCode == VALID_DEVICE_CODE) {
                    PingAnswerTimeout = 0;
                }
            }
            if (CheckAddressReceivedDataWholeRange(ADR.Version, 4)) {
                Version = BitConverter.ToUInt32(RAMArray, ADR.Version);
                vVersion.Value = Version;
            }
        }

        private void CommandUARTProcessFast() {
            if (CommandUART == 0x52) {//read from processor
                int length = CntDataUART * 2;
                // The copy is made only when the whole payload fits both the receive buffer and
                // the image; otherwise the reply is ignored and no read flag is set.
                if (length <= ReceiveUARTBuffer.Length && AddressUART + length <= RAMArray.Length) {
                    Array.Copy(ReceiveUARTBuffer, 0, RAMArray, AddressUART, length);
                    ReceivedReadMessage = true;
                }
            }
            else if (CommandUART == 0x57) {//write to processor
                ReceivedWriteMessage = true;
            }
        }

        /// <summary>
        /// The register addresses are fixed first, then LoadAddresses runs after them.
        /// </summary>
        private void SetAddressing() {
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
