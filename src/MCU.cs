/*
 * Keeps a host-side mirror of a microcontroller's 64 KB address space and talks to the device over
 * a serial port with small checksummed frames. LoadAddresses fixes the device address of every
 * known variable. ReadRequest and WriteRequest split a transfer into frames of at most 255 16-bit
 * words, and the process methods resend a frame after a run of calls without an answer and give up
 * after three resends. Incoming bytes go through a byte-at-a-time state machine. A checksummed
 * read answer is copied into RAMArray at its address, and its address range (AddressUART,
 * CntBytesUART) then drives the device-code check, the advance of pending requests and the
 * per-variable decoding in ReceivedUARTReadAnswerProcess; trace frames only leave their fields set
 * and raise FlFastTraceCommandReceived. All timeouts count calls rather than time, so frames are
 * parsed, resent or dropped only as UART_TimeLoopInterfaceProcess and RWRequest_RWProcess keep
 * being called.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace HEXMiner
{
    public class MCU
    {
        /// <summary>
        /// Fills the address table ADR before anything else uses it. Every frame builder and range
        /// check reads its addresses from that table, and without this call they would all be zero.
        /// </summary>
        public MCU()
        {
            SetAddressing();
        }

        /// <summary>
        /// Address table of the device. Each ushort field holds a byte address in device RAM, and
        /// fields ending in Pos hold a bit number inside a flag word. Each Structure/BytesLength
        /// pair gives the start and size in bytes of a block as laid out in LoadAddresses.
        /// </summary>
        private struct TAddresses
        {
            public bool NewAddressing;

            /// <summary>
            /// Fixed register address, set directly in SetAddressing rather than by the cursor used
            /// for the RAM blocks.
            /// </summary>
            public ushort C1CTRL1;

            public ushort REFOCON;
            /// <summary>
            /// Bit number inside the REFOCON word that ReceivedUARTReadAnswerProcess turns into
            /// vXCLKINChecked.
            /// </summary>
            public byte REFOCON_ROON_POS;

            public TBUCK_Data BUCK_Data;

            public TAVA_Data AVA_Data;
            /// <summary>
            /// Start address and size in bytes of the AVA_Data block; LoadAddresses sets them to
            /// 0x6400 and 168.
            /// </summary>
            public ushort AVA_DataStructure;
            public ushort AVA_DataBytesLength;


            public TAVA_WorkQueue AVA_WorkQueue;
            /// <summary>
            /// Start and size of the work-queue block: 0x4000 and 92 bytes.
            /// </summary>
            public ushort AVA_WorkQueueStructure;
            public ushort AVA_WorkQueueBytesLength;

            public TAVA_WorkAnswer AVA_WorkAnswer;
            /// <summary>
            /// Start and size of the work-answer block: 0x3000 and 24 bytes.
            /// </summary>
            public ushort AVA_WorkAnswerStructure;
            public ushort AVA_WorkAnswerBytesLength;


            public TSaveData SaveData;
            /// <summary>
            /// Start and size of the first saved-settings block: 0x4000 and 1024 bytes.
            /// </summary>
            public ushort SaveDataStructure;
            public ushort SaveDataBytesLength;

            public TSaveData2 SaveData2;
            /// <summary>
            /// Start and size of the Rx-to-Tx block: 0x1600 and 96 bytes.
            /// </summary>
            public ushort SaveData2Structure;
            public ushort SaveData2BytesLength;

            public TSaveData3 SaveData3;
            /// <summary>
            /// Start and size of the third saved block: 0x5400 and 3584 bytes (256 messages of 14
            /// bytes).
            /// </summary>
            public ushort SaveData3Structure;
            public ushort SaveData3BytesLength;

            /// <summary>
            /// Start of the receive and statistics block at 0x1400; no length is computed for it.
            /// </summary>
            public ushort DataStructure;
            public TData Data;

            /// <summary>
            /// Start of the control block at 0x1800.
            /// </summary>
            public ushort AccessStructure;
            public TAccess Access;

            /// <summary>
            /// Base 0x1900 of 32 analysis records of 56 bytes each, giving an array length of 1792
            /// bytes that ends at 0x2000.
            /// </summary>
            public ushort CANRxAnalysisStructure;
            public TCANRxAnalysis[] CANRxAnalysis;
            public ushort CANRxAnalysisCount;
            public ushort CANRxAnalysisRecordBytesLength;
            public ushort CANRxAnalysisArrayBytesLength;

            /// <summary>
            /// List 1 sits at 0x5000 with 256 four-byte entries (1024 bytes), ending where the
            /// third saved block begins.
            /// </summary>
            public ushort CANRxIDList1;
            public ushort CANRxIDList1Count;
            public ushort CANRxIDList1BytesLength;

            /// <summary>
            /// List 2 sits at 0x2000 with 1024 bytes, ending at 0x2400 where FullDataCheck starts.
            /// </summary>
            public ushort CANRxIDList2;
            public ushort CANRxIDList2Count;
            public ushort CANRxIDList2BytesLength;

            /// <summary>
            /// 512 four-byte entries from 0x2400, 2048 bytes in all.
            /// </summary>
            public ushort FullDataCheck;
            public ushort FullDataCheckCount;
            public ushort FullDataCheckBytesLength;

            /// <summary>
            /// Fixed addresses 0x13EE and 0x13F2 of the four-byte device code and version that
            /// UpdateDeviceCodeAndVersion decodes after each answer.
            /// </summary>
            public ushort DeviceCode;
            public ushort Version;
        }

        /// <summary>
        /// Addresses of a run of 16-bit values starting at 0x6800, two bytes apart, so Flags lands
        /// at 0x6810. The three Pos fields are bit numbers 0 to 2 inside Flags, not addresses.
        /// </summary>
        private struct TBUCK_Data
        {
            public ushort LastVoltage;
            public ushort RefVoltage;
            public ushort MinVoltage;
            public ushort MinDutyCoef;
            public ushort MaxDutyCoef;
            public ushort MeasureCoef;
            public ushort FinestTimeout;
            public ushort FinestDiff;
            public ushort Flags;
            public ushort UseFinestIncreasePos;
            public ushort UseFinestDecreasePos;
            public ushort UseVoltageTrackingPos;
        }

        /// <summary>
        /// Address map of the block at 0x6400. SendArray and ClockCfg share the first address, and
        /// Nonces spans 64 bytes. The Flag fields from FlagReceivedNoncePos to
        /// FlagSendTestInitWorkPos are bit numbers 0 to 6 in the Flags word, not addresses.
        /// </summary>
        private struct TAVA_Data
        {
            public ushort SendArray;
            public ushort ClockCfg;
            public ushort Merkle;
            public ushort A1;
            public ushort A0;
            public ushort E2;
            public ushort E1;
            public ushort E0;
            public ushort MidState;
            public ushort A2;
            public ushort Nonces;
            public ushort SendCount;
            public ushort Flags;
            public ushort FlagReceivedNoncePos;
            public ushort FlagSendWorkPos;
            public ushort FlagReceivedBitPos;
            public ushort FlagSendTestWorkPos;
            public ushort FlagStopWorkPos;
            public ushort FlagSendWorkBranch2;
            public ushort FlagSendTestInitWorkPos;
            public ushort ReceivedNonce;
            public ushort LastNonce;
            public ushort NonceWRPos;
            public ushort LastCaptureValue;

            public ushort OpenLoadDuty;
            public ushort WorkingDuty;
            public ushort LastWorkingDuty;
            public ushort ClockForce;

            public ushort WordPosDecreaseDuty;
            public ushort WordPosRestoreDuty;
        }

        /// <summary>
        /// Address map of the 24-byte answer block at 0x3000. One-byte fields are packed between
        /// the wider ones, so Status (0x3005) and DummyByte (0x3009) sit at odd addresses.
        /// </summary>
        public struct TAVA_WorkAnswer
        {
            public ushort LastNonce;
            public ushort LastNonceID;
            public ushort Status;
            public ushort LastVoltage;
            public ushort LastTemperature;
            public ushort LastChipPos;
            public ushort DummyByte;
            public ushort LastFanRPM;
            public ushort Serial;

            public ushort OpenLoadDuty;
            public ushort WorkingDuty;
            public ushort LastWorkingDuty;
            public ushort ClockForce;
        }

        /// <summary>
        /// Address map of the block at 0x4000, 92 bytes from SendArray through RefFanRPM. Dummy1
        /// and Dummy2 get no address in LoadAddresses and stay 0.
        /// </summary>
        public struct TAVA_WorkQueue
        {
            public ushort SendArray;
            public ushort ClockCfg;
            public ushort Merkle;
            public ushort A1;
            public ushort A0;
            public ushort E2;
            public ushort E1;
            public ushort E0;
            public ushort MidState;
            public ushort A2;
            public ushort StartNonce;
            public ushort ID;
            public ushort Status;
            public ushort HashClock;
            public ushort ChipCount;
            //Speed Adjusting
            public ushort RefVoltage;
            public ushort RefTemperature;
            public ushort RefFanRPM;
            public ushort Dummy1;
            public ushort Dummy2;
        }

        #region Controlling

        public const byte STAT_NEW_WORK = 1;
        public const byte STAT_WAITING = 2;
        public const byte STAT_CLR_BUFF = 3;
        /// <summary>
        /// Largest number of 16-bit words sent in one read or write frame. The write frame carries
        /// its word count in a single byte, so 255 is the most it can express, and longer requests
        /// are split into chunks of this size.
        /// </summary>
        const int RW_MAX_LENGTH = 255;

        /// <summary>
        /// Byte address of the next chunk; it moves forward by twice the word count of each matched
        /// chunk.
        /// </summary>
        int ReadRequestAddress = 0;
        int WriteRequestAddress = 0;

        /// <summary>
        /// Words still to transfer. Zero means no request is pending, and only then do ReadRequest
        /// and WriteRequest accept a new one.
        /// </summary>
        int ReadRequestLength = 0;
        int WriteRequestLength = 0;

        /// <summary>
        /// True from the moment a chunk is sent until an answer overlapping it is matched. While
        /// true, each process call counts toward the resend timeout instead of sending.
        /// </summary>
        bool ReadRequestAnswerWaiting = false;
        bool WriteRequestAnswerWaiting = false;

        /// <summary>
        /// Resends so far. It is reset only when a request starts, so the allowed resends are
        /// shared by all chunks of one request.
        /// </summary>
        int ReadRequestTries = 0;
        int WriteRequestTries = 0;

        int ReadRequestAnswerTimeout = 0;
        int WriteRequestAnswerTimeout = 0;

        /// <summary>
        /// Number of process calls without an answer before a chunk is resent. With RW_RESEND_TRIES
        /// resends allowed, the fourth timeout abandons the request with an error box: that is four
        /// sends in all, 24 calls after the first send.
        /// </summary>
        const int RW_NO_ANSWER_TIMEOUT = 6;
        const int RW_RESEND_TRIES = 3;

        /// <summary>
        /// Word count of the chunk last sent, capped at RW_MAX_LENGTH; RWRequestProcessedCheck
        /// subtracts it from the remaining length.
        /// </summary>
        int ReadRequestLengthLast = 0;
        int WriteRequestLengthLast = 0;

        /// <summary>
        /// Private copies of values that ReceivedUARTReadAnswerProcess decodes from the mirror.
        /// </summary>
        bool vFlagSendWorkChecked = false;
        bool vFlagSendTestWorkChecked = false;
        bool vXCLKINChecked = false;
        uint vClockCFGHValue = 0;
        uint vClockCFGLValue = 0;
        uint vSendWordsValue = 0;

        /// <summary>
        /// Latest LastNonce value read from AVA_Data. Its Received flag is set each time the value
        /// is decoded and is not cleared by this class.
        /// </summary>
        public uint vLastNonceValue = 0;
        public bool ReceivedNonceFromMCU = false;

        /// <summary>
        /// Nonce and its one-byte ID from the work-answer block. They are decoded together, only
        /// when a single answer covered the six bytes starting at LastNonce.
        /// </summary>
        public uint vLastNonceBufferedValue = 0;
        public byte vLastNonceBufferedID = 0;
        public bool ReceivedNonceBufferedFromMCU = false;

        /// <summary>
        /// Status byte at 0x3005 of the work-answer block, with its Received flag.
        /// </summary>
        public byte vWorkAnswerStatus = 0;
        public bool ReceivedWorkAnswerStatusFromMCU = false;

        /// <summary>
        /// Four duty and clock words, filled from either AVA_Data or the work-answer block,
        /// whichever one the last answer covered in full.
        /// </summary>
        public ushort vOpenLoadDuty = 0;
        public ushort vWorkingDuty = 0;
        public ushort vLastWorkingDuty = 0;
        public ushort vClockForce = 0;
        public bool ReceivedDutyFromMCU = false;

        public ushort WordPosDecreaseDuty = 0;
        public ushort WordPosRestoreDuty = 0;

        /// <summary>
        /// Four-byte value from the work-answer block at 0x300C.
        /// </summary>
        public uint SerialNumber = 0;
        /// <summary>
        /// Byte at LastChipPos (0x3008) of the work-answer block.
        /// </summary>
        public byte vLastNonceChipPosValue = 0;

        /// <summary>
        /// When true, lUartInText collects the hex of every received byte of the current frame,
        /// restarting at each start byte.
        /// </summary>
        bool UartInLabelUpdateChecked = false;
        string lUartInText = "";
        /// <summary>
        /// Set when a trace frame's data mask runs out before a data byte can be placed.
        /// </summary>
        string vErrorText = "";
        /// <summary>
        /// Count of frames whose checksum did not match.
        /// </summary>
        int vCSBadValue = 0;
        uint vDeviceCodeValue = 0;
        uint vVersionValue = 0;

        string stringFormCaption = "";
        /// <summary>
        /// Bytes waiting in the port at the start of the last parse call.
        /// </summary>
        int SerialPortBufferValue = 0;
        /// <summary>
        /// Settings applied to the port when SendMessage has to open it. The name must be COM
        /// followed by at least two characters that parse as a byte. "COM 1" opens COM1 because
        /// Byte.TryParse accepts the leading space, while "COM1" is too short and leaves the port
        /// closed.
        /// </summary>
        int SerialBufferSizeValue = 16384;
        int SerialPortBaudValue = 115200;
        string SerialPortName = "COM 1";

        /// <summary>
        /// When true, UARTOutLabel receives the hex dump of the last frame sent.
        /// </summary>
        bool UartOutUpdateChecked = false;
        string UARTOutLabel = "";
        /// <summary>
        /// Status texts and auto-connect flags written by SendMessage and DisconnectTheDevice.
        /// </summary>
        string lStatus = "";
        string bAConnectText = "Connect";
        bool cAutoConnectChecked = false;
        bool cNoConnectTimeoutChecked = false;
        string formCaption = "";

        /// <summary>
        /// Port number that SendMessage parses out of SerialPortName through the out argument.
        /// </summary>
        byte PortName = 1;
        int PortNameIndex;
        string[] PortNames = new string[] { };

        uint DeviceCode = 0;
        /// <summary>
        /// Expected value at ADR.DeviceCode; only a match clears PingAnswerTimeout.
        /// </summary>
        const uint VALID_DEVICE_CODE = 0x43414E55;
        uint Version = 0;
        /// <summary>
        /// Reloaded with PING_TIMEOUT on every send and on every parse loop pass that finds
        /// received bytes.
        /// </summary>
        ushort PingDeviceTimeout = 0;
        /// <summary>
        /// Parse calls allowed between a start byte and the end of its frame before the parser
        /// drops back to idle.
        /// </summary>
        const int UART_IN_TIMEOUT = 20;
        const ushort PING_TIMEOUT = 40;
        int PingAnswerTimeout = 0;

        /// <summary>
        /// Cleared on disconnect and on a failed write.
        /// </summary>
        bool DeviceConnected = false;

        /// <summary>
        /// Auto-connect states. SendMessage moves IDLE to ASK once the port is open, and any
        /// disconnect returns the state to IDLE.
        /// </summary>
        const int AUTO_WAIT_ANSWER_TIMEOUT = 10;
        const int AUTO_CONNECT_TIMEOUT = 150;
        const int AUTO_IDLE = 0;
        const int AUTO_START = 1;
        const int AUTO_ASK = 2;
        const int AUTO_WAIT = 3;
        const int AUTO_CONNECTED = 4;

        int AutoConnectStatus = 0;
        int AutoConnectTimeout = 0;
        int AutoConnectWaitTimeout = 0;
        
        /// <summary>
        /// Selects the low or high byte while parsing the address and data words; the low byte
        /// always comes first.
        /// </summary>
        bool DataHighPos = false;

        /// <summary>
        /// Parser state: the current STAT_ value, the running checksum, the frame's length byte, a
        /// word or position counter, the command byte, and the timeout reloaded at each start byte.
        /// </summary>
        byte StatUART = 0;
        byte CS = 0;
        byte CntDataUART = 0;
        byte CntrUART = 0;
        byte CommandUART = 0;
        int TimeoutUART;

        /// <summary>
        /// Start address and size in bytes of the last read or write answer. Every CheckAddress
        /// test compares against this range, and CntrBytesUART indexes ReceiveUARTBuffer while data
        /// arrives.
        /// </summary>
        ushort AddressUART = 0;
        ushort CntrBytesUART = 0;
        ushort CntBytesUART = 0;
        /// <summary>
        /// Holds up to 512 data bytes. A frame's word count is one byte, so at most 255 words (510
        /// bytes) arrive.
        /// </summary>
        byte[] ReceiveUARTBuffer = new byte[512];

        /// <summary>
        /// Mirror of the whole 16-bit device address space. Read answers are copied in at their
        /// address, and write and bit frames take their data from it, so it must hold the new value
        /// before a write is requested.
        /// </summary>
        public byte[] RAMArray = new byte[65536];
        /// <summary>
        /// Set when a checksummed write or read answer is processed; RWRequestProcessedCheck tests
        /// them in that order.
        /// </summary>
        public bool ReceivedWriteMessage = false;
        public bool ReceivedReadMessage = false;

        /// <summary>
        /// Decoded fields of the last trace or error frame. They are filled byte by byte during
        /// parsing and kept after the frame ends.
        /// </summary>
        int FastTraceDelay = 0;
        int FastTraceDataCount = 0;
        int FastTraceMessagesCount = 0;
        int FastTraceCountErrorMessages = 0;
        int FastTracePosition = 0;
        /// <summary>
        /// The four ID bytes are stored in arrival order. Data bytes are stored at the index of
        /// their mask bit, so up to eight data bytes fit.
        /// </summary>
        byte[] FastTraceID = new byte[4];
        byte[] FastTraceData = new byte[8];
        bool FlFastTraceTime2Bytes = false;
        bool FlFastTraceTime3Bytes = false;
        bool FlFastTraceTime4Bytes = false;
        bool FlFastTracePositionUsed = false;
        /// <summary>
        /// One bit per data byte position 0 to 7; a set bit means that byte is present in the
        /// frame. The mask is shifted right as positions are consumed.
        /// </summary>
        byte FastTraceDataMask = 0;
        bool FlFastTraceReceiving = false;
        bool FlFastTraceIDChange = false;
        bool FlErrorMessage = false;
        bool FlErrorMessageE1 = false;
        bool Fl0x30Messages = false;

        /// <summary>
        /// Raised when a checksummed trace frame or read/write answer completes; this class only
        /// sets them.
        /// </summary>
        public bool FlFastTraceCommandReceived = false;
        public bool FlRWCommandReceived = false;

        /// <summary>
        /// Parser states. STAT_TIME1 to STAT_TIME4 each read one byte of a little-endian delay.
        /// </summary>
        public const byte STAT_IDLE = 0;
        const byte STAT_LENGTH = 1;
        const byte STAT_COMMAND = 2;
        const byte STAT_ADDRESS = 3;
        const byte STAT_DATA = 4;
        const byte STAT_CS = 5;
        const byte STAT_TIME1 = 6;
        const byte STAT_TIME2 = 7;
        const byte STAT_TIME3 = 8;
        const byte STAT_TIME4 = 9;
        const byte STAT_FAST_DATA = 10;
        const byte STAT_ID = 11;
        const byte STAT_POS = 12;

        const byte START_BYTE = 0x53;

        /// <summary>
        /// Command bytes. Values below 0x40 are not listed because they are compact trace commands
        /// that ReceiveUARTProcess decodes by their bits 4 and 5.
        /// </summary>
        const byte COMMAND_READ = 0x52;
        const byte COMMAND_WRITE = 0x57;
        const byte COMMAND_BIT = 0x42;

        const byte COMMAND_FIRST = 0x46;
        const byte COMMAND_LIST1 = 0x44;
        const byte COMMAND_LIST2 = 0x45;
        const byte COMMAND_LIST3 = 0x47;
        const byte COMMAND_LIST4 = 0x48;
        const byte COMMAND_ERR_TIME1 = 0x41;
        const byte COMMAND_ERR_TIME2 = 0x43;
        const byte COMMAND_ERR_TIME3 = 0x49;
        const byte COMMAND_ERR_TIME4 = 0x4A;
        const byte COMMAND_E1 = 0x4B;
        const byte COMMAND_E2 = 0x4C;
        const byte COMMAND_E3 = 0x4D;
        const byte COMMAND_E4 = 0x4E;

        /// <summary>
        /// Entry count of both ID lists and of the third saved block's message array.
        /// </summary>
        const int FAST_TRACE_LIST_COUNT = 256;

        #endregion

        #region Addressing

        /// <summary>
        /// Ring buffer of every byte received, wrapping to 0 after 65536 bytes.
        /// DebugLastStartBytePosition is the index where the latest frame's start byte was stored.
        /// </summary>
        private const int DEBUG_BUFFER_LENGTH = 65536;
        byte[] DebugUartBuffer = new byte[DEBUG_BUFFER_LENGTH];
        int DebugBufferPosition = 0;
        int DebugLastStartBytePosition = 0;
        /// <summary>
        /// Address table, filled once by the constructor.
        /// </summary>
        TAddresses ADR;

        /// <summary>
        /// Sets the fixed register addresses first, then lays out the RAM blocks.
        /// </summary>
        private void SetAddressing()
        {
            ADR.C1CTRL1 = 0x0400;

            ADR.REFOCON = 0x074E;
            ADR.REFOCON_ROON_POS = 0x0F;

            LoadAddresses();
        }

        /// <summary>
        /// Lays out each block by starting a cursor at the block's base and advancing it by each
        /// field's size in bytes, so field order and the increments fix every address. Inserting a
        /// field shifts all later fields in its block. Flag words get bit numbers from a second
        /// counter starting at 0.
        /// </summary>
        private void LoadAddresses()
        {
            ushort TempPos;
            ushort address = 0x6800;

            ADR.BUCK_Data.LastVoltage = address;
            address += 2;
            ADR.BUCK_Data.RefVoltage = address;
            address += 2;
            ADR.BUCK_Data.MinVoltage = address;
            address += 2;
            ADR.BUCK_Data.MinDutyCoef = address;
            address += 2;
            ADR.BUCK_Data.MaxDutyCoef = address;
            address += 2;
            ADR.BUCK_Data.MeasureCoef = address;
            address += 2;
            ADR.BUCK_Data.FinestTimeout = address;
            address += 2;
            ADR.BUCK_Data.FinestDiff = address;
            address += 2;
            ADR.BUCK_Data.Flags = address;
            // Bit numbers inside the Flags word at 0x6810: voltage tracking 0, increase 1,
            // decrease 2.
            TempPos = 0;
            ADR.BUCK_Data.UseVoltageTrackingPos = TempPos++;
            ADR.BUCK_Data.UseFinestIncreasePos = TempPos++;
            ADR.BUCK_Data.UseFinestDecreasePos = TempPos++;
            address += 2;




            // Work-answer block: LastNonce 0x3000, LastNonceID 0x3004, Status 0x3005, LastVoltage
            // 0x3006, LastChipPos 0x3008, DummyByte 0x3009, LastFanRPM 0x300A, Serial 0x300C, then
            // four duty words from 0x3010.
            address = 0x3000;
            ADR.AVA_WorkAnswerStructure = address;

            ADR.AVA_WorkAnswer.LastNonce = address;
            address += 4;
            ADR.AVA_WorkAnswer.LastNonceID = address;
            address += 1;
            ADR.AVA_WorkAnswer.Status = address;
            address += 1;
            ADR.AVA_WorkAnswer.LastVoltage = address;
            address += 2;
            ADR.AVA_WorkAnswer.LastTemperature = address;
            ADR.AVA_WorkAnswer.LastChipPos = address;
            address += 1;
            ADR.AVA_WorkAnswer.DummyByte = address;
            address += 1;
            ADR.AVA_WorkAnswer.LastFanRPM = address;
            address += 2;
            ADR.AVA_WorkAnswer.Serial = address;
            address += 4;

            // Four consecutive words from 0x3010; ReceivedUARTReadAnswerProcess reads them
            // together as one eight-byte range.
            ADR.AVA_WorkAnswer.OpenLoadDuty = address;
            address += 2;
            ADR.AVA_WorkAnswer.WorkingDuty = address;
            address += 2;
            ADR.AVA_WorkAnswer.LastWorkingDuty = address;
            address += 2;
            ADR.AVA_WorkAnswer.ClockForce = address;
            address += 2;

            // 0x3018 minus 0x3000 gives 24 bytes.
            ADR.AVA_WorkAnswerBytesLength = (ushort)(address - ADR.AVA_WorkAnswerStructure);




            // Work-queue block: SendArray and ClockCfg both at 0x4000. ClockCfg covers 8 bytes,
            // Merkle 12, each A and E value 4 and MidState 32, so MidState lands at 0x4028 and
            // StartNonce at 0x404C.
            address = 0x4000;
            ADR.AVA_WorkQueueStructure = address;

            ADR.AVA_WorkQueue.SendArray = address;
            ADR.AVA_WorkQueue.ClockCfg = address;
            address += 8;
            ADR.AVA_WorkQueue.Merkle = address;
            address += 12;
            ADR.AVA_WorkQueue.A1 = address;
            address += 4;
            ADR.AVA_WorkQueue.A0 = address;
            address += 4;
            ADR.AVA_WorkQueue.E2 = address;
            address += 4;
            ADR.AVA_WorkQueue.E1 = address;
            address += 4;
            ADR.AVA_WorkQueue.E0 = address;
            address += 4;
            ADR.AVA_WorkQueue.MidState = address;
            address += 32;
            ADR.AVA_WorkQueue.A2 = address;
            address += 4;
            ADR.AVA_WorkQueue.StartNonce = address;
            address += 4;
            ADR.AVA_WorkQueue.ID = address;
            address += 1;
            ADR.AVA_WorkQueue.Status = address;
            address += 1;
            ADR.AVA_WorkQueue.HashClock = address;
            address += 2;
            ADR.AVA_WorkQueue.ChipCount = address;
            address += 2;
            ADR.AVA_WorkQueue.RefVoltage = address;
            address += 2;
            ADR.AVA_WorkQueue.RefTemperature = address;
            address += 2;
            ADR.AVA_WorkQueue.RefFanRPM = address;
            address += 2;

            // The block ends at 0x405C, 92 bytes.
            ADR.AVA_WorkQueueBytesLength = (ushort)(address - ADR.AVA_WorkQueueStructure);




            // Same leading layout as the work queue, based at 0x6400. It is followed by a 64-byte
            // Nonces area at 0x644C, SendCount at 0x648C and the Flags word at 0x648E.
            address = 0x6400;
            ADR.AVA_DataStructure = address;

            ADR.AVA_Data.SendArray = address;
            ADR.AVA_Data.ClockCfg = address;
            address += 8;
            ADR.AVA_Data.Merkle = address;
            address += 12;
            ADR.AVA_Data.A1 = address;
            address += 4;
            ADR.AVA_Data.A0 = address;
            address += 4;
            ADR.AVA_Data.E2 = address;
            address += 4;
            ADR.AVA_Data.E1 = address;
            address += 4;
            ADR.AVA_Data.E0 = address;
            address += 4;
            ADR.AVA_Data.MidState = address;
            address += 32;
            ADR.AVA_Data.A2 = address;
            address += 4;
            ADR.AVA_Data.Nonces = address;
            address += 64;
            ADR.AVA_Data.SendCount = address;
            address += 2;
            ADR.AVA_Data.Flags = address;
            // Bits 0 to 6 of the Flags word, in this order.
            TempPos = 0;
            ADR.AVA_Data.FlagReceivedNoncePos = TempPos++;
            ADR.AVA_Data.FlagSendWorkPos = TempPos++;
            ADR.AVA_Data.FlagReceivedBitPos = TempPos++;
            ADR.AVA_Data.FlagSendTestWorkPos = TempPos++;
            ADR.AVA_Data.FlagStopWorkPos = TempPos++;
            ADR.AVA_Data.FlagSendWorkBranch2 = TempPos++;
            ADR.AVA_Data.FlagSendTestInitWorkPos = TempPos++;
            address += 2;
            // ReceivedNonce 0x6490, LastNonce 0x6494, NonceWRPos 0x6498, LastCaptureValue 0x649A.
            ADR.AVA_Data.ReceivedNonce = address;
            address += 4;
            ADR.AVA_Data.LastNonce = address;
            address += 4;
            ADR.AVA_Data.NonceWRPos = address;
            address += 2;
            ADR.AVA_Data.LastCaptureValue = address;
            address += 2;

            // Four consecutive words from 0x649C. ReceivedUARTReadAnswerProcess relies on this by
            // testing one eight-byte range and reading all four.
            ADR.AVA_Data.OpenLoadDuty = address;
            address += 2;
            ADR.AVA_Data.WorkingDuty = address;
            address += 2;
            ADR.AVA_Data.LastWorkingDuty = address;
            address += 2;
            ADR.AVA_Data.ClockForce = address;
            address += 2;

            ADR.AVA_Data.WordPosDecreaseDuty = address;
            address += 2;
            ADR.AVA_Data.WordPosRestoreDuty = address;
            address += 2;

            // The block ends at 0x64A8, 168 bytes.
            ADR.AVA_DataBytesLength = (ushort)(address - ADR.AVA_DataStructure);
            ADR.NewAddressing = true;



            // The Tx array of the first saved block has 64 messages. Its array of per-message
            // addresses is allocated here, before the loop fills it.
            ADR.SaveData.CANTxCount = 64;
            ADR.SaveData.CANTx = new TCANTxMessage[ADR.SaveData.CANTxCount];
            // Fixed addresses read by UpdateDeviceCodeAndVersion, set directly rather than by the
            // cursor.
            ADR.DeviceCode = 0x13EE;
            ADR.Version = 0x13F2;


            address = 0x4000;
            ADR.SaveDataStructure = address;

            ADR.SaveData.CANTxArray = address;
            // Each Tx message is 14 bytes (7 words), so the array is 896 bytes (448 words),
            // running from 0x4000 to 0x437F.
            ADR.SaveData.CANTxMessageBytesLength = 14;
            ADR.SaveData.CANTxMessageWordsLength = ADR.SaveData.CANTxMessageBytesLength / 2;
            ADR.SaveData.CANTxArrayBytesLength = ADR.SaveData.CANTxMessageBytesLength * ADR.SaveData.CANTxCount;
            ADR.SaveData.CANTxArrayWordsLength = ADR.SaveData.CANTxArrayBytesLength / 2;
            for (int i = 0; i < ADR.SaveData.CANTxCount; i++)
            {
                // Per-message layout: IDNew at offset 0 (4 bytes), Data0 to Data3 at offsets 4, 6,
                // 8 and 10, and the LengthDelay word at 12. The offset fields get the same values
                // on every pass; only the absolute addresses differ, by 14 per message.
                TempPos = 0;
                ADR.SaveData.CANTx[i].IDNew = address;
                ADR.SaveData.CANTxMessageOffsetIDNew = TempPos;
                address += 4;
                TempPos += 4;

                ADR.SaveData.CANTx[i].Data0 = address;
                ADR.SaveData.CANTxMessageOffsetData0 = TempPos;
                address += 2;
                TempPos += 2;

                ADR.SaveData.CANTx[i].Data1 = address;
                ADR.SaveData.CANTxMessageOffsetData1 = TempPos;
                address += 2;
                TempPos += 2;

                ADR.SaveData.CANTx[i].Data2 = address;
                ADR.SaveData.CANTxMessageOffsetData2 = TempPos;
                address += 2;
                TempPos += 2;

                ADR.SaveData.CANTx[i].Data3 = address;
                ADR.SaveData.CANTxMessageOffsetData3 = TempPos;
                address += 2;
                TempPos += 2;

                // The LengthDelay word holds the delay byte at offset 12 and the data-length byte
                // at offset 13, which is why TempPos is stepped once before the data-length offset
                // is recorded.
                ADR.SaveData.CANTx[i].LengthDelay = address;
                ADR.SaveData.CANTxMessageOffsetLengthDelay = TempPos;
                ADR.SaveData.CANTxMessageOffsetDelay = TempPos;
                TempPos++;
                ADR.SaveData.CANTxMessageOffsetDataLength = TempPos;
                address += 2;
                TempPos += 2;
            }

            // CANBaud lands at 0x4380, right after the 64 messages.
            ADR.SaveData.CANBaud = address;
            ADR.SaveData.CANBaudLength = 2;
            address += ADR.SaveData.CANBaudLength;


            // SkipRTRAnalysis and all the flag fields below share the one SaveDataFlags word at
            // 0x4382. Only the bit numbers assigned next (0 to 10) tell them apart.
            ADR.SaveData.SkipRTRAnalysis = address;


            ADR.SaveData.FlagForceCANTx = address;
            ADR.SaveData.FlagForceCANNormal = address;
            ADR.SaveData.FlagUseCAN2 = address;
            ADR.SaveData.FlagUseCAN1LoopBack = address;
            ADR.SaveData.FlagTimeAutoSending = address;
            ADR.SaveData.FlagAutoLearning = address;
            ADR.SaveData.FlagValidIDReceivedCheckForTxNormal = address;
            ADR.SaveData.LiveDataFlag = address;

            ADR.SaveData.SaveDataFlags = address;
            TempPos = 0;
            ADR.SaveData.LiveDataFlagPos = TempPos++;
            ADR.SaveData.SkipRTRFlagPos = TempPos++;
            ADR.SaveData.FlagForceCANTxPos = TempPos++;
            ADR.SaveData.FlagForceCANNormalPos = TempPos++;
            ADR.SaveData.FlagUseCAN2Pos = TempPos++;
            ADR.SaveData.FlagUseCAN1LoopBackPos = TempPos++;
            ADR.SaveData.FlagTimeAutoSendingPos = TempPos++;
            ADR.SaveData.FlagAutoLearningPos = TempPos++;
            ADR.SaveData.FlagValidIDReceivedCheckForTxNormalPos = TempPos++;
            ADR.SaveData.FlagLearnedTruckPos = TempPos++;
            ADR.SaveData.FlagUnknownTruckNotGeneratedPos = TempPos++;

            // Moves past the flag word to 0x4384.
            address = (ushort)(address + 2);



            // Three 4-byte Rx masks occupy 0x4384 to 0x438F. Sixteen 4-byte filters follow at
            // 0x4390 to 0x43CF.
            ADR.SaveData.CANRxMaskCount = 3;
            ADR.SaveData.CANRxMask = new TCANRxMaskMessage[ADR.SaveData.CANRxMaskCount];
            ADR.SaveData.CANRxMaskArray = address;
            ADR.SaveData.CANRxMaskMessageBytesLength = 4;
            ADR.SaveData.CANRxMaskMessageWordsLength = ADR.SaveData.CANRxMaskMessageBytesLength / 2;
            ADR.SaveData.CANRxMaskArrayBytesLength = ADR.SaveData.CANRxMaskMessageBytesLength * ADR.SaveData.CANRxMaskCount;
            ADR.SaveData.CANRxMaskArrayWordsLength = ADR.SaveData.CANRxMaskArrayBytesLength / 2;
            for (int i = 0; i < ADR.SaveData.CANRxMaskCount; i++)
            {
                TempPos = 0;
                ADR.SaveData.CANRxMask[i].IDMask = address;
                ADR.SaveData.CANRxMaskMessageOffsetIDMask = TempPos;
                address += 4;
                TempPos += 4;
            }
            

            ADR.SaveData.CANRxFilterCount = 16;
            ADR.SaveData.CANRxFilter = new TCANRxFilterMessage[ADR.SaveData.CANRxFilterCount];
            ADR.SaveData.CANRxFilterArray = address;
            ADR.SaveData.CANRxFilterMessageBytesLength = 4;
            ADR.SaveData.CANRxFilterMessageWordsLength = ADR.SaveData.CANRxFilterMessageBytesLength / 2;
            ADR.SaveData.CANRxFilterArrayBytesLength = ADR.SaveData.CANRxFilterMessageBytesLength * ADR.SaveData.CANRxFilterCount;
            ADR.SaveData.CANRxFilterArrayWordsLength = ADR.SaveData.CANRxFilterArrayBytesLength / 2;
            for (int i = 0; i < ADR.SaveData.CANRxFilterCount; i++)
            {
                TempPos = 0;
                ADR.SaveData.CANRxFilter[i].IDFilter = address;
                ADR.SaveData.CANRxFilterMessageOffsetIDFilter = TempPos;
                address += 4;
                TempPos += 4;
            }

            // Sweep range: start and end IDs (4 bytes each) at 0x43D0 and 0x43D4, delay at 0x43D8,
            // and start and end data (8 bytes each) at 0x43DA and 0x43E2.
            ADR.SaveData.CANTxIDStart = address;
            address += 4;
            ADR.SaveData.CANTxIDEnd = address;
            address += 4;
            ADR.SaveData.CANTxIDDelay = address;
            address += 2;

            ADR.SaveData.CANTxDataStart = address;
            address += 8;
            ADR.SaveData.CANTxDataEnd = address;
            address += 8;

            ADR.SaveData.CANAlgorithmCode = address;
            address += 4;

            // The device code and version inside the saved block sit at 0x43EE and 0x43F2. They
            // are separate from ADR.DeviceCode and ADR.Version set above.
            ADR.SaveData.DeviceCode = address;
            address += 4;
            ADR.SaveData.Version = address;
            address += 4;
            ADR.SaveData.DummyCheck = address;
            address += 2;

            ADR.SaveData.AutoCode = address;
            address += 2;
            ADR.SaveData.JumperPDAT = address;
            address += 2;
            ADR.SaveData.Unused3 = address;
            address += 2;
            ADR.SaveData.Unused4 = address;
            address += 2;

            // The trailing words end the block at 0x4400, so the length is 1024 bytes.
            ADR.SaveDataBytesLength = (ushort)(address - ADR.SaveDataStructure);





            // Sixteen 6-byte Rx-to-Tx records at 0x1600: RxID at offset 0 (4 bytes), then TxIDPos
            // at 4 and RxTxBytePos at 5 (1 byte each). The block is 96 bytes and ends at 0x1660.
            address = 0x1600;
            ADR.SaveData2Structure = address;

            ADR.SaveData2.CANRxToTxCount = 16;
            ADR.SaveData2.CANRxToTx = new TCANRxToTx[ADR.SaveData2.CANRxToTxCount];
            ADR.SaveData2.CANRxToTxArray = address;
            ADR.SaveData2.CANRxToTxMessageBytesLength = 6;
            ADR.SaveData2.CANRxToTxMessageWordsLength = ADR.SaveData2.CANRxToTxMessageBytesLength / 2;
            ADR.SaveData2.CANRxToTxArrayBytesLength = ADR.SaveData2.CANRxToTxMessageBytesLength * ADR.SaveData2.CANRxToTxCount;
            ADR.SaveData2.CANRxToTxArrayWordsLength = ADR.SaveData2.CANRxToTxArrayBytesLength / 2;
            for (int i = 0; i < ADR.SaveData2.CANRxToTxCount; i++)
            {
                TempPos = 0;
                ADR.SaveData2.CANRxToTx[i].RxID = address;
                ADR.SaveData2.CANRxToTxMessageOffsetRxID = TempPos;
                address += 4;
                TempPos += 4;

                ADR.SaveData2.CANRxToTx[i].TxIDPos = address;
                ADR.SaveData2.CANRxToTxMessageOffsetTxIDPos = TempPos;
                address += 1;
                TempPos += 1;

                ADR.SaveData2.CANRxToTx[i].RxTxBytePos = address;
                ADR.SaveData2.CANRxToTxMessageOffsetRxTxBytePos = TempPos;
                address += 1;
                TempPos += 1;
            }

            ADR.SaveData2BytesLength = (ushort)(address - ADR.SaveData2Structure);





            // The block at 0x1400 begins with two 16-byte receive records, CAN1 at 0x1400 and CAN2
            // at 0x1410. Each has a 4-byte ID, 8 data bytes, 3 time bytes and 1 length byte, and
            // CANRxLength records that 16-byte size.
            address = 0x1400;

            ADR.DataStructure = address;

            ADR.Data.CANRxLength = 16;

            ADR.Data.CAN1RxStructure = address;
            ADR.Data.CAN1Rx.ID = address;
            address += 4;
            ADR.Data.CAN1Rx.Data = address;
            address += 8;
            ADR.Data.CAN1Rx.Time = address;
            // TimeLength is a byte count (3), not an address.
            ADR.Data.CAN1Rx.TimeLength = 3;
            address += 3;
            ADR.Data.CAN1Rx.DataLength = address;
            address += 1;

            ADR.Data.CAN2RxStructure = address;
            ADR.Data.CAN2Rx.ID = address;
            address += 4;
            ADR.Data.CAN2Rx.Data = address;
            address += 8;
            ADR.Data.CAN2Rx.Time = address;
            ADR.Data.CAN2Rx.TimeLength = 3;
            address += 3;
            ADR.Data.CAN2Rx.DataLength = address;
            address += 1;

            // Millisecond counter at 0x1420, right after the two receive records.
            ADR.Data.Miliseconds = address;
            address += 4;

            // The analysis-duration field of the first saved block is placed in this block, at
            // 0x1424, between the counters.
            ADR.SaveData.AnalysisDuration = address;
            address += 2;
            ADR.Data.RxFoundIDCount = address;
            address += 2;
            ADR.Data.AnalysisPeriod = address;
            address += 4;
            ADR.Data.Test = address;
            address += 4;
            ADR.Data.CountIDList1 = address;
            address += 2;
            ADR.Data.CountIDList2 = address;
            address += 2;
            ADR.Data.CountFullID = address;
            address += 2;
            ADR.Data.VerifyBaudCntr = address;
            address += 2;

            ADR.Data.Seconds = address;
            address += 2;
            ADR.Data.MessagesCntr = address;
            address += 2;
            ADR.Data.ErrorMessagesCntr = address;
            address += 2;
            ADR.Data.MessagesPerSec = address;
            address += 2;
            ADR.Data.ErrorMessagesPerSec = address;
            address += 2;

            
            ADR.Data.CANTxIDSweep = address;
            address += 4;
            ADR.Data.CANTxTimeSweepCounter = address;
            address += 2;
            ADR.Data.CANTxDataSweep = address;
            address += 8;
            ADR.Data.MissedMessages = address;
            address += 2;
            ADR.Data.MissedErrorMessages = address;
            address += 2;
            ADR.Data.TraceTime = address;
            address += 4;
            ADR.Data.FastTraceTime = address;
            address += 4;
            ADR.Data.FastTraceIDCount = address;
            address += 2;
            ADR.Data.FastTraceLastID = address;
            address += 4;
            ADR.Data.FastTraceLastData = address;
            address += 8;
            ADR.Data.FastTraceLastDataCount = address;
            address += 2;
            ADR.Data.FastTraceLastTimeDelay = address;
            address += 4;
            ADR.Data.FastTraceLastTime = address;
            address += 2;
            ADR.Data.FastTraceDataChangeMask = address;
            address += 2;
            ADR.Data.FastTraceDelay = address;
            address += 4;
            ADR.Data.ErrorArchiveCount = address;
            address += 2;

            // E2Delays takes 4 bytes and E3Delays 8; the other E fields are single words.
            ADR.Data.E1Delay = address;
            address += 2;
            ADR.Data.E1Count = address;
            address += 2;
            ADR.Data.E1DelayReady = address;
            address += 2;
            ADR.Data.E1CountReady = address;
            address += 2;
            ADR.Data.E2Count = address;
            address += 2;
            ADR.Data.E2Delays = address;
            address += 4;
            ADR.Data.E3Count = address;
            address += 2;
            ADR.Data.E3Delays = address;
            address += 8;
            ADR.Data.E4Delay = address;
            address += 2;
            ADR.Data.E4Count = address;
            address += 2;
            ADR.Data.E4DelayReady = address;
            address += 2;
            ADR.Data.E4CountReady = address;
            address += 2;


         
            // Seven control words run from 0x1800 to 0x180D, and the AccessFlags word follows at
            // 0x180E.
            address = 0x1800;

            ADR.AccessStructure = address;

            ADR.Access.flSaveDataRequest = address;
            address += 2;
            ADR.Access.flResetCAN1 = address;
            address += 2;
            ADR.Access.CANRxMode = address;
            address += 2;
            ADR.Access.flSecondPassed = address;
            address += 2;
            ADR.Access.CANTxMode = address;
            address += 2;
            ADR.Access.CANTxNormalModeStart = address;
            address += 2;
            ADR.Access.CANTxNormalModeRequest = address;
            address += 2;

            ADR.Access.AccessFlags = address;
            // Sixteen bit numbers, 0 to 15, filling the AccessFlags word.
            TempPos = 0;
            ADR.Access.FlSmallErrorTimePos = TempPos++;
            ADR.Access.FlE1ReadyToSendPos = TempPos++;
            ADR.Access.FlE1ProcessPos = TempPos++;
            ADR.Access.FlMiliSecondPassedPos = TempPos++;
            ADR.Access.Fl0x30ForSendingPos = TempPos++;
            ADR.Access.FlCANTxSweepPos = TempPos++;
            ADR.Access.FlCANRxToTxStartPos = TempPos++;
            ADR.Access.FlTimer1InterruptPassedPos = TempPos++;
            ADR.Access.FlTxNormalDataReceivedPos = TempPos++;
            ADR.Access.FlValidIDReceivedPos = TempPos++;
            ADR.Access.FlCAN250CheckStartPos = TempPos++;
            ADR.Access.FlCAN250CheckingPos = TempPos++;
            ADR.Access.FlCAN250BaudOKPos = TempPos++;
            ADR.Access.FlWaitBaudDetectPos = TempPos++;
            ADR.Access.FlDisableTxMessage1Pos = TempPos++;
            ADR.Access.FlDenySaveDataSavePos = TempPos++;

            address = (ushort)(address + 2);

            // AccessFlags2 at 0x1810 uses bits 0 to 7.
            ADR.Access.AccessFlags2 = address;
            TempPos = 0;
            ADR.Access.FlagAutoLearningPos = TempPos++;
            ADR.Access.FlagAutoBaudDetectRequestPos = TempPos++;
            ADR.Access.FlagAutoBaudDetectProcessPos = TempPos++;
            ADR.Access.FlagAutoBaudDetectOKPos = TempPos++;
            ADR.Access.FlCAN500CheckStartPos = TempPos++;
            ADR.Access.FlCAN500CheckingPos = TempPos++;
            ADR.Access.FlCAN500BaudOKPos = TempPos++;
            ADR.Access.FlagCheckECUNormalModePos = TempPos++;

            address = (ushort)(address + 2);

            // FlCANTxNormal and FlCANTxNormalArr name the same 8-byte area at 0x1812, and
            // FlCANTxRun and FlCANTxRunArr name another at 0x1826.
            ADR.Access.FlCANTxNormal = address;
            ADR.Access.FlCANTxNormalArr = address;
            address += 8;
            ADR.Access.CANTxNormalIndex = address;
            address += 2;
            ADR.Access.MessagesPerSecCntr = address;
            address += 2;
            ADR.Access.ErrorMessagesPerSecCntr = address;
            address += 2;
            ADR.Access.CANTxNormalIndexLast = address;
            address += 2;
            ADR.Access.Microsec100Cntr = address;
            address += 2;
            ADR.Access.TxMessagesPerSec = address;
            address += 2;

            ADR.Access.FlCANTxRun = address;
            ADR.Access.FlCANTxRunArr = address;
            address += 8;
            ADR.Access.LearnMode = address;
            address += 2;
            ADR.Access.EmulationMode = address;
            address += 2;
            // ResetMCU lands at 0x1832 and flSaveData3Request at 0x1834; the block ends at 0x1836.
            ADR.Access.ResetMCU = address;
            address += 2;
            ADR.Access.flSaveData3Request = address;
            address += 2;




            // Analysis array at 0x1900: 32 records of 56 bytes each. Each record holds a 4-byte
            // ID, ByteLast, ByteMin and ByteMax of 8 bytes each, ByteChange of 16, MessagesCounter
            // 2, FirstTime 2, Time 3, three length bytes and DataLengthChange 2.
            address = 0x1900;

            ADR.CANRxAnalysisStructure = address;
            ADR.CANRxAnalysisCount = 32;
            ADR.CANRxAnalysis = new TCANRxAnalysis[ADR.CANRxAnalysisCount];

            ushort offset = 0;
            for (ushort i = 0; i < ADR.CANRxAnalysisCount; i++)
            {
                // The offset restarts for each record, so after the loop it holds one record's
                // size, 56.
                offset = 0;
                ADR.CANRxAnalysis[i].ID = address;
                address += 4;
                offset += 4;

                ADR.CANRxAnalysis[i].ByteLast = address;
                address += 8;
                offset += 8;

                ADR.CANRxAnalysis[i].ByteMin = address;
                address += 8;
                offset += 8;

                ADR.CANRxAnalysis[i].ByteMax = address;
                address += 8;
                offset += 8;

                ADR.CANRxAnalysis[i].ByteChange = address;
                address += 16;
                offset += 16;

                ADR.CANRxAnalysis[i].MessagesCounter = address;
                address += 2;
                offset += 2;

                ADR.CANRxAnalysis[i].FirstTime = address;
                address += 2;
                offset += 2;

                ADR.CANRxAnalysis[i].Time = address;
                address += 3;
                offset += 3;

                ADR.CANRxAnalysis[i].DataLengthLast = address;
                address++;
                offset++;

                ADR.CANRxAnalysis[i].DataLengthMin = address;
                address++;
                offset++;

                ADR.CANRxAnalysis[i].DataLengthMax = address;
                address++;
                offset++;

                ADR.CANRxAnalysis[i].DataLengthChange = address;
                address += 2;
                offset += 2;
            }
            ADR.CANRxAnalysisRecordBytesLength = offset;
            // 32 × 56 = 1792 bytes, so the array ends at 0x2000, where ID list 2 begins.
            ADR.CANRxAnalysisArrayBytesLength = (ushort)(address - ADR.CANRxAnalysisStructure);

            // The ID lists and FullDataCheck are plain arrays of four-byte entries sized from
            // their counts; no cursor is used for them.
            ADR.CANRxIDList1 = 0x5000;
            ADR.CANRxIDList1Count = FAST_TRACE_LIST_COUNT;
            ADR.CANRxIDList1BytesLength = (ushort)(ADR.CANRxIDList1Count * 4);

            ADR.CANRxIDList2 = 0x2000;
            ADR.CANRxIDList2Count = FAST_TRACE_LIST_COUNT;
            ADR.CANRxIDList2BytesLength = (ushort)(ADR.CANRxIDList2Count * 4);

            ADR.FullDataCheck = 0x2400;
            ADR.FullDataCheckCount = 512;
            ADR.FullDataCheckBytesLength = (ushort)(ADR.FullDataCheckCount * 4);



            // Repeats the first saved block's Tx-message layout with 256 messages from 0x5400:
            // 3584 bytes, ending at 0x6200.
            address = 0x5400;
            ADR.SaveData3Structure = address;

            ADR.SaveData3.CANTxCount = FAST_TRACE_LIST_COUNT;
            ADR.SaveData3.CANTx = new TCANTxMessage[ADR.SaveData3.CANTxCount];
            ADR.SaveData3Structure = address;

            ADR.SaveData3.CANTxArray = address;
            ADR.SaveData3.CANTxMessageBytesLength = 14;
            ADR.SaveData3.CANTxMessageWordsLength = ADR.SaveData3.CANTxMessageBytesLength / 2;
            ADR.SaveData3.CANTxArrayBytesLength = ADR.SaveData3.CANTxMessageBytesLength * ADR.SaveData3.CANTxCount;
            ADR.SaveData3.CANTxArrayWordsLength = ADR.SaveData3.CANTxArrayBytesLength / 2;
            for (int i = 0; i < ADR.SaveData3.CANTxCount; i++)
            {
                TempPos = 0;
                ADR.SaveData3.CANTx[i].IDNew = address;
                ADR.SaveData3.CANTxMessageOffsetIDNew = TempPos;
                address += 4;
                TempPos += 4;

                ADR.SaveData3.CANTx[i].Data0 = address;
                ADR.SaveData3.CANTxMessageOffsetData0 = TempPos;
                address += 2;
                TempPos += 2;

                ADR.SaveData3.CANTx[i].Data1 = address;
                ADR.SaveData3.CANTxMessageOffsetData1 = TempPos;
                address += 2;
                TempPos += 2;

                ADR.SaveData3.CANTx[i].Data2 = address;
                ADR.SaveData3.CANTxMessageOffsetData2 = TempPos;
                address += 2;
                TempPos += 2;

                ADR.SaveData3.CANTx[i].Data3 = address;
                ADR.SaveData3.CANTxMessageOffsetData3 = TempPos;
                address += 2;
                TempPos += 2;

                ADR.SaveData3.CANTx[i].LengthDelay = address;
                ADR.SaveData3.CANTxMessageOffsetLengthDelay = TempPos;
                ADR.SaveData3.CANTxMessageOffsetDelay = TempPos;
                TempPos++;
                ADR.SaveData3.CANTxMessageOffsetDataLength = TempPos;
                address += 2;
                TempPos += 2;
            }
            ADR.SaveData3BytesLength = (ushort)(address - ADR.SaveData3Structure);
        }
        #endregion

        #region Control Request Functions

        /// <summary>
        /// Starts a chunked read of length 16-bit words from byte address address and sends the
        /// first chunk at once. Returns false, changing nothing, while an earlier read still has
        /// words left. A length of 0 or less returns true but sends nothing, since the process
        /// method acts only on a positive length.
        /// </summary>
        public bool ReadRequest(SerialPort serialPort, int address, int length)
        {
            bool Result = false;
            if (ReadRequestLength == 0)
            {
                ReadRequestAddress = address;
                ReadRequestLength = length;
                // Counters restart so the new request gets its own timeout and its own three
                // resends.
                ReadRequestTries = 0;
                ReadRequestAnswerWaiting = false;
                ReadRequestAnswerTimeout = 0;
                ReadRequestProcess(serialPort);
                Result = true;
            }
            return Result;
        }

        /// <summary>
        /// Starts a chunked write and sends the first chunk at once. A write is refused while an
        /// earlier write is pending.
        /// </summary>
        public bool WriteRequest(SerialPort serialPort, int address, int length)
        {
            bool Result = false;
            if (WriteRequestLength == 0)
            {
                WriteRequestAddress = address;
                // As with reads, a length of 0 or less returns true but sends nothing. The data
                // sent is read from RAMArray at each chunk's address when the frame is built,
                // resends included.
                WriteRequestLength = length;
                WriteRequestTries = 0;
                WriteRequestAnswerWaiting = false;
                WriteRequestAnswerTimeout = 0;
                WriteRequestProcess(serialPort);
                Result = true;
            }
            return Result;
        }

        /// <summary>
        /// One step of the pending read. It sends the next chunk when none is outstanding;
        /// otherwise it counts this call toward the answer timeout and resends or gives up.
        /// Example: 600 words from 0x2000 go out as 255 words at 0x2000, 255 at 0x21FE and 90 at
        /// 0x23FC, each after the previous chunk's answer is matched.
        /// </summary>
        public void ReadRequestProcess(SerialPort serialPort)
        {
            if (ReadRequestLength > 0)
            {
                bool Process = false;
                // While waiting, a call only counts; the resend happens on the sixth consecutive
                // call without a matched answer.
                if (ReadRequestAnswerWaiting)
                {
                    ReadRequestAnswerTimeout++;
                    if (ReadRequestAnswerTimeout >= RW_NO_ANSWER_TIMEOUT)
                    {
                        ReadRequestTries++;
                        if (ReadRequestTries > RW_RESEND_TRIES)
                        {
                            ReadRequestLength = 0;
                            // MessageBox.Show blocks this thread until the user closes the box.
                            // The request is already cleared, so a new ReadRequest is accepted
                            // afterwards.
                            MessageBox.Show("Read Request Failed.", "Error");
                        }
                        else
                        {
                            Process = true;
                        }
                    }
                }
                else
                {
                    Process = true;
                }
                if (Process)
                {
                    // Caps the chunk at 255 words. A resend rebuilds the same chunk, because the
                    // address and length change only when an answer is matched.
                    ReadRequestLengthLast = ReadRequestLength;
                    if (ReadRequestLengthLast > RW_MAX_LENGTH)
                    {
                        ReadRequestLengthLast = RW_MAX_LENGTH;
                    }
                    ReadRequestSend(serialPort, ReadRequestAddress, ReadRequestLengthLast);
                    // The timeout restarts with every send, resends included.
                    ReadRequestAnswerTimeout = 0;
                    ReadRequestAnswerWaiting = true;
                }
            }
        }

        /// <summary>
        /// Same timing and chunking as ReadRequestProcess, applied to the pending write. A resend
        /// rebuilds the frame from RAMArray, so it carries the mirror's current contents.
        /// </summary>
        public void WriteRequestProcess(SerialPort serialPort)
        {
            if (WriteRequestLength > 0)
            {
                bool Process = false;
                if (WriteRequestAnswerWaiting)
                {
                    WriteRequestAnswerTimeout++;
                    if (WriteRequestAnswerTimeout >= RW_NO_ANSWER_TIMEOUT)
                    {
                        WriteRequestTries++;
                        if (WriteRequestTries > RW_RESEND_TRIES)
                        {
                            WriteRequestLength = 0;
                            MessageBox.Show("Write Request Failed.", "Error");
                        }
                        else
                        {
                            Process = true;
                        }
                    }
                }
                else
                {
                    Process = true;
                }
                if (Process)
                {
                    WriteRequestLengthLast = WriteRequestLength;
                    if (WriteRequestLengthLast > RW_MAX_LENGTH)
                    {
                        WriteRequestLengthLast = RW_MAX_LENGTH;
                    }
                    WriteRequestSend(serialPort, WriteRequestAddress, WriteRequestLengthLast);
                    WriteRequestAnswerTimeout = 0;
                    WriteRequestAnswerWaiting = true;
                }
            }
        }

        /// <summary>
        /// Advances both pending requests by one step. A read and a write can be pending at the
        /// same time, each with its own counters.
        /// </summary>
        public void RWRequest_RWProcess(SerialPort serialPort)
        {
            ReadRequestProcess(serialPort);
            WriteRequestProcess(serialPort);
        }

        /// <summary>
        /// Advances the pending request by one chunk when an answer overlaps it. The byte address
        /// moves by the two bytes of each word last sent and the remaining length by those words,
        /// so the next process call sends the following chunk. Length 0 marks the request as
        /// finished. Note the else: when both received flags are set, only the write is advanced.
        /// </summary>
        public void RWRequestProcessedCheck()
        {
            if (ReceivedWriteMessage)
            {
                if (WriteRequestLength > 0)
                {
                    if (CheckAddressReceivedDataInside((ushort)WriteRequestAddress, WriteRequestLength))
                    {
                        WriteRequestAnswerWaiting = false;
                        WriteRequestAddress += WriteRequestLengthLast * 2;
                        WriteRequestLength -= WriteRequestLengthLast;
                        if (WriteRequestLength < 0)
                        {
                            WriteRequestLength = 0;
                        }
                    }
                }
            }
            else if (ReceivedReadMessage)
            {
                if (ReadRequestLength > 0)
                {
                    if (CheckAddressReceivedDataInside((ushort)ReadRequestAddress, ReadRequestLengthLast))
                    {
                        ReadRequestAnswerWaiting = false;
                        ReadRequestAddress += ReadRequestLengthLast * 2;
                        ReadRequestLength -= ReadRequestLengthLast;
                        if (ReadRequestLength < 0)
                        {
                            ReadRequestLength = 0;
                        }
                    }
                }
            }
        }
        #endregion

        #region Received UART Message Process

        /// <summary>
        /// Decodes the known variables whose whole byte range lies inside the last answer's range,
        /// reading them from RAMArray, and raises the matching Received flags. A value only partly
        /// covered is skipped, so a value split across two chunks is not decoded from either chunk.
        /// </summary>
        public void ReceivedUARTReadAnswerProcess()
        {
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_Data.Flags, 2))
            {
                ushort Value = BitConverter.ToUInt16(RAMArray, ADR.AVA_Data.Flags);
                // Bits FlagSendWorkPos (1) and FlagSendTestWorkPos (3) of the Flags word at
                // 0x648E.
                vFlagSendWorkChecked = ((Value >> ADR.AVA_Data.FlagSendWorkPos) & 0x0001) > 0;
                vFlagSendTestWorkChecked = ((Value >> ADR.AVA_Data.FlagSendTestWorkPos) & 0x0001) > 0;
            }

            // REFOCON is a fixed register address outside the cursor-built blocks; its bit
            // REFOCON_ROON_POS gives vXCLKINChecked.
            if (CheckAddressReceivedDataWholeRange(ADR.REFOCON, 2))
            {
                ushort Value = BitConverter.ToUInt16(RAMArray, ADR.REFOCON);
                vXCLKINChecked = ((Value >> ADR.REFOCON_ROON_POS) & 0x0001) > 0;
            }
            // ClockCfg is eight bytes: the upper four give vClockCFGHValue and the lower four
            // vClockCFGLValue.
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_Data.ClockCfg, 8))
            {
                uint Value = BitConverter.ToUInt32(RAMArray, (ADR.AVA_Data.ClockCfg + 4));
                vClockCFGHValue = Value;
                Value = BitConverter.ToUInt32(RAMArray, ADR.AVA_Data.ClockCfg);
                vClockCFGLValue = Value;
            }
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_Data.LastNonce, 4))
            {
                vLastNonceValue = BitConverter.ToUInt32(RAMArray, ADR.AVA_Data.LastNonce);
                ReceivedNonceFromMCU = true;
            }
            // SendCount at 0x648C is two bytes, widened to uint.
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_Data.SendCount, 2))
            {
                uint Value = BitConverter.ToUInt16(RAMArray, ADR.AVA_Data.SendCount);
                vSendWordsValue = Value;
            }
            // Each one-byte field needs only its own byte inside the range.
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_WorkAnswer.Status, 1))
            {
                vWorkAnswerStatus = RAMArray[ADR.AVA_WorkAnswer.Status];
                ReceivedWorkAnswerStatusFromMCU = true;
            }
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_WorkAnswer.LastChipPos, 1))
            {
                vLastNonceChipPosValue = RAMArray[ADR.AVA_WorkAnswer.LastChipPos];
            }
            // The six bytes from 0x3000 take in LastNonce, LastNonceID and Status, so the nonce
            // and its ID are only updated as a pair from the same answer.
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_WorkAnswer.LastNonce, 6))
            {
                vLastNonceBufferedValue = BitConverter.ToUInt32(RAMArray, ADR.AVA_WorkAnswer.LastNonce);
                vLastNonceBufferedID = RAMArray[ADR.AVA_WorkAnswer.LastNonceID];
                ReceivedNonceBufferedFromMCU = true;
            }
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_WorkAnswer.Serial, 4))
            {
                SerialNumber = BitConverter.ToUInt32(RAMArray, ADR.AVA_WorkAnswer.Serial);
            }
            // This block and the next write the same four duty fields. No single answer of at most
            // 510 bytes can cover both 0x649C and 0x3010, so the block the last answer covered
            // supplies the values.
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_Data.OpenLoadDuty, 8))
            {
                vOpenLoadDuty = BitConverter.ToUInt16(RAMArray, ADR.AVA_Data.OpenLoadDuty);
                vWorkingDuty = BitConverter.ToUInt16(RAMArray, ADR.AVA_Data.WorkingDuty);
                vLastWorkingDuty = BitConverter.ToUInt16(RAMArray, ADR.AVA_Data.LastWorkingDuty);
                vClockForce = BitConverter.ToUInt16(RAMArray, ADR.AVA_Data.ClockForce);
                ReceivedDutyFromMCU = true;
            }
            if (CheckAddressReceivedDataWholeRange(ADR.AVA_WorkAnswer.OpenLoadDuty, 8))
            {
                vOpenLoadDuty = BitConverter.ToUInt16(RAMArray, ADR.AVA_WorkAnswer.OpenLoadDuty);
                vWorkingDuty = BitConverter.ToUInt16(RAMArray, ADR.AVA_WorkAnswer.WorkingDuty);
                vLastWorkingDuty = BitConverter.ToUInt16(RAMArray, ADR.AVA_WorkAnswer.LastWorkingDuty);
                vClockForce = BitConverter.ToUInt16(RAMArray, ADR.AVA_WorkAnswer.ClockForce);
                ReceivedDutyFromMCU = true;
            }
        }
        #endregion

        #region UART Interface
        /// <summary>
        /// One parse step. It ages the frame timeout first and then consumes received bytes, so a
        /// frame still incomplete after 20 of these calls is dropped before more of its bytes are
        /// read.
        /// </summary>
        public void UART_TimeLoopInterfaceProcess(SerialPort serialPort)
        {
            ReceiveUARTTimeout();
            ReceiveUARTProcessStateMachine(serialPort);
        }

        /// <summary>
        /// Counts TimeoutUART down once per call. On reaching zero the parser returns to idle,
        /// discarding any partial frame; if the frame already finished, the state is idle and
        /// nothing changes.
        /// </summary>
        void ReceiveUARTTimeout()
        {
            if (TimeoutUART > 0)
            {
                TimeoutUART--;
                if (TimeoutUART == 0)
                {
                    if (StatUART != STAT_IDLE)
                    {
                        StatUART = STAT_IDLE;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a read frame: start byte, length byte 1, read command, address low and high, word
        /// count low and high, then a checksum equal to the low 8 bits of the sum of the seven
        /// bytes before it. Example: 4 words at 0x1400 give 53 01 52 00 14 04 00 and checksum 0xBE.
        /// The array is 10 bytes long, so two zero bytes follow the checksum and are sent too.
        /// </summary>
        public byte[] ReadRequestArrayPrepare(int address, int dataCount)
        {
            byte[] MessageArray = new byte[10];
            int i = 0;
            byte Data = 0;
            byte CS = 0;

            Data = START_BYTE;
            MessageArray[i++] = Data;
            CS = Data;

            Data = 1; //Message Length
            MessageArray[i++] = Data;
            CS += Data;

            Data = COMMAND_READ;
            MessageArray[i++] = Data;
            CS += Data;

            Data = (byte)address;
            MessageArray[i++] = Data;
            CS += Data;

            Data = (byte)(address >> 8);
            MessageArray[i++] = Data;
            CS += Data;

            Data = (byte)dataCount;
            MessageArray[i++] = Data;
            CS += Data;

            Data = (byte)(dataCount >> 8);
            MessageArray[i++] = Data;
            CS += Data;

            MessageArray[i++] = CS;
            return MessageArray;
        }

        /// <summary>
        /// Builds a write frame: start byte, word count as one byte, write command, address low and
        /// high, then 2 × dataCount bytes copied from RAMArray starting at address, then the
        /// checksum over all preceding bytes. The count byte keeps only the low 8 bits, which is
        /// why chunks are capped at 255 words. The array is 10 + 2n bytes long and 6 + 2n are
        /// filled, so four zero bytes trail the checksum.
        /// </summary>
        public byte[] WriteRequestArrayPrepare(int address, int dataCount)
        {
            byte[] MessageArray = new byte[10 + dataCount * 2];
            int i = 0;
            byte Data = 0;
            byte CS = 0;

            Data = START_BYTE;
            MessageArray[i++] = Data;
            CS = Data;

            Data = (byte)dataCount;
            MessageArray[i++] = Data;
            CS += Data;

            Data = COMMAND_WRITE;
            MessageArray[i++] = Data;
            CS += Data;

            Data = (byte)address;
            MessageArray[i++] = Data;
            CS += Data;

            Data = (byte)(address >> 8);
            MessageArray[i++] = Data;
            CS += Data;
            int Index = address;
            for (int z = 0; z < dataCount; z++)
            {
                Data = RAMArray[Index++];
                MessageArray[i++] = Data;
                CS += Data;

                Data = RAMArray[Index++];
                MessageArray[i++] = Data;
                CS += Data;
            }

            MessageArray[i++] = CS;
            return MessageArray;
        }

        /// <summary>
        /// Builds a single-bit write frame: start byte, length 1, bit command, address low and
        /// high, bit number, a value byte, then the checksum. The value byte is 0x80 if that bit is
        /// set in the RAMArray word at address and 0 otherwise, so the mirror must hold the wanted
        /// bit before the frame is built. Example: the word 0x0002 at 0x648E with bitPos 1 gives
        /// 0x80. Four zero bytes trail the checksum in the 12-byte array.
        /// </summary>
        byte[] WriteBitRequestArrayPrepare(ushort address, byte bitPos)
        {
            byte[] MessageArray = new byte[12];
            int i = 0;
            byte Data = 0;
            byte CS = 0;

            Data = START_BYTE;
            MessageArray[i++] = Data;
            CS = Data;

            Data = 1; //Message Length
            MessageArray[i++] = Data;
            CS += Data;

            Data = COMMAND_BIT;
            MessageArray[i++] = Data;
            CS += Data;

            Data = (byte)address;
            MessageArray[i++] = Data;
            CS += Data;

            Data = (byte)(address >> 8);
            MessageArray[i++] = Data;
            CS += Data;

            Data = bitPos;
            MessageArray[i++] = Data;
            CS += Data;

            if ((BitConverter.ToUInt16(RAMArray, address) & (1 << bitPos)) > 0)
            {
                Data = 0x80;
            }
            else
            {
                Data = 0;
            }
            MessageArray[i++] = Data;
            CS += Data;

            MessageArray[i++] = CS;
            return MessageArray;
        }

        /// <summary>
        /// Sends the whole prepared array, including its trailing zero bytes.
        /// </summary>
        public void ReadRequestSend(SerialPort serialPort, int address, int dataCount)
        {
            byte[] arr = ReadRequestArrayPrepare(address, dataCount);
            SendMessage(serialPort, arr, 0, arr.Length);
        }

        public void WriteRequestSend(SerialPort serialPort, int address, int dataCount)
        {
            byte[] arr = WriteRequestArrayPrepare(address, dataCount);
            SendMessage(serialPort, arr, 0, arr.Length);
        }

        void WriteBitRequestSend(SerialPort serialPort, ushort address, byte bitPos)
        {
            byte[] arr = WriteBitRequestArrayPrepare(address, bitPos);
            SendMessage(serialPort, arr, 0, arr.Length);
        }

        /// <summary>
        /// Writes a frame, first opening the port from the stored settings if it is closed. A
        /// failed open leaves the frame unsent. A failed write closes the port, and if Close itself
        /// throws, the port is renamed COM0. After a send on an open port with auto-connect idle,
        /// auto-connect is switched on and moved to ASK.
        /// </summary>
        private void SendMessage(SerialPort serialPort, byte[] message, int startIndex, int count)
        {
            // Any send counts as activity for the ping timer.
            PingDeviceTimeout = PING_TIMEOUT;

            bool SerialPortError = false;

            if (!serialPort.IsOpen)
            {
                // Example: "COM 1" passes the checks (length 5, prefix COM, " 1" parses to 1) and
                // opens COM1, and "COM12" opens COM12.
                if ((SerialPortName.Length >= 5) && (SerialPortName.Substring(0, 3) == "COM") && Byte.TryParse(SerialPortName.Substring(3), out PortName))
                {
                    serialPort.PortName = "COM" + PortName.ToString();
                    serialPort.ReadBufferSize = SerialBufferSizeValue;
                    serialPort.BaudRate = SerialPortBaudValue;
                    try
                    {
                        serialPort.Close();
                        serialPort.Open();
                    }
                    catch
                    {
                        SerialPortError = true;
                    }
                }
            }
            if (serialPort.IsOpen && !SerialPortError)
            {
                try
                {
                    serialPort.Write(message, 0, count);
                    if (UartOutUpdateChecked)
                    {
                        // Rebuilt for each frame, with one two-digit hex value and a space per
                        // byte sent.
                        UARTOutLabel = "";
                        for (int i = 0; i < count; i++)
                        {
                            UARTOutLabel += message[i].ToString("X2") + " ";
                        }
                    }
                }
                catch
                {
                    try
                    {
                        serialPort.Close();
                    }
                    catch
                    {
                        serialPort.PortName = "COM0";
                    }
                    lStatus = "Serial Port Closed";
                    bAConnectText = "Connect";
                    AutoConnectStatus = AUTO_IDLE;
                    DeviceConnected = false;
                }
                // COM0 is the name set when Close fails, so a port in that state does not start
                // auto-connect.
                if (serialPort.IsOpen && serialPort.PortName != "COM0")
                {
                    if (AutoConnectStatus == AUTO_IDLE)
                    {
                        cAutoConnectChecked = true;
                        AutoConnectStatus = AUTO_ASK;
                    }
                }
            }
        }

        /// <summary>
        /// True when the bytes [address, address + length) lie entirely inside the last answer's
        /// range [AddressUART, AddressUART + CntBytesUART). Example: an answer at 0x6400 of 168
        /// bytes covers up to 0x64A8, so the 8 bytes at 0x649C, ending at 0x64A4, pass. Before any
        /// answer both values are 0, so only a zero length at address 0 passes.
        /// </summary>
        bool CheckAddressReceivedDataWholeRange(ushort address, int length)
        {
            bool Result = false;
            if ((AddressUART <= address) && (AddressUART + CntBytesUART >= address + length))
            {
                Result = true;
            }
            return Result;
        }

        /// <summary>
        /// True when the two ranges share at least one byte; ranges that merely touch do not count.
        /// Example: an answer of 255 words at 0x2000 ends before 0x21FE, so it overlaps a check at
        /// 0x21FC of length 4 but not one starting at 0x21FE.
        /// </summary>
        bool CheckAddressReceivedDataInside(ushort address, int length)
        {
            bool Result = false;
            if ((AddressUART < address + length) && (AddressUART + CntBytesUART > address))
            {
                Result = true;
            }
            return Result;
        }
        
        /// <summary>
        /// Closes the port and resets the connection state and texts. If Close throws, the port is
        /// renamed COM0 instead, the same name SendMessage uses.
        /// </summary>
        private void DisconnectTheDevice(SerialPort serialPort)
        {
            try
            {
                serialPort.Close();
            }
            catch
            {
                serialPort.PortName = "COM0";
            }
            lStatus = "Serial Port Closed";
            bAConnectText = "Connect";
            AutoConnectStatus = AUTO_IDLE;
            formCaption = stringFormCaption + " - Device Disconnected";
            DeviceConnected = false;
        }

        /// <summary>
        /// Feeds available bytes to ReceiveUARTProcess one at a time and stops after the first
        /// completed frame. Each call therefore handles at most one frame and leaves the rest in
        /// the port buffer for later calls. An error reading BytesToRead disconnects and ends the
        /// loop.
        /// </summary>
        void ReceiveUARTProcessStateMachine(SerialPort serialPort)
        {
            if (serialPort.IsOpen)
            {
                try
                {
                    // Sampled once per call; a failure here disconnects the port.
                    SerialPortBufferValue = serialPort.BytesToRead;
                }
                catch
                {
                    DisconnectTheDevice(serialPort);
                }

                int BufferCount = 1;
                while (BufferCount > 0)
                {
                    try
                    {
                        BufferCount = serialPort.BytesToRead;
                    }
                    catch
                    {
                        BufferCount = 0;
                        DisconnectTheDevice(serialPort);
                    }
                    if (BufferCount > 0)
                    {
                        // Any received byte reloads the ping timer.
                        PingDeviceTimeout = PING_TIMEOUT;
                        if (ReceiveUARTProcess(serialPort))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Consumes one byte: it logs the byte to the debug ring buffer, advances the frame state
        /// machine, then adds the byte to the running checksum. Returns true only on the byte that
        /// completes a frame with a matching checksum. A start byte met where a state cannot use it
        /// begins a new frame, so framing recovers after errors.
        /// </summary>
        bool ReceiveUARTProcess(SerialPort serialPort)
        {
            byte ReceivedData;
            bool Result = false;
            try
            {
                ReceivedData = (byte)serialPort.ReadByte();
            }
            catch
            {
                DisconnectTheDevice(serialPort);
                return Result;
            }

            // The index wraps before the write, so the buffer always stays within its 65536 bytes.
            if (DebugBufferPosition >= DEBUG_BUFFER_LENGTH)
            {
                DebugBufferPosition = 0;
            }
            DebugUartBuffer[DebugBufferPosition] = ReceivedData;
            DebugBufferPosition++;

            switch (StatUART)
            {
                case STAT_IDLE:
                    if (ReceivedData == START_BYTE)
                    {
                        if (UartInLabelUpdateChecked)
                        {
                            lUartInText = "";
                        }
                        // Index of this start byte in the debug buffer, one behind the position
                        // that was already advanced.
                        DebugLastStartBytePosition = DebugBufferPosition - 1;
                        StatUART = STAT_LENGTH;
                        TimeoutUART = UART_IN_TIMEOUT;
                        // CS is cleared here and the start byte is added after the switch, so the
                        // checksum covers the start byte.
                        CS = 0;
                    }
                    break;
                case STAT_LENGTH:
                    // Length byte. For read/write answers it is a word count; for trace commands
                    // it is a mask, position, delay or packed count, depending on the command.
                    CntDataUART = ReceivedData;
                    StatUART = STAT_COMMAND;
                    break;
                case STAT_COMMAND:
                    {
                        // Clears the per-frame flags so the previous frame's delay width and type
                        // do not carry over.
                        FlFastTraceReceiving = false;
                        FlFastTraceTime2Bytes = false;
                        FlFastTraceTime3Bytes = false;
                        FlFastTraceTime4Bytes = false;
                        CommandUART = ReceivedData;
                        FlErrorMessage = false;
                        FlErrorMessageE1 = false;
                        Fl0x30Messages = false;

                        // Commands below 0x40 are compact trace commands; bits 4 and 5 choose how
                        // the length byte and the low command bits are read.
                        if (CommandUART < 0x40)
                        {
                            FlFastTraceReceiving = true;
                            FastTracePosition = -1;
                            // 0x20 to 0x2F: the length byte is the data mask and the command's low
                            // nibble the delay. An empty mask goes straight to the position byte.
                            // Example: command 0x2C gives delay 12.
                            if ((CommandUART & 0x30) == 0x20)
                            {
                                FlFastTracePositionUsed = true;
                                FastTraceDataMask = CntDataUART;
                                if (FastTraceDataMask == 0)
                                {
                                    StatUART = STAT_POS;
                                }
                                else
                                {
                                    CntrUART = 0;
                                    StatUART = STAT_FAST_DATA;
                                }
                                FlFastTraceIDChange = false;
                                FastTraceDelay = CommandUART & 0x0F;
                            }
                            else if ((CommandUART & 0x30) == 0x30)
                            {
                                FastTraceDataMask = 0;
                                FastTracePosition = CntDataUART;
                                StatUART = STAT_CS;
                                FlFastTraceIDChange = false;
                                FastTraceDelay = CommandUART & 0x03;
                                FastTraceMessagesCount = ((CommandUART >> 2) & 0x03) + 1;
                                Fl0x30Messages = true;
                                FastTraceDelay = CommandUART & 0x03;
                            }
                            else if ((CommandUART & 0x30) == 0x10)
                            {
                                FastTraceDataMask = 0;
                                FastTracePosition = CntDataUART;
                                StatUART = STAT_CS;
                                FlFastTraceIDChange = false;
                                FastTraceDelay = CommandUART & 0x0F;
                            }
                            else if ((CommandUART & 0x30) == 0x00)
                            {
                                FlFastTracePositionUsed = (CntDataUART & 0x20) > 0;
                                CntDataUART &= 0x0F;
                                FastTraceDataCount = CntDataUART;
                                FastTraceDataMask = 0xFF;
                                CntrUART = 0;
                                StatUART = STAT_FAST_DATA;
                                FlFastTraceIDChange = true;
                                FastTraceDelay = CommandUART & 0x0F;
                            }
                            else
                            {
                                if (ReceivedData == START_BYTE)
                                {
                                    if (UartInLabelUpdateChecked)
                                    {
                                        lUartInText = "";
                                    }
                                    StatUART = STAT_LENGTH;
                                    TimeoutUART = UART_IN_TIMEOUT;
                                    CS = 0;
                                }
                                else
                                {
                                    StatUART = STAT_IDLE;
                                }
                            }
                        }
                        else
                        {
                            switch (CommandUART)
                            {
                                // LIST1 to LIST4 take 1 to 4 delay bytes respectively, with the
                                // length byte as the data mask; the position byte follows the
                                // data.
                                case COMMAND_LIST1:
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
                                // FIRST: bits 4 and 6 of the length byte pick the delay width
                                // (neither 1 byte, 0x10 two, 0x40 three, both four), bit 5 is the
                                // position flag and the low nibble the data count. Eight data
                                // bytes and four ID bytes follow the delay. Example: 0x38 gives a
                                // 2-byte delay, a position byte and a count of 8.
                                case COMMAND_FIRST:
                                    if ((CntDataUART & 0x50) == 0x10)
                                    {
                                        FlFastTraceTime2Bytes = true;
                                    }
                                    else if ((CntDataUART & 0x50) == 0x40)
                                    {
                                        FlFastTraceTime2Bytes = FlFastTraceTime3Bytes = true;
                                    }
                                    else if ((CntDataUART & 0x50) == 0x50)
                                    {
                                        FlFastTraceTime2Bytes = FlFastTraceTime3Bytes = FlFastTraceTime4Bytes = true;
                                    }
                                    FlFastTracePositionUsed = (CntDataUART & 0x20) > 0;
                                    FlFastTraceIDChange = true;
                                    CntDataUART &= 0x0F;
                                    FastTraceDataCount = CntDataUART;
                                    FastTraceDataMask = 0xFF;
                                    StatUART = STAT_TIME1;
                                    break;
                                // Read and write answers: the length byte is a word count,
                                // converted to bytes for the range checks.
                                case COMMAND_READ:
                                case COMMAND_WRITE:
                                    DataHighPos = false;
                                    CntBytesUART = (ushort)(CntDataUART * 2);
                                    StatUART = STAT_ADDRESS;
                                    break;
                                // ERR_TIME1: the length byte is the whole delay, and the checksum
                                // follows directly.
                                case COMMAND_ERR_TIME1:
                                    FlFastTraceReceiving = true;
                                    FastTraceDelay = CntDataUART;
                                    FlFastTracePositionUsed = false;
                                    FlErrorMessage = true;
                                    StatUART = STAT_CS;
                                    break;
                                // ERR_TIME2 to ERR_TIME4: the length byte is the low delay byte,
                                // and the states from STAT_TIME2 on read the higher ones, giving
                                // 2, 3 or 4 delay bytes in all.
                                case COMMAND_ERR_TIME2:
                                    FlFastTraceReceiving = true;
                                    FastTraceDelay = CntDataUART;
                                    FlFastTracePositionUsed = false;
                                    FlErrorMessage = true;
                                    StatUART = STAT_TIME2;
                                    break;
                                case COMMAND_ERR_TIME3:
                                    FlFastTraceTime3Bytes = true;
                                    FlFastTraceReceiving = true;
                                    FastTraceDelay = CntDataUART;
                                    FlFastTracePositionUsed = false;
                                    FlErrorMessage = true;
                                    StatUART = STAT_TIME2;
                                    break;
                                case COMMAND_ERR_TIME4:
                                    FlFastTraceTime3Bytes = true;
                                    FlFastTraceTime4Bytes= true;
                                    FlFastTraceReceiving = true;
                                    FastTraceDelay = CntDataUART;
                                    FlFastTracePositionUsed = false;
                                    FlErrorMessage = true;
                                    StatUART = STAT_TIME2;
                                    break;
                                // E1: bits 5 to 7 of the length byte are the delay, and bits 0 to
                                // 4 the message count minus one. Example: 0x65 gives delay 3 and 6
                                // messages.
                                case COMMAND_E1:
                                    FlFastTraceReceiving = true;
                                    FastTraceDelay = CntDataUART >> 5;
                                    FastTraceCountErrorMessages = (CntDataUART & 0x1F) + 1;
                                    if (FastTraceCountErrorMessages > 5)
                                    {
                                        FlFastTracePositionUsed = false;
                                    }
                                    FlFastTracePositionUsed = false;
                                    FlErrorMessage = true;
                                    FlErrorMessageE1 = true;
                                    StatUART = STAT_CS;
                                    break;
                                // Unknown command: a start byte begins a new frame; any other byte
                                // drops the frame.
                                default:
                                    if (ReceivedData == START_BYTE)
                                    {
                                        if (UartInLabelUpdateChecked)
                                        {
                                            lUartInText = "";
                                        }
                                        StatUART = STAT_LENGTH;
                                        TimeoutUART = UART_IN_TIMEOUT;
                                        CS = 0;
                                    }
                                    else
                                    {
                                        StatUART = STAT_IDLE;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case STAT_ADDRESS:
                    {
                        // The address arrives low byte first. Example: 0x00 then 0x14 give 0x1400.
                        if (!DataHighPos)
                        {
                            AddressUART = ReceivedData;
                            DataHighPos = true;
                        }
                        else
                        {
                            AddressUART += (ushort)(ReceivedData << 8);
                            DataHighPos = false;
                            // A zero word count skips the data state and expects the checksum
                            // next.
                            if (CntDataUART > 0)
                            {
                                StatUART = STAT_DATA;
                            }
                            else
                            {
                                StatUART = STAT_CS;
                            }
                            CntrUART = 0;
                            CntrBytesUART = 0;
                        }
                    }
                    break;
                case STAT_DATA:
                    {
                        // Both bytes of each word go to consecutive buffer slots, and CntrUART
                        // counts whole words against the length byte.
                        if (!DataHighPos)
                        {
                            ReceiveUARTBuffer[CntrBytesUART] = ReceivedData;
                            DataHighPos = true;
                        }
                        else
                        {
                            ReceiveUARTBuffer[CntrBytesUART] = ReceivedData;
                            DataHighPos = false;
                            CntrUART++;
                            if (CntrUART >= CntDataUART)
                            {
                                StatUART = STAT_CS;
                            }
                        }
                        CntrBytesUART++;
                    }
                    break;
                // First delay byte. With a one-byte delay, the mask decides whether data or the
                // position byte comes next.
                case STAT_TIME1:
                    FlFastTraceReceiving = true;
                    FastTracePosition = -1;
                    FastTraceDelay = ReceivedData;
                    if (FlFastTraceTime2Bytes)
                    {
                        StatUART = STAT_TIME2;
                    }
                    else
                    {
                        if (FastTraceDataMask > 0)
                        {
                            CntrUART = 0;
                            StatUART = STAT_FAST_DATA;
                        }
                        else
                        {
                            StatUART = STAT_POS;
                        }
                    }
                    break;
                // Delay bytes are little-endian: the second byte is shifted by 8, a third by 16
                // and a fourth by 24. Example: 0x34 then 0x12 give 0x1234. Error frames go
                // straight to the checksum once their delay bytes are in.
                case STAT_TIME2:
                    FastTraceDelay += (ReceivedData << 8);
                    if (FlFastTraceTime3Bytes)
                    {
                        StatUART = STAT_TIME3;
                    }
                    else if (FlErrorMessage)
                    {
                        StatUART = STAT_CS;
                    }
                    else if (FastTraceDataMask > 0)
                    {
                        CntrUART = 0;
                        StatUART = STAT_FAST_DATA;
                    }
                    else
                    {
                        StatUART = STAT_POS;
                    }
                    break;
                case STAT_TIME3:
                    FastTraceDelay += (ReceivedData << 16);
                    if (FlFastTraceTime4Bytes)
                    {
                        StatUART = STAT_TIME4;
                    }
                    else if (FlErrorMessage)
                    {
                        StatUART = STAT_CS;
                    }
                    else if (FastTraceDataMask > 0)
                    {
                        CntrUART = 0;
                        StatUART = STAT_FAST_DATA;
                    }
                    else
                    {
                        StatUART = STAT_POS;
                    }
                    break;
                case STAT_TIME4:
                    FastTraceDelay += (ReceivedData << 24);
                    if (FlErrorMessage)
                    {
                        StatUART = STAT_CS;
                    }
                    else if (FastTraceDataMask > 0)
                    {
                        CntrUART = 0;
                        StatUART = STAT_FAST_DATA;
                    }
                    else
                    {
                        StatUART = STAT_POS;
                    }
                    break;
                // Each received byte is stored at the index of the lowest remaining set bit of
                // FastTraceDataMask, and clear bits are skipped. Example: mask 0x05 puts the first
                // byte at index 0 and the second at index 2, and the trailing scan then reaches
                // index 8 and moves on. After the data, FIRST and commands 0x00 to 0x0F read four
                // ID bytes; the others reload the mask from the length byte and read the position.
                case STAT_FAST_DATA:
                    while ((FastTraceDataMask & 0x01) == 0)
                    {
                        CntrUART++;
                        if (CntrUART >= 8)
                        {
                            break;
                        }
                        FastTraceDataMask >>= 1;
                    }
                    if (CntrUART < 8)
                    {
                        FastTraceData[CntrUART] = ReceivedData;
                        FastTraceDataMask >>= 1;
                        CntrUART++;

                        while ((FastTraceDataMask & 0x01) == 0)
                        {
                            FastTraceDataMask >>= 1;
                            CntrUART++;
                            if (CntrUART >= 8)
                            {
                                if (CommandUART == COMMAND_FIRST || CommandUART <= 0x0F)
                                {
                                    FastTraceDataMask = 0xFF;
                                    CntrUART = 0;
                                    StatUART = STAT_ID;
                                }
                                else
                                {
                                    FastTraceDataMask = CntDataUART;
                                    StatUART = STAT_POS;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Reached when no set mask bit is left for this byte. The byte may still
                        // start a new frame, and the error text is set either way.
                        if (ReceivedData == START_BYTE)
                        {
                            if (UartInLabelUpdateChecked)
                            {
                                lUartInText = "";
                            }
                            StatUART = STAT_LENGTH;
                            TimeoutUART = UART_IN_TIMEOUT;
                            CS = 0;
                        }
                        else
                        {
                            StatUART = STAT_IDLE;
                        }
                        vErrorText = "Wrong UART Position";
                    }
                    break;
                case STAT_ID:
                    // ID bytes are stored in arrival order; the position byte follows only when
                    // the frame's position flag is set.
                    FastTraceID[CntrUART] = ReceivedData;
                    CntrUART++;
                    if (CntrUART >= 4)
                    {
                        if (FlFastTracePositionUsed)
                        {
                            StatUART = STAT_POS;
                        }
                        else
                        {
                            StatUART = STAT_CS;
                        }
                    }
                    break;
                case STAT_POS:
                    FastTracePosition = ReceivedData;
                    StatUART = STAT_CS;
                    break;
                case STAT_CS:
                    // CS holds the sum of every byte before this one, start byte included; the
                    // comparison happens before this byte is added.
                    if (CS == ReceivedData)
                    {
                        // Trace and error frames only raise a flag; their decoded fields stay in
                        // the FastTrace variables.
                        if (FlFastTraceReceiving)
                        {
                            FlFastTraceReceiving = false;
                            FlFastTraceCommandReceived = true;
                        }
                        else
                        {
                            // Read/write answers: the data is copied first, so the device-code
                            // check and the request progress see the new range.
                            CommandUARTProcessFast();
                            UpdateDeviceCodeAndVersion();
                            RWRequestProcessedCheck();
                            FlRWCommandReceived = true;
                        }
                        StatUART = STAT_IDLE;
                        // Returning true makes the caller stop reading, so one frame is handled
                        // per parse call.
                        Result = true;
                    }
                    else
                    {
                        // A bad checksum discards the frame, but the same byte can still begin the
                        // next one.
                        vCSBadValue++;
                        if (UartInLabelUpdateChecked)
                        {
                            lUartInText = "";
                        }
                        if (ReceivedData == START_BYTE)
                        {
                            if (UartInLabelUpdateChecked)
                            {
                                lUartInText = "";
                            }
                            StatUART = STAT_LENGTH;
                            TimeoutUART = UART_IN_TIMEOUT;
                            CS = 0;
                        }
                        else
                        {
                            StatUART = STAT_IDLE;
                        }
                    }
                    break;
                default:
                    if (ReceivedData == START_BYTE)
                    {
                        if (UartInLabelUpdateChecked)
                        {
                            lUartInText = "";
                        }
                        StatUART = STAT_LENGTH;
                        TimeoutUART = UART_IN_TIMEOUT;
                        CS = 0;
                    }
                    else
                    {
                        StatUART = STAT_IDLE;
                    }
                    if (UartInLabelUpdateChecked)
                    {
                        lUartInText = "";
                    }
                    break;
            }
            // Added after the switch for every byte. The reset on a start byte happens inside the
            // switch, so the new sum begins with the start byte itself.
            CS += ReceivedData;
            if (UartInLabelUpdateChecked)
            {
                lUartInText += ReceivedData.ToString("X2") + " ";
            }
            return Result;
        }

        /// <summary>
        /// Runs after each checksummed read or write answer. It decodes the device code and version
        /// only when the answer covered all four bytes of each, and only the expected code resets
        /// PingAnswerTimeout.
        /// </summary>
        void UpdateDeviceCodeAndVersion()
        {
            if (CheckAddressReceivedDataWholeRange(ADR.DeviceCode, 4))
            {
                DeviceCode = BitConverter.ToUInt32(RAMArray, ADR.DeviceCode);
                vDeviceCodeValue = DeviceCode;
                if (DeviceCode == VALID_DEVICE_CODE)
                {
                    PingAnswerTimeout = 0;
                }
            }
            if (CheckAddressReceivedDataWholeRange(ADR.Version, 4))
            {
                Version = BitConverter.ToUInt32(RAMArray, ADR.Version);
                vVersionValue = Version;
            }
        }

        /// <summary>
        /// A read answer's data goes into RAMArray at the answer's address, two bytes per word. A
        /// write answer only sets its flag, and its data bytes are not copied.
        /// </summary>
        void CommandUARTProcessFast()
        {
            if (CommandUART == COMMAND_READ)
            {
                Array.Copy(ReceiveUARTBuffer, 0, RAMArray, AddressUART, CntDataUART * 2);
                ReceivedReadMessage = true;
            }
            else if (CommandUART == COMMAND_WRITE)
            {
                ReceivedWriteMessage = true;
            }
        }
        #endregion

        /// <summary>
        /// Addresses of the receive records and counters of the block at 0x1400; CANRxLength holds
        /// a size in bytes (16), not an address.
        /// </summary>
        struct TData
        {
            public ushort CAN1RxStructure;
            public TCANRxMessage CAN1Rx;
                        
            public ushort CAN2RxStructure;
            public TCANRxMessage CAN2Rx;

            public ushort CANRxLength;
            public ushort[] CANTxCounter;
            public ushort Miliseconds;
            public ushort RxFoundIDCount;
            public ushort AnalysisPeriod;
            public ushort Test;
            public ushort CountIDList1;
            public ushort CountIDList2;
            public ushort CountFullID;
            public ushort VerifyBaudCntr;
            public ushort Seconds;
            public ushort MessagesCntr;
            public ushort ErrorMessagesCntr;
            public ushort MessagesPerSec;
            public ushort ErrorMessagesPerSec;
            public ushort CANTxIDSweep;
            public ushort CANTxTimeSweepCounter;
            public ushort CANTxDataSweep;
            public ushort MissedMessages;
            public ushort MissedErrorMessages;
            public ushort TraceTime;
            public ushort FastTraceTime;
            public ushort FastTraceIDCount;
            public ushort FastTraceLastID;
            public ushort FastTraceLastData;
            public ushort FastTraceLastDataCount;
            public ushort FastTraceLastTimeDelay;
            public ushort FastTraceLastTime;
            public ushort FastTraceDataChangeMask;
            public ushort FastTraceDelay;
            public ushort ErrorArchiveCount;
            public ushort E1Delay;
            public ushort E1Count;
            public ushort E1DelayReady;
            public ushort E1CountReady;
            public ushort E2Count;
            public ushort E2Delays;
            public ushort E3Count;
            public ushort E3Delays;
            public ushort E4Delay;
            public ushort E4Count;
            public ushort E4DelayReady;
            public ushort E4CountReady;
        }

        /// <summary>
        /// Addresses inside one 16-byte receive record; TimeLength is the number of time bytes (3),
        /// not an address.
        /// </summary>
        struct TCANRxMessage
        {
            public ushort Time;
            public ushort ID;
            public ushort Data;
            public ushort DataLength;
            public ushort IDExtRTRType;
            public ushort TimeLength;
        }

        /// <summary>
        /// Addresses of the control words in the block at 0x1800. Fields ending in Pos are bit
        /// numbers: 0 to 15 in AccessFlags and 0 to 7 in AccessFlags2.
        /// </summary>
        struct TAccess
        {
            public ushort flSaveDataRequest;
            public ushort flResetCAN1;
            public ushort CANRxMode;
            public ushort flSecondPassed;
            public ushort CANTxMode;
            public ushort CANTxNormalModeStart;
            public ushort CANTxNormalModeRequest;
            public ushort AccessFlags;
            public ushort FlSmallErrorTimePos;
            public ushort FlE1ReadyToSendPos;
            public ushort FlE1ProcessPos;
            public ushort FlMiliSecondPassedPos;
            public ushort Fl0x30ForSendingPos;
            public ushort FlCANTxSweepPos;
            public ushort FlCANRxToTxStartPos;
            public ushort FlTimer1InterruptPassedPos;
            public ushort FlTxNormalDataReceivedPos;
            public ushort FlValidIDReceivedPos;
            public ushort FlCAN250CheckStartPos;
            public ushort FlCAN250CheckingPos;
            public ushort FlCAN250BaudOKPos;
            public ushort FlWaitBaudDetectPos;
            public ushort FlDisableTxMessage1Pos;
            public ushort FlDenySaveDataSavePos;

            public ushort AccessFlags2;
            public ushort FlagAutoLearningPos;
            public ushort FlagAutoBaudDetectRequestPos;
            public ushort FlagAutoBaudDetectProcessPos;
            public ushort FlagAutoBaudDetectOKPos;
            public ushort FlCAN500CheckStartPos;
            public ushort FlCAN500CheckingPos;
            public ushort FlCAN500BaudOKPos;
            public ushort FlagCheckECUNormalModePos;
            public ushort FlCANTxNormal;
            public ushort FlCANTxNormalArr;
            public ushort CANTxNormalIndex;
            public ushort MessagesPerSecCntr;
            public ushort ErrorMessagesPerSecCntr;
            public ushort CANTxNormalIndexLast;
            public ushort Microsec100Cntr;
            public ushort TxMessagesPerSec;
            public ushort FlCANTxRun;
            public ushort FlCANTxRunArr;
            public ushort LearnMode;
            public ushort EmulationMode;

            public ushort ResetMCU;
            public ushort flSaveData3Request;
        }

        /// <summary>
        /// Addresses inside one 56-byte analysis record; LoadAddresses gives ByteSum and
        /// IDExtRTRType no address.
        /// </summary>
        struct TCANRxAnalysis
        {
            public ushort Time;
            public ushort MessagesCounter;
            public ushort FirstTime;
            public ushort ID;
            public ushort ByteChange;
            public ushort ByteSum;
            public ushort ByteMin;
            public ushort ByteMax;
            public ushort ByteLast;
            public ushort DataLengthChange;
            public ushort DataLengthMin;
            public ushort DataLengthMax;
            public ushort DataLengthLast;
            public ushort IDExtRTRType;
        }

        /// <summary>
        /// One filter entry; LoadAddresses gives only IDFilter an address, for a 4-byte value.
        /// </summary>
        struct TCANRxFilterMessage
        {
            public ushort IDFilter;
            public ushort MaskSelect;
            public ushort IDExtended;
            public ushort RXBuffer;
            public ushort UseSpecRXBuffer;
        }

        /// <summary>
        /// One mask entry; only IDMask is given an address, for a 4-byte value.
        /// </summary>
        struct TCANRxMaskMessage
        {
            public ushort IDMask;
            public ushort UseIDType;
            public ushort IDExtended;
        }

        /// <summary>
        /// Addresses inside one 6-byte Rx-to-Tx record: a 4-byte RxID followed by two single bytes.
        /// </summary>
        struct TCANRxToTx
        {
            public ushort RxID;
            public ushort TxIDPos;
            public ushort RxTxBytePos;
        }

        /// <summary>
        /// Addresses inside one 14-byte Tx message; LoadAddresses fills IDNew, Data0 to Data3 and
        /// LengthDelay.
        /// </summary>
        struct TCANTxMessage
        {
            public ushort ID;
            public ushort Data0;
            public ushort Data1;
            public ushort Data2;
            public ushort Data3;
            public ushort Delay;
            public ushort DataLength;
            public ushort IDExtended;

            public ushort IDNew;
            public ushort LengthDelay;
        }

        /// <summary>
        /// Layout of the first saved-settings block. It holds absolute addresses, per-message
        /// offsets measured from a message's start, array sizes in bytes and in words, and bit
        /// numbers for the SaveDataFlags word.
        /// </summary>
        struct TSaveData
        {
            public ushort CANTxArray;
            public int CANTxArrayBytesLength;
            public int CANTxArrayWordsLength;
            public TCANTxMessage[] CANTx;
            public ushort CANTxMessageBytesLength;
            public int CANTxMessageWordsLength;
            public ushort CANTxCount;
            public ushort CANTxMessageOffsetID;
            public ushort CANTxMessageOffsetData0;
            public ushort CANTxMessageOffsetData1;
            public ushort CANTxMessageOffsetData2;
            public ushort CANTxMessageOffsetData3;
            public ushort CANTxMessageOffsetDelay;
            public ushort CANTxMessageOffsetDataLength;
            public ushort CANTxMessageOffsetIDExtended;

            public ushort CANTxMessageOffsetIDNew;
            public ushort CANTxMessageOffsetLengthDelay;
            
            public ushort CANBaud;
            public ushort CANBaudLength;

            public ushort SaveDataFlags; //LiveDataFlag,SkipRTRFlag,FlagForceCANTx, FlagForceCANNormal, FlagUseCAN2, FlagUseCAN1LoopBack, FlagTimeAutoSending, -
            public ushort LiveDataFlagPos;
            public ushort SkipRTRFlagPos;
            public ushort FlagForceCANTxPos;
            public ushort FlagForceCANNormalPos;
            public ushort FlagUseCAN2Pos;
            public ushort FlagUseCAN1LoopBackPos;
            public ushort FlagTimeAutoSendingPos;
            public ushort FlagAutoLearningPos;
            public ushort FlagValidIDReceivedCheckForTxNormalPos;
            public ushort FlagLearnedTruckPos;
            public ushort FlagUnknownTruckNotGeneratedPos;

            public ushort LiveDataFlag;
            public ushort SkipRTRAnalysis;
            public ushort CANRxMaskArray;
            public int CANRxMaskArrayBytesLength;
            public int CANRxMaskArrayWordsLength;
            public TCANRxMaskMessage[] CANRxMask;
            public ushort CANRxMaskMessageBytesLength;
            public int CANRxMaskMessageWordsLength;
            public ushort CANRxMaskCount;
            public ushort CANRxMaskMessageOffsetIDMask;
            public ushort CANRxMaskMessageOffsetUseIDType;
            public ushort CANRxMaskMessageOffsetIDExtended;
            public ushort CANRxFilterArray;
            public int CANRxFilterArrayBytesLength;
            public int CANRxFilterArrayWordsLength;
            public TCANRxFilterMessage[] CANRxFilter;
            public ushort CANRxFilterMessageBytesLength;
            public int CANRxFilterMessageWordsLength;
            public ushort CANRxFilterCount;
            public ushort CANRxFilterMessageOffsetIDFilter;
            public ushort CANRxFilterMessageOffsetMaskSelect;
            public ushort CANRxFilterMessageOffsetIDExtended;
            public ushort CANRxFilterMessageOffsetRXBuffer;
            public ushort CANRxFilterMessageOffsetUseSpecRXBuffer;

            public ushort AnalysisDuration; //Total Duration of Analysis Time in Sec (word)
            public ushort FlagForceCANTx; //Register : FlagForceCANTx:1 FlagForceCANNormal:1 FlagUseCAN2:1 FlagUseCAN1LoopBack:1 FlagTimeAutoSending:1
            public ushort FlagForceCANNormal;
            public ushort FlagUseCAN2;
            public ushort FlagUseCAN1LoopBack;
            public ushort FlagTimeAutoSending;
            public ushort FlagAutoLearning;
            public ushort FlagValidIDReceivedCheckForTxNormal;
            public ushort CANTxIDStart;
            public ushort CANTxIDEnd;
            public ushort CANTxIDDelay;
            public ushort CANTxDataStart; //Start Data Byte (large endian byte order) (qword)
            public ushort CANTxDataEnd; // End Data Byte (large endian byte order) (qword)   

            public ushort CANAlgorithmCode;
            public ushort DeviceCode;

            public ushort Version;
            public ushort DummyCheck;
            public ushort AutoCode;
            public ushort JumperPDAT;
            public ushort Unused3;
            public ushort Unused4;
        }

        /// <summary>
        /// Layout of the 16 Rx-to-Tx records at 0x1600, with offsets 0, 4 and 5 inside each 6-byte
        /// record.
        /// </summary>
        struct TSaveData2
        {
            public TCANRxToTx[] CANRxToTx;
            public ushort CANRxToTxArray;
            public int CANRxToTxArrayBytesLength;
            public int CANRxToTxArrayWordsLength;
            public ushort CANRxToTxMessageBytesLength;
            public int CANRxToTxMessageWordsLength;
            public ushort CANRxToTxCount;
            public int CANRxToTxMessageOffsetRxID;
            public int CANRxToTxMessageOffsetTxIDPos;
            public int CANRxToTxMessageOffsetRxTxBytePos;
        }

        /// <summary>
        /// Same Tx-message layout as TSaveData, used for the 256-message block at 0x5400.
        /// </summary>
        struct TSaveData3
        {
            public ushort CANTxArray;
            public int CANTxArrayBytesLength;
            public int CANTxArrayWordsLength;
            public TCANTxMessage[] CANTx;
            public ushort CANTxMessageBytesLength;
            public int CANTxMessageWordsLength;
            public ushort CANTxCount;
            public ushort CANTxMessageOffsetID;
            public ushort CANTxMessageOffsetData0;
            public ushort CANTxMessageOffsetData1;
            public ushort CANTxMessageOffsetData2;
            public ushort CANTxMessageOffsetData3;
            public ushort CANTxMessageOffsetDelay;
            public ushort CANTxMessageOffsetDataLength;
            public ushort CANTxMessageOffsetIDExtended;

            public ushort CANTxMessageOffsetIDNew;
            public ushort CANTxMessageOffsetLengthDelay;
        }
    }
}
