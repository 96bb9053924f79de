/*
 * Talks to a device over a serial port using byte frames: a start byte, a length byte, a command
 * letter, a little-endian 16-bit address, a payload and an 8-bit additive checksum. The frame
 * builders read payload bytes from RAMArray and hand the frame to SendMessage, which reopens the
 * port from vPortName if needed and updates connection state. UART_TimeLoopInterfaceProcess is the
 * periodic entry point and steps four state machines in a fixed order: auto-connect, ping, receive
 * timeout and receive drain. Auto-connect walks the available port names, asks each for its 4-byte
 * device code and accepts the port once DeviceCode equals VALID_DEVICE_CODE. While connected, a
 * ping countdown that sends and received bytes keep re-arming triggers a device-code read, and the
 * port is closed if PingAnswerTimeout runs out. These machines share AutoConnectStatus,
 * DeviceConnected, the ping counters and StatUART.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Windows.Forms;
using System.IO.Ports;

namespace HEXMiner
{
	public partial class HEXMinerMain : Form
	{
		/// <summary>
		/// Every request frame built below starts with START_BYTE, and the command byte is one of
		/// these ASCII letters; the builders here use only R, W and B.
		/// </summary>
		const byte START_BYTE = (byte)'S';
		const byte COMMAND_READ = (byte)'R';
		const byte COMMAND_WRITE = (byte)'W';
		const byte COMMAND_BIT = (byte)'B';
		const byte COMMAND_FIRST = (byte)'F';
		const byte COMMAND_LIST1 = (byte)'D';
		const byte COMMAND_LIST2 = (byte)'E';
		const byte COMMAND_LIST3 = (byte)'G';
		const byte COMMAND_LIST4 = (byte)'H';
		const byte COMMAND_ERR_TIME1 = (byte)'A';
		const byte COMMAND_ERR_TIME2 = (byte)'C';
		const byte COMMAND_ERR_TIME3 = (byte)'I';
		const byte COMMAND_ERR_TIME4 = (byte)'J';
		const byte COMMAND_E1 = (byte)'K';
		const byte COMMAND_E2 = (byte)'L';
		const byte COMMAND_E3 = (byte)'M';
		const byte COMMAND_E4 = (byte)'N';

		/// <summary>
		/// These are the receive parser states held in StatUART; ReceiveUARTTimeout forces StatUART
		/// back to STAT_IDLE when a frame stalls.
		/// </summary>
		const byte STAT_IDLE = 0;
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

		/// <summary>
		/// Packs four ASCII characters with 'C' in the top byte and 'U' in the lowest, giving
		/// 0x43414E55; the AUTO_WAIT step compares DeviceCode to this value.
		/// </summary>
		const uint VALID_DEVICE_CODE = ('C' << 24) + ('A' << 16) + ('N' << 8) + 'U';
		const int UART_IN_TIMEOUT = 20;
		/// <summary>
		/// PING_TIMEOUT and AUTO_WAIT_ANSWER_TIMEOUT are counted in calls of
		/// UART_TimeLoopInterfaceProcess, not in milliseconds. The second one limits both the ping
		/// answer wait and the auto-connect answer wait.
		/// </summary>
		const ushort PING_TIMEOUT = 40;
		const int AUTO_WAIT_ANSWER_TIMEOUT = 10;
		const int AUTO_CONNECT_TIMEOUT = 150;

		/// <summary>
		/// AutoConnectStatus normally moves IDLE to START to ASK to WAIT to CONNECTED, and falls
		/// back to START or IDLE on failure.
		/// </summary>
		const int AUTO_IDLE = 0;
		const int AUTO_START = 1;
		const int AUTO_ASK = 2;
		const int AUTO_WAIT = 3;
		const int AUTO_CONNECTED = 4;

		const int FAST_TRACE_LIST_COUNT = 256;

		const int DEBUG_BUFFER_LENGTH = 0x00010000;

		public const byte STAT_NEW_WORK = 1;
		public const byte STAT_WAITING = 2;
		public const byte STAT_CLR_BUFF = 3;
		public const byte STAT_STOP_REQ = 4;
		public const byte STAT_NEW_WORK_CLEAR_OLD = 5;

		/// <summary>
		/// AutoConnectTimeout counts down once per tick while cAutoConnect is checked;
		/// AutoConnectWaitTimeout bounds the AUTO_WAIT step.
		/// </summary>
		int AutoConnectStatus;
		int AutoConnectTimeout;
		int AutoConnectWaitTimeout;

		const int RW_MAX_LENGTH = 255;
		const int RW_NO_ANSWER_TIMEOUT = 6;
		const int RW_RESEND_TRIES = 3;

		/// <summary>
		/// PortNameIndex is the position in PortNames of the port being tried during a scan; it is
		/// reset to 0 each time the scan restarts from AUTO_IDLE.
		/// </summary>
		int PortNameIndex;

		/// <summary>
		/// Uses the same byte layout that AUTO_WAIT decodes for the window caption, with the top
		/// byte first; this value reads as 1.0.0.3.
		/// </summary>
		const uint VERSION = (1 << 24) | (0 << 16) | (0 << 8) | 3;

		const string DEFAULT_ERASER_POOL = "BTCGuild Stratum";
		const bool USE_MY_SHA256_ALGORITHM = true;
		const uint STARTUP_NONCE = 0;
		const uint GOOD_NONCE = 0xEAB3560D;

		const int PROTOCOL_ICARUS = 0;
		const int PROTOCOL_KLONDIKE = 1;
		const int PROTOCOL_AVALON = 2;
		const int PROTOCOL_DEFAULT = PROTOCOL_AVALON;

		const int HASH_CLOCK = 152;
		const int XCLKIN = 32;
		const int HASH_CLOCK_X2 = 304;
		const int CLOCK_R_VALUE = 32;
		const int CLOCK_N_VALUE = 304;
		const int CLOCK_LOW_CFG = 0x00030017;
		const int CLOCK_HIGH_CFG = 0x00000170;
		const int DETECT_DELAY_COUNT = 109980;
		const int LAST_AVALON_DISPLAY_TIMEOUT = 10;
		const int FOUND_NONCE_DISPLAY_TIMEOUT = 10;

		/// <summary>
		/// TimeoutUART is a per-tick countdown for the receive parser; zero means disarmed. CS is a
		/// running checksum byte.
		/// </summary>
		int TimeoutUART;
		byte CS;

		byte CntDataUART;
		byte CntrUART = 0;
		byte CommandUART;
		ushort AddressUART;
		ushort CntrBytesUART;
		ushort CntBytesUART;

		// Fast send read
		int FastTraceMessagesCount = 0;
		int FastTraceCountErrorMessages = 0;

		int FastTracePosition = 0;

		TAddresses ADR = new TAddresses();

		private ComboBox vSerialBaudRate;
		private Label lSerial;
		private ComboBox vSerialPortName;
		private ListBox listBoxInfo;
		private ComboBox vPool;
		private Label lPool;
		private LinkLabel linkPool;
		private ComboBox vUserName;
		private Label lUserName;
		private ComboBox vPassword;
		private Label lPassword;
		private TabControl tabMain;
		private TabPage tabMiner;
		private TabPage tabDebugInfo;
		private Button bStart;
		private GroupBox gPoolSettings;
		private Button bStop;
		private System.Windows.Forms.Timer timer;
		private System.ComponentModel.BackgroundWorker MiningWorker;
		private Button bConnect;
		private ListBox vDebugInfo;
		private TabPage tabUtils;
		private Button bEndianFlip32Bit;
		private Label lUtilOutput;
		private TextBox vUtilOutput;
		private Label lUtilInput;
		private TextBox vUtilInput;
		private Button bReverseBytes;
		private Button bHash;
		private Button bCalcMidState;
		private TextBox vDoubleHash;
		private Label lDoubleHash;
		private TextBox vHashInput;
		private TextBox vMidState;
		private Label lMidState;
		private TextBox vHashOutput;
		private Label lHashInput;
		private Button bHashFromMidState;
		private Label lHashOutput;
		private NumericUpDown vTimeout;
		private Label lTimeout;
		private Label lsec;
		private Label vICAIndex;
		private GroupBox groupBox1;
		private GroupBox gSerialProtocol;
		private Label lProtocol;
		private ComboBox vProtocol;
		private TabPage tabAvalon;
		private ComboBox vPortName;
		private Label lASerialPort;
		private Button bAConnect;
		private Button bGetHashClock;
		private Button bSetHashClock;
		private Label lHashClock;
		private NumericUpDown vHashClock;
		private NumericUpDown vSendWords;
		private Label lSendWords;
		private Button bReadSendWords;
		private Button bWriteSendWords;
		private NumericUpDown vClockCFGL;
		private NumericUpDown vClockCFGH;
		private Label lClockCFG;
		private Button bReadClockCFG;
		private Button bWriteClockCFG;
		private CheckBox vXCLKIN;
		private Button bReadXCLKIN;
		private NumericUpDown vSerialPortBaud;
		private Label lSerialPortBaud;
		private NumericUpDown vSerialBufferSize;
		private Label lSerialBufferSize;
		private Label UARTOutLabel;
		private Label lUartIn;
		private CheckBox UartOutUpdate;
		private CheckBox UartInLabelUpdate;
		private Label lStatus;
		private CheckBox cAutoConnect;
		private CheckBox cNoConnectTimeout;
		private NumericUpDown vSerialPortBuffer;
		private Label lSerialPortBuff;
		private TextBox vError;
		private Label lLastError;
		private NumericUpDown vCSBad;
		private Label lCSBad;
		private NumericUpDown vVersion;
		private Label lVersion;
		private NumericUpDown vDeviceCode;
		private Label lDeviceCode;
		private Button bReadVersion;
		private Button bWriteVersion;
		private Button bReadDeviceCode;
		private Button bWriteDeviceCode;
		public CheckBox cNoConnectAtStartup;
		private Button bReadLastNonce;
		private Button bWriteLastNonce;
		private Label lLastNonce;
		private NumericUpDown vLastNonce;
		private CheckBox vFlagSendWork;
		private Button bReadAVADataFlags;
		private CheckBox vFlagSendTestWork;
		private Label lMhs;
		private NumericUpDown vHashClockAsic;
		private CheckBox vBuck;
		private Label lPWMDuty;
		private Button bReadPWMDuty;
		private Button bWritePWMDuty;
		private NumericUpDown vPWMDuty;
		private Label lPWMPeriod;
		private Button bReadPWMPeriod;
		private Button bWritePWMPeriod;
		private NumericUpDown vPWMPeriod;
		private Button bReadBuck;
		private Label lLastVoltage;
		private Button bReadLastVoltage;
		private Button bWriteLastVoltage;
		private NumericUpDown vLastVoltage;
		private Button bReadMinVoltage;
		private Button bWriteMinVoltage;
		private NumericUpDown vMinVoltage;
		private Button bReadMaxDutyCoef;
		private Button bWriteMaxDutyCoef;
		private NumericUpDown vMaxDutyCoef;
		private Button bReadMinDutyCoef;
		private Button bWriteMinDutyCoef;
		private NumericUpDown vMinDutyCoef;
		private Label lMinVoltage;
		private Label lMaxDutyCoef;
		private Label lMinDutyCoef;
		private Button bReadMeasureCoef;
		private Button bWriteMeasureCoef;
		private NumericUpDown vMeasureCoef;
		private Label lMeasureCoef;
		private Button bReadRefVoltage;
		private Button bWriteRefVoltage;
		private NumericUpDown vRefVoltage;
		private Label lRefVoltage;
		private Button bReadFinestTimeout;
		private Button bWriteFinestTimeout;
		private NumericUpDown vFinestTimeout;
		private Label lFinestTimeout;
		private Button bReadFinestDiff;
		private Button bWriteFinestDiff;
		private NumericUpDown vFinestDiff;
		private Label lFinestDiff;
		private NumericUpDown vChipCount;
		private Label lChipCount;
		private Label lpieces;
		private CheckBox vTrackVoltage;
		private CheckBox vFineDecrease;
		private CheckBox vFineIncrease;
		private Button bReadBuckFlags;
		private GroupBox groupBoxStratumConverter;
		private CheckBox vAutoStartStratum;
		private Button bStartStratum;
		private Label lStratumConverterOptions;
		private ComboBox vStratumConverterOptions;
		private Label vAvalonVoltage;
		private NumericUpDown vVoltageSet;
		private Label lVoltage;
		private Label lVoltageVolts;
		private Button bReadRCON;
		private Button bWriteRCON;
		private NumericUpDown vRCON;
		private Label lRCON;
		private CheckBox vUseQueueBuffer;
		private CheckBox vProcessTestSerialPort;
		private CheckBox vAvalonProtocolOnly;
		private CheckBox vDisplayDebug;
		private Label lDebugAvalon;
		private Button bClear;
		private Label vResetSerial;
		private Label vSerialNumber;
		private NumericUpDown vStartDelay;
		private Button bStartAll;
		private Button bStopAll;
		private Label lsec4;
		private Label lAllFound;
		private CheckBox vUseGlobalStatistics;
		private TextBox listBoxInfoHeader;
		private CheckBox vFlagSendTestInitWork;
		private CheckBox vBitfury;
		private Label lMidStateWords;
		private NumericUpDown vMidStateH;
		private Label lMidStateH;
		private NumericUpDown vMidStateG;
		private Label lMidStateG;
		private NumericUpDown vMidStateF;
		private Label lMidStateF;
		private NumericUpDown vMidStateE;
		private Label lMidStateE;
		private NumericUpDown vMidStateD;
		private Label lMidStateD;
		private NumericUpDown vMidStateC;
		private Label lMidStateC;
		private NumericUpDown vMidStateB;
		private Label lMidStateB;
		private NumericUpDown vMidStateA;
		private Label lMidStateA;
		private ComboBox vFillData;
		private Button bFillData;
		private Label lMerkle;
		private NumericUpDown vMerkle3Nonce;
		private Label lMerkle3;
		private NumericUpDown vMerkle2;
		private Label lMerkle2;
		private NumericUpDown vMerkle1;
		private Label lMerkle1;
		private NumericUpDown vMerkle0;
		private Label lMerkle0;
		private Label lMidState3;
		private NumericUpDown vMidState3A;
		private Label lMidState3A;
		private NumericUpDown vMidState3B;
		private Label lMidState3B;
		private NumericUpDown vMidState3C;
		private Label lMidState3C;
		private NumericUpDown vMidState3D;
		private Label lMidState3D;
		private NumericUpDown vMidState3E;
		private Label lMidState3E;
		private NumericUpDown vMidState3F;
		private Label lMidState3F;
		private NumericUpDown vMidState3G;
		private Label lMidState3G;
		private NumericUpDown vMidState3H;
		private Label lMidState3H;
		private CheckBox vFlagDebugBreak;
		private TabPage tabDebug;
		private Label vWorkAnswerStatus;
		private Label lMin;
		private NumericUpDown vAutoResetTimeout;
		private CheckBox vAutoReset;
		private Label lAutoResetCounter;

		/// <summary>
		/// The baud list is fixed; replacing the items drops any earlier selection.
		/// </summary>
		private void UartGUI_ComboBoxBaudFill(ComboBox comboBox)
		{
			comboBox.Items.Clear();
			comboBox.Items.AddRange(new object[] { 9600, 19200, 38400, 57600, 115200 });
		}

		/// <summary>
		/// Lists only the ports present at the moment of the call; the list is not refreshed when
		/// ports appear or disappear later.
		/// </summary>
		private void UartGUI_ComboBoxPortNameFill(ComboBox comboBox)
		{
			comboBox.Items.Clear();
			comboBox.Items.AddRange(SerialPort.GetPortNames());
		}

		/// <summary>
		/// The timeout step runs before the drain step. A frame that stalled long enough is
		/// therefore reset to idle before this tick's bytes are parsed.
		/// </summary>
		private void UART_TimeLoopInterfaceProcess(SerialPort serialPort)
		{
			AutoConnectStateMachine(serialPort);
			PingDeviceStateMachine(serialPort);
			ReceiveUARTTimeout();
			ReceiveUARTProcessStateMachine(serialPort);
		}

		/// <summary>
		/// The counter only decrements while it is positive, so the reset to STAT_IDLE happens
		/// once, on the 1-to-0 step, and not on every idle tick.
		/// </summary>
		private void ReceiveUARTTimeout()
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
		/// Fills the first eight bytes as S, 1, 'R', address low, address high, count low, count
		/// high, checksum. The checksum is the byte sum modulo 256; for address 0x0010 and count 4
		/// it is 0x53+0x01+0x52+0x10+0x04 = 0xBA. The whole buff array is what gets sent.
		/// </summary>
		public byte[] ReadRequestArrayPrepare(int address, int dataCount)
		{
			byte[] buff = new byte[10];
			int i = 0;
			byte data = 0;
			byte cs = 0;

			data = START_BYTE;
			buff[i++] = data;
			cs = data;

			// For reads the length byte is fixed at 1; the requested count travels in the two
			// bytes after the address.
			data = 1;
			buff[i++] = data;
			cs += data;

			data = COMMAND_READ;
			buff[i++] = data;
			cs += data;

			data = (byte)address;
			buff[i++] = data;
			cs += data;

			data = (byte)(address >> 8);
			buff[i++] = data;
			cs += data;

			data = (byte)dataCount;
			buff[i++] = data;
			cs += data;

			data = (byte)(dataCount >> 8);
			buff[i++] = data;
			cs += data;

			buff[i++] = cs;

			return buff;
		}

		/// <summary>
		/// dataCount is a number of 16-bit words. The frame is S, count, 'W', address low, address
		/// high, 2*dataCount bytes copied from RAMArray at the address, and the checksum, for
		/// 6+2*dataCount bytes. For address 0x0021 and dataCount 2 it sends RAMArray[0x20..0x23] in
		/// a 10-byte frame. The count byte keeps only the low 8 bits of dataCount.
		/// </summary>
		public byte[] WriteRequestArrayPrepare(int address, int dataCount)
		{
			byte[] buff = new byte[3 * 2 + dataCount * 2];
			int i = 0;
			byte data = 0;
			byte cs = 0;

			// Masking with 0xFFFE makes the address even and drops bits above 15. RAMArray bytes
			// are therefore taken from a word boundary, and the address bytes match the copied
			// data.
			address &= 0xFFFE;

			// Header
			data = START_BYTE;
			buff[i++] = data;
			cs = data;

			// Data count
			data = (byte)dataCount;
			buff[i++] = data;
			cs += data;

			// Command
			data = COMMAND_WRITE;
			buff[i++] = data;
			cs += data;

			// Address
			data = (byte)address;
			buff[i++] = data;
			cs += data;

			data = (byte)(address >> 8);
			buff[i++] = data;
			cs += data;

			// Data
			int addr = address;
			// Each word contributes two bytes in RAMArray order, and each byte is added to the
			// checksum.
			for (int j = 0; j < (dataCount); j++)
			{
				data = RAMArray[addr++];
				buff[i++] = data;
				cs += data;
				data = RAMArray[addr++];
				buff[i++] = data;
				cs += data;
			}

			// CS
			buff[i++] = cs;

			return buff;
		}

		/// <summary>
		/// Builds S, 1, 'B', address low, address high, bitPos, bit value, checksum. The bit value
		/// is 0x80 if that bit is set in the local RAMArray word and 0x00 if it is clear. The
		/// device is sent the current local value of one bit instead of a whole word.
		/// </summary>
		private byte[] WriteBitRequestArrayPrepare(ushort address, byte bitPos)
		{
			byte[] buff = new byte[3 * 2 + 2 + 2 + 2];
			int i = 0;
			byte data = 0;
			byte cs = 0;

			// Header
			data = START_BYTE;
			buff[i++] = data;
			cs = data;

			// Data count
			data = 1;
			buff[i++] = data;
			cs += data;

			// Command
			data = COMMAND_BIT;
			buff[i++] = data;
			cs += data;

			// Address
			data = (byte)address;
			buff[i++] = data;
			cs += data;

			data = (byte)(address >> 8);
			buff[i++] = data;
			cs += data;

			// bit pos
			data = bitPos;
			buff[i++] = data;
			cs += data;

			// bit Data
			if ((BitConverter.ToUInt16(RAMArray, address) & (1 << bitPos)) > 0)
				data = 0x80;
			else
				data = 0x00;
			buff[i++] = data;
			cs += data;

			// CS
			buff[i++] = cs;

			return buff;
		}

		/// <summary>
		/// Going through SendMessage means the port may be reopened, the ping countdown postponed
		/// and the bytes shown in the debug label.
		/// </summary>
		public void ReadRequestSend(SerialPort serialPort, int address, int dataCount)
		{
			byte[] buff = ReadRequestArrayPrepare(address, dataCount);
			SendMessage(serialPort, buff, 0, buff.Length);
		}

		public void WriteRequestSend(SerialPort serialPort, int address, int dataCount)
		{
			byte[] buff = WriteRequestArrayPrepare(address, dataCount);
			SendMessage(serialPort, buff, 0, buff.Length);
		}

		private void WriteBitRequestSend(SerialPort serialPort, ushort address, byte bitPos)
		{
			byte[] buff = WriteBitRequestArrayPrepare(address, bitPos);
			SendMessage(serialPort, buff, 0, buff.Length);
		}

		/// <summary>
		/// Writes straight to the port, with none of SendMessage's reopening, ping handling or
		/// exception catching, so a closed port makes Write throw to the caller.
		/// </summary>
		private void WriteBitRequestSendDirect(SerialPort serialPort, ushort address, byte bitPos)
		{
			byte[] buff = WriteBitRequestArrayPrepare(address, bitPos);
			serialPort.Write(buff, 0, buff.Length);
		}

		/// <summary>
		/// Sends a frame. If the port is closed it is first reopened from the name typed in
		/// vPortName. A write failure closes the port and resets the connection state. A successful
		/// write on an idle auto-connect starts a device-code check.
		/// </summary>
		private void SendMessage(SerialPort serialPort, byte[] message, int startIndex, int count)
		{
			// The countdown is only pushed back if it is already armed (above zero). A send never
			// arms pinging by itself, and while traffic flows it postpones the next ping.
			if(PingDeviceTimeout > 0)
				PingDeviceTimeout = PING_TIMEOUT;

			bool openError = false;

			if(!serialPort.IsOpen)
			{
				// Reopening only happens for names of the form "COM" plus at least one more
				// character, whose suffix parses as a byte (0..255), such as "COM3" or "COM12".
				if(vPortName.Text.Length>=4&&(vPortName.Text.Substring(0,3)=="COM"))
				{
					if(byte.TryParse(vPortName.Text.Substring(3), out PortName))
					{
						serialPort.PortName="COM"+PortName.ToString();
						serialPort.ReadBufferSize=(int)vSerialBufferSize.Value;
						serialPort.BaudRate=(int) vSerialPortBaud.Value;
						try
						{
							serialPort.Close();
							serialPort.Open();
						}
						catch
						{
							openError=true;
						}
					}
				}
			}

			if (serialPort.IsOpen && openError==false)
			{
				try
				{
					serialPort.Write(message, 0, count);
					// Writes a hex dump of the sent bytes, such as "53 01 52 ", into the debug
					// label.
					if (UartOutUpdate.Checked) // debug info
					{
						UARTOutLabel.Text = "";
						for (int i = 0; i < count; i++)
						{
							UARTOutLabel.Text += message[i].ToString("X2") + " ";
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
						// "COM0" marks a port whose Close threw; the check after the write
						// excludes that name from starting auto-connect.
						serialPort.PortName="COM0";
					}
					lStatus.Text = "Serial Port Closed";
					bAConnect.Text = "Connect";
					AutoConnectStatus = AUTO_IDLE;
					DeviceConnected = false;

				}
				// Once a send succeeds on a real port while auto-connect is idle, the code enables
				// auto-connect and jumps straight to AUTO_ASK. The already open port is then
				// verified without scanning.
				if(serialPort.IsOpen&&serialPort.PortName!="COM0")
				{
					if(AutoConnectStatus==AUTO_IDLE)
					{
						cAutoConnect.Checked=true;
						AutoConnectStatus = AUTO_ASK;
					}
				}
			}
		}

		/// <summary>
		/// True when the received block [AddressUART, AddressUART+CntBytesUART) fully covers
		/// [address, address+length). For example, AddressUART 0x10 with 8 bytes covers address
		/// 0x12 with length 4, since 0x10&lt;=0x12 and 0x18&gt;=0x16.
		/// </summary>
		private bool CheckAddressReceivedDataWholeRange(ushort address, int length)
		{
			bool result = false;
			if ((AddressUART <= address) && (AddressUART + CntBytesUART >= address + length))
				result = true;
			return result;
		}

		/// <summary>
		/// True when the two ranges overlap by at least one byte. The strict comparisons exclude
		/// ranges that merely touch: a block 0x10..0x17 and address 0x18 give 0x18&gt;0x18 as
		/// false.
		/// </summary>
		private bool CheckAddressReceivedDataInside(ushort address, int length)
		{
			bool result = false;
			if ((AddressUART < address + length) && (AddressUART + CntBytesUART > address))
				result = true;
			return result;
		}

		/// <summary>
		/// AutoConnectProcess runs before the countdown check, so at least one step is taken. When
		/// AutoConnectTimeout is already zero and cNoConnectTimeout is clear, auto-connect turns
		/// itself off after that single step.
		/// </summary>
		private void AutoConnectStateMachine(SerialPort serialPort)
		{
			if (cAutoConnect.Checked) // process autconnect
			{
				AutoConnectProcess(serialPort, vPortName);
				if (AutoConnectTimeout > 0)
				{
					AutoConnectTimeout--;
				}

				if (AutoConnectTimeout == 0)
				{
					if (cNoConnectTimeout.Checked == false)
					{
						cAutoConnect.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// Pinging only runs when auto-connect is off or told to ignore its timeout, and only after
		/// a connection. When the countdown steps from 1 to 0, a device-code read is sent and the
		/// answer timer is armed. A received byte re-arms the countdown in the drain step. The
		/// answer timer counts down regardless, and reaching zero disconnects.
		/// </summary>
		private void PingDeviceStateMachine(SerialPort serialPort)
		{
			if ((cAutoConnect.Checked == false) || (cNoConnectTimeout.Checked == true))
			{
				if (DeviceConnected == true) // process pingdevice
				{
					if (PingDeviceTimeout > 0)
					{
						PingDeviceTimeout--;
						if (PingDeviceTimeout == 0) // ask device
						{
							PingAnswerTimeout = AUTO_WAIT_ANSWER_TIMEOUT;
							ReadRequestSend(serialPort, ADR.DeviceCode, 4);
						}
					}
				}
			}

			if (PingAnswerTimeout > 0)
			{
				PingAnswerTimeout--;
				if (PingAnswerTimeout == 0) // ping timeout
				{
					DisconnectTheDevice(serialPort);
				}
			}
		}

		/// <summary>
		/// Returns auto-connect to AUTO_IDLE, so if cAutoConnect is still checked the next tick
		/// closes nothing and starts a fresh scan. A failing Close marks the port name "COM0".
		/// </summary>
		void DisconnectTheDevice(SerialPort serialPort)
		{
			try
			{
				serialPort.Close();
			}
			catch
			{
				serialPort.PortName = "COM0";
			}
			lStatus.Text = "Serial Port Closed";
			bAConnect.Text = "Connect";
			AutoConnectStatus = AUTO_IDLE;
			this.Text = stringFormCaption + " - Device Disconnected";
			DeviceConnected = false;
		}


		private void AutoConnectProcess(SerialPort serial, ComboBox portName)
		{
			switch (AutoConnectStatus)
			{
				// Closes any open port, relists the ports and starts at index 0. With no ports it
				// stays idle and retries on the next tick. Version and DeviceCode are zeroed so
				// stale values cannot look valid.
				case AUTO_IDLE:
					if (serial.IsOpen)
					{
						DisconnectTheDevice(serial);
					}
					PortNames = SerialPort.GetPortNames();
					vPortName.Items.Clear();
					if (PortNames.Length > 0)
					{
						bAConnect.Text = "Connecting";
						this.Text = stringFormCaption + " Device Searching...";
						PortNameIndex = 0;
						AutoConnectStatus = AUTO_START;

						vPortName.Items.AddRange(PortNames);

						Version = 0x00000000;
						DeviceCode = 0x00000000;
					}
					break;
				// Running past the last name returns to AUTO_IDLE, which relists the ports. A port
				// that fails to open is skipped by advancing the index.
				case AUTO_START:
					if (PortNameIndex >= PortNames.Length)
					{
						AutoConnectStatus = AUTO_IDLE;
					}
					else
					{
						if (serial.IsOpen)
						{
							try
							{
								serial.Close();
							}
							catch
							{
							}
						}

						serial.PortName = PortNames[PortNameIndex];
						// portName's items were filled from the same PortNames array in AUTO_IDLE,
						// so the same index selects the matching entry.
						portName.Text = portName.Items[PortNameIndex].ToString();
						portName.SelectedIndex = PortNameIndex;

						if (serial.IsOpen == false)
						{
							serial.ReadBufferSize = (int)vSerialBufferSize.Value;
							try
							{
								serial.Open();
							}
							catch
							{
							}
							if (serial.IsOpen)
							{
								AutoConnectStatus = AUTO_ASK;
							}
							else
							{
								PortNameIndex++;
							}
						}
						else
						{
							PortNameIndex++;
						}
					}
					break;
				// Asks for the 4-byte device code and clears DeviceCode first, so only a reply
				// arriving after this request can satisfy AUTO_WAIT. A closed port sends the
				// machine back to AUTO_START.
				case AUTO_ASK:
					if (serial.IsOpen)
					{
						ReadRequestSend(serial, ADR.DeviceCode, 4);
						AutoConnectStatus = AUTO_WAIT;
						AutoConnectWaitTimeout = AUTO_WAIT_ANSWER_TIMEOUT;
						DeviceCode = 0x00000000;
					}
					else
					{
						AutoConnectStatus = AUTO_START;
					}
					break;
				// With the wait set to 10, the counter steps from 10 down to 0 across ten ticks,
				// and the tick after that gives up. On failure the scan moves to the next port, or
				// stops entirely if cNoConnectAtStartup is checked.
				case AUTO_WAIT:
					if (DeviceCode == VALID_DEVICE_CODE)
					{
						SetAddressing();
						AutoConnectStatus = AUTO_CONNECTED;
						this.Text = stringFormCaption + " - Device ver." + ((Version >> 24)).ToString() + "." +
							((Version >> 16) & 0xFF).ToString() + "." +
							((Version >> 8) & 0xFF).ToString() + "." +
							((Version >> 0) & 0xFF).ToString() +
							" Connected";
						bAConnect.Text = "Disconnect";
					}
					else
					{
						if (AutoConnectWaitTimeout > 0)
						{
							AutoConnectWaitTimeout--;
						}
						else
						{
							if (cNoConnectAtStartup.Checked == false)
							{
								AutoConnectStatus = AUTO_START;
								PortNameIndex++;
							}
							else
							{
								AutoConnectStatus = AUTO_IDLE;
								AutoConnectWaitTimeout = 0;
							}
						}
					}
					break;
				// This state is repeated every tick while cAutoConnect stays checked. Setting
				// DeviceConnected here is what allows PingDeviceStateMachine to start pinging.
				case AUTO_CONNECTED:
					AutoConnectTimeout = 0;
					if (cNoConnectTimeout.Checked == false)
					{
						cAutoConnect.Checked = false;
					}
					DeviceConnected = true;
					break;
				default:
					AutoConnectStatus = AUTO_IDLE;
					break;
			}
		}

		/// <summary>
		/// Shows the current input buffer size, then loops while BytesToRead is positive. Each pass
		/// re-arms the ping countdown and hands over to ReceiveUARTProcess. The loop ends only when
		/// BytesToRead reports zero or throws, and a throw also disconnects the device.
		/// </summary>
		private void ReceiveUARTProcessStateMachine(SerialPort serialPort)
		{
			if (serialPort.IsOpen)
			{
				try
				{
					vSerialPortBuffer.Value = serialPort.BytesToRead;
				}
				catch
				{
					DisconnectTheDevice(serialPort);
				}

				int bytes = 1;
				while (bytes > 0)
				{
					try
					{
						bytes = serialPort.BytesToRead;
					}
					catch
					{
						bytes = 0;
						DisconnectTheDevice(serialPort);
					}
					if (bytes > 0)
					{
						PingDeviceTimeout = PING_TIMEOUT;
						ReceiveUARTProcess(serialPort);
					}
				}
			}
		}
	
	}
}
