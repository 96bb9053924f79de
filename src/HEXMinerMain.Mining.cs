/*
 * Runs a desktop window that drives mining boards over serial ports, a CPU mining background
 * worker, and a chunked read/write request engine on a test serial port. The form's timer tick is
 * the central loop: on each tick it advances the worker's state machine, polls the Icarus and
 * Klondike boards, runs Avalon processing, drains debug text, services the test port, and counts
 * down the automatic stop/restart. Boards are kept in three arrays chosen by the protocol selected
 * at connect time, and a port name identifies its board; the connect button connects an unknown
 * port and disconnects a known one. The worker thread reports through ReportProgress and a
 * lock-protected string array that the timer drains onto the list boxes. A read or write transfer
 * is described by an address and a remaining length; the Process methods send it in capped chunks
 * with timeouts and resends, and RWRequestProcessedCheck moves it forward when an answer covers
 * the chunk.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;

namespace HEXMiner
{
    public partial class HEXMinerMain : Form
    {
        //++++++++++++++++++++++++++++++++++++
        //SIMULATOR CODE - BEGIN
        //++++++++++++++++++++++++++++++++++++

        private byte PortName = 1;
        private string[] PortNames = new string[0];

        private uint DeviceCode = 0;
        private uint Version = 0;
        private UInt16 PingDeviceTimeout = 0;
        private int PingAnswerTimeout = 0;
        private Boolean DeviceConnected = false;

        Boolean DataHighPos;
        byte StatUART;
        byte[] ReceiveUARTBuffer = new byte[512];

        /// <summary>
        /// One byte per 16-bit address, 65536 entries, so any UInt16 address indexes it;
        /// TryDisconnectBoard stores the stop status here before sending the write frame for that
        /// address.
        /// </summary>
        private byte[] RAMArray = new byte[65536];

        /// <summary>
        /// Tell RWRequestProcessedCheck which kind of answer arrived; the timer tick clears both
        /// after it handles a received read/write command, so each lasts at most one tick there.
        /// </summary>
        private Boolean ReceivedWriteMessage = false;
        private Boolean ReceivedReadMessage = false;

        private int FastTraceDelay = 0;
        private int FastTraceDataCount = 0;
        private byte[] FastTraceID = new byte[4];
        private byte[] FastTraceData = new byte[8];
        private Boolean FlFastTraceTime2Bytes = false;
        private Boolean FlFastTraceTime3Bytes = false;
        private Boolean FlFastTraceTime4Bytes = false;
        private Boolean FlFastTracePositionUsed = false;
        private byte FastTraceDataMask = 0;
        private Boolean FlFastTraceReceiving = false;
        private Boolean FlFastTraceIDChange = false;

        private Boolean FlErrorMessage = false;
        private Boolean FlErrorMessageE1 = false;
        private Boolean Fl0x30Messages = false;

        /// <summary>
        /// Raised by receive handling and consumed by the timer tick, which resets each one to
        /// false once it has acted on it.
        /// </summary>
        private Boolean FlFastTraceCommandReceived = false;
        private Boolean FlRWCommandReceived = false;

        private byte[] DebugUartBuffer = new byte[DEBUG_BUFFER_LENGTH];
        private int DebugBufferPosition = 0;
        private int DebugLastStartBytePosition = 0;

        /// <summary>
        /// A transfer is pending while its remaining length is above zero; zero is the idle state
        /// that WriteRequest and both Process methods test for.
        /// </summary>
        private int ReadRequestAddress = 0;
        private int WriteRequestAddress = 0;
        private int ReadRequestLength = 0;
        private int WriteRequestLength = 0;

        /// <summary>
        /// True from the moment a chunk is sent until RWRequestProcessedCheck sees an answer that
        /// covers it; while true, the Process methods only count timeout ticks.
        /// </summary>
        private Boolean ReadRequestAnswerWaiting = false;
        private Boolean WriteRequestAnswerWaiting = false;

        /// <summary>
        /// Tries and timeouts are counted in calls of the Process methods, which the timer tick
        /// makes once per tick. For writes, WriteRequest is the only place shown that resets the
        /// tries, so they add up over every chunk of one transfer.
        /// </summary>
        private int ReadRequestTries = 0;
        private int WriteRequestTries = 0;
        private int ReadRequestAnswerTimeout = 0;
        private int WriteRequestAnswerTimeout = 0;
        /// <summary>
        /// Size of the chunk most recently sent, after the cap to RW_MAX_LENGTH;
        /// RWRequestProcessedCheck advances the address and the remaining length by this amount.
        /// </summary>
        private int ReadRequestLengthLast = 0;
        private int WriteRequestLengthLast = 0;

        /// <summary>
        /// Stores a new write transfer and sends its first chunk at once. Callers must check the
        /// result, because a false return means the earlier transfer is still running and the new
        /// address and length were dropped.
        /// </summary>
        public Boolean WriteRequest(System.IO.Ports.SerialPort serialPort, int address, int length)
        {
            Boolean flRes = false;
            // Accepts a new write only while no write is pending. On refusal it returns false and
            // the previous write state is kept.
            if (WriteRequestLength == 0)
            {
                WriteRequestAddress = address;
                WriteRequestLength = length;
                WriteRequestTries = 0;
                WriteRequestAnswerWaiting = false;
                WriteRequestAnswerTimeout = 0;

                // AnswerWaiting was just cleared, so this call takes the new-request branch and
                // sends the first chunk immediately instead of counting a timeout.
                WriteRequestProcess(serialPort);
                flRes = true;
            }

            return flRes;
        }

        /// <summary>
        /// Makes one step of the read transfer per call: it sends the next chunk when nothing is
        /// awaited, or counts one tick towards the answer timeout. Example, if RW_RESEND_TRIES were
        /// 3: one first send, resends after the 1st, 2nd and 3rd timeouts, and on the 4th timeout
        /// tries becomes 4 &gt; 3 and the transfer is abandoned, so four sends in all.
        /// </summary>
        public void ReadRequestProcess(System.IO.Ports.SerialPort serialPort)
        {
            if (ReadRequestLength > 0)
            {
                Boolean flNewRequest = false;

                // A good answer is registered only by RWRequestProcessedCheck clearing
                // ReadRequestAnswerWaiting; until then this branch just counts ticks.
                if (ReadRequestAnswerWaiting)
                {
                    ReadRequestAnswerTimeout++;
                    if (ReadRequestAnswerTimeout >= RW_NO_ANSWER_TIMEOUT)
                    {
                        ReadRequestTries++;
                        if (ReadRequestTries > RW_RESEND_TRIES)
                        {
                            //DEVICE NOT ANSWERED
                            ReadRequestLength = 0;
                            // Setting the length to zero drops the rest of the transfer, so later
                            // calls do nothing until a new request is stored.
                            MessageBox.Show("Read Request Failed.", "Error");
                        }
                        else
                        {
                            // The address has not moved, so the same chunk is sent again.
                            flNewRequest = true;
                        }
                    }
                }
                else
                {
                    flNewRequest = true;
                }

                if (flNewRequest)
                {
                    // The chunk is the remaining length capped at RW_MAX_LENGTH; if the cap were
                    // 64 and 150 units remained, three chunks of 64, 64 and 22 would go out as
                    // each one is answered.
                    ReadRequestLengthLast = ReadRequestLength;

                    if (ReadRequestLengthLast > RW_MAX_LENGTH)
                    {
                        ReadRequestLengthLast = RW_MAX_LENGTH;
                    }

                    ReadRequestSend(serialPort,
                        ReadRequestAddress,
                        ReadRequestLengthLast);

                    // The timeout restarts on every send, so each chunk and each resend gets the
                    // full RW_NO_ANSWER_TIMEOUT window.
                    ReadRequestAnswerTimeout = 0;
                    ReadRequestAnswerWaiting = true;
                }
            }
        }

        /// <summary>
        /// Same stepping as ReadRequestProcess, applied to the write state; WriteRequest also calls
        /// it directly to send the first chunk.
        /// </summary>
        public void WriteRequestProcess(System.IO.Ports.SerialPort serialPort)
        {
            if (WriteRequestLength > 0)
            {
                Boolean flNewRequest = false;

                if (WriteRequestAnswerWaiting)
                {
                    WriteRequestAnswerTimeout++;
                    if (WriteRequestAnswerTimeout >= RW_NO_ANSWER_TIMEOUT)
                    {
                        WriteRequestTries++;
                        if (WriteRequestTries > RW_RESEND_TRIES)
                        {
                            //DEVICE NOT ANSWERED
                            WriteRequestLength = 0;
                            MessageBox.Show("Write Request Failed.", "Error");
                        }
                        else
                        {
                            flNewRequest = true;
                        }
                    }
                }
                else
                {
                    flNewRequest = true;
                }

                if (flNewRequest)
                {
                    WriteRequestLengthLast = WriteRequestLength;

                    if (WriteRequestLengthLast > RW_MAX_LENGTH)
                    {
                        WriteRequestLengthLast = RW_MAX_LENGTH;
                    }

                    WriteRequestSend(serialPort,
                        WriteRequestAddress,
                        WriteRequestLengthLast);

                    WriteRequestAnswerTimeout = 0;
                    WriteRequestAnswerWaiting = true;
                }
            }
        }

        /// <summary>
        /// Called once per timer tick for the test port. Read and write state are kept apart, so
        /// one read and one write can be in progress at the same time.
        /// </summary>
        public void RWRequest_RWProcess(System.IO.Ports.SerialPort serialPort) 
        {
            ReadRequestProcess(serialPort);
            WriteRequestProcess(serialPort);
        }

        /// <summary>
        /// Advances a transfer after an answer arrives. When both message flags are set, only the
        /// write side is handled, because of the else-if.
        /// </summary>
        public void RWRequestProcessedCheck()
        {
            if (this.ReceivedWriteMessage)
            {
                //WRITE REQUEST
                if (WriteRequestLength > 0)
                {
                    // The address is cast to UInt16, so a value above 65535 wraps into the 64K
                    // space that RAMArray covers.
                    if (CheckAddressReceivedDataInside((UInt16)WriteRequestAddress, WriteRequestLength))
                    {
                        WriteRequestAnswerWaiting = false;
                        // Each length unit spans two address steps; example: address 0x100 with a
                        // 64-unit chunk moves on to 0x180.
                        WriteRequestAddress = WriteRequestAddress + WriteRequestLengthLast * 2;
                        WriteRequestLength = WriteRequestLength - WriteRequestLengthLast;
                        // Clamping keeps zero as the only idle value that the Process methods test
                        // for.
                        if (WriteRequestLength < 0)
                        {
                            WriteRequestLength = 0;
                        }
                    }
                }
            }
            else if (this.ReceivedReadMessage)
            {
                if (ReadRequestLength > 0)
                {
                    if (CheckAddressReceivedDataInside((UInt16)ReadRequestAddress, ReadRequestLengthLast))
                    {
                        ReadRequestAnswerWaiting = false;
                        ReadRequestAddress = ReadRequestAddress + ReadRequestLengthLast * 2;
                        ReadRequestLength = ReadRequestLength - ReadRequestLengthLast;
                        if (ReadRequestLength < 0)
                        {
                            ReadRequestLength = 0;
                        }
                    }
                }
            }
        }
        
        //++++++++++++++++++++++++++++++++++++
        //SIMULATOR CODE - END
        //++++++++++++++++++++++++++++++++++++

        //++++++++++++++++++++++++++++++++++++
        //AUTOMINER CODE - BEGIN
        //++++++++++++++++++++++++++++++++++++
        private SerialPort serialPortAvalonTest = new SerialPort();
        System.String stringFormCaption="";
        static Version ApplicationVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        System.String stringApplicationVersion = "ver." + ApplicationVersion.Major.ToString()
            + "." + ApplicationVersion.Minor.ToString()
            + "." + ApplicationVersion.Build.ToString()
            + "." + ApplicationVersion.Revision.ToString();

        /// <summary>
        /// -1 means no Avalon is current. TryConnectBoard sets it to the newest Avalon index, and
        /// any Avalon disconnect resets it, because removal shifts the later indices down.
        /// </summary>
        private int LastAvalonIndex = -1;

        /// <summary>
        /// State for MainMiningProcess; bStart_Click and MiningWorker_RunWorkerCompleted also set
        /// it.
        /// </summary>
        private EMiningStatus MiningStatus = EMiningStatus.Idle;

        string winpath = System.Environment.GetEnvironmentVariable("windir");

        /// <summary>
        /// Folder of the running executable; the form load starts the stratum converter from here.
        /// </summary>
        string path = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
        /// <summary>
        /// Both are counted in timer ticks. AutoResetCounter counts down to an automatic stop, and
        /// AutoRestartCounter then counts down to the restart.
        /// </summary>
        int AutoResetCounter = 0;
        int AutoRestartCounter = 0;

        /// <summary>
        /// Shared by the worker thread, which appends, and the UI timer, which drains; every access
        /// shown goes through lock(this).
        /// </summary>
        public string[] BackgroundWorkerDebugInfo = new string[0];

        /// <summary>
        /// ICA, Klondike and Avalon all hold Icarus objects; the protocol selected at connect time
        /// decides which array, and so which processing, a port's board gets.
        /// </summary>
        private Icarus[] ICA = new Icarus[0];
        /// <summary>
        /// Used only to test whether a port can be opened before a board object is made for it.
        /// </summary>
        private SerialPort serialForICAManagement = new SerialPort();

        private Icarus[] Klondike = new Icarus[0];

        private byte [] AvalonMidState = new byte[32];
        private byte [] AvalonMerkle = new byte[12];
        private byte [] AvalonPrecalc = new byte[24];
        private byte [] AvalonNonces = new byte[64];
        private Icarus[] Avalon = new Icarus[0];
        private string[] PreviousDataWatch = new string[0];
        private Boolean FlagErasePreviousData = false;
        private int LastAvalonDisplayDelay = 0;
        private int FoundNonceDisplayDelay = 0;
        private Boolean[] ListBoxInfoUpdated = new Boolean[0];

        private Boolean UseNonceCheck = false;
        /// <summary>
        /// When false, the form load detaches the utility, Avalon and debug tabs from the window.
        /// </summary>
        private Boolean FlConfiguration = false;
        string iniFilePath = "HEXMiner.ini";

        private System.ComponentModel.IContainer components = null;

        public HEXMinerMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The voltage limit is applied after iniLoad, so a stored value above the limit for the
        /// selected chip family is lowered to it, and then the control's maximum is set to the same
        /// limit.
        /// </summary>
        private void HEXMinerMain_Load(object sender, EventArgs e)
        {
            FillListBoxInfoHeader();

            vPassword.Text = "1";
            // Preset pool choices; the combo box text can still be edited, and that text is what
            // gets passed to the miners.
            vPool.Items.Add("http://localhost:8332");
            vPool.Items.Add("http://btcguild.com:8332");
            vPool.Items.Add("http://mining.eligius.st:8337");

            vStratumConverterOptions.Items.Add("-o eu-stratum.btcguild.com -p 3333");
            vStratumConverterOptions.Items.Add("-o stratum.mining.eligius.st -p 3334");

            iniLoad();

            if (vBitfury.Checked)
            {
                if (vVoltageSet.Value > MAX_VOLTAGE_BITFURY)
                {
                    vVoltageSet.Value = MAX_VOLTAGE_BITFURY;
                }
                vVoltageSet.Maximum = MAX_VOLTAGE_BITFURY;
            }
            else
            {
                if (vVoltageSet.Value > MAX_VOLTAGE_AVALON)
                {
                    vVoltageSet.Value = MAX_VOLTAGE_AVALON;
                }
                vVoltageSet.Maximum = MAX_VOLTAGE_AVALON;
            }

            if (vAutoStartStratum.Checked)
            {
                // Starts the converter executable from the application folder with the option text
                // as its arguments; no handle to the process is kept.
                System.Diagnostics.Process.Start(path + "\\mining_proxy.exe", vStratumConverterOptions.Text);
            }

            stringFormCaption = "HEX Miner " + stringApplicationVersion;
            this.Text = stringFormCaption;

            SetAddressing();

            UartGUI_ComboBoxBaudFill(vSerialBaudRate);

            // Setting a tab's Parent to null removes it from the tab control without disposing it.
            if (!FlConfiguration)
            {
                tabUtils.Parent = null;
                tabAvalon.Parent = null;
                tabDebugInfo.Parent = null;
                cAutoConnect.Checked = false;
            }
            else
            {
                tabMain.SelectedTab = tabMiner;
            }

            // Startup auto-connect always ends up as the inverse of the no-connect checkbox.
            if (cNoConnectAtStartup.Checked)
            {
                cAutoConnect.Checked = false;
            }
            else
            {
                cAutoConnect.Checked = true;
            }
        }

        //CONTROLS

        private void bStart_Click(object sender, EventArgs e)
        {
            // Only requests a start; MainMiningProcess launches the worker on a later timer tick.
            MiningStatus = EMiningStatus.Start;
        }

        private void vSerialPortName_DropDown(object sender, EventArgs e)
        {
            // The port list is rebuilt each time the dropdown opens, so ports added since the last
            // opening appear.
            UartGUI_ComboBoxPortNameFill(vSerialPortName);
        }

        //FORM STATUS PROCESS
        private void timer_Tick(object sender, EventArgs e)
        {
            // With Avalon-only checked, the CPU worker state machine and Icarus/Klondike polling
            // are skipped entirely, so the MiningStatus set by bStart_Click is not acted on.
            if (!vAvalonProtocolOnly.Checked)
            {
                MainMiningProcess();
                IcarusMiningProcess();
                KlondikeMiningProcess();
            }

            // Chooses between the queued and the plain Avalon processing each tick; the checkbox
            // can be switched while running.
            if (vUseQueueBuffer.Checked)
            {
                AvalonQueuedMiningProcess();
            }
            else
            {
                AvalonMiningProcess();
            }

            if (vDisplayDebug.Checked)
            {
                DisplayBackgroundDebug();
            }
            
            if (vProcessTestSerialPort.Checked)
            {                
                // Incoming bytes are handled before the request engine runs, so an answer received
                // on this tick is seen before timeouts are counted.
                UART_TimeLoopInterfaceProcess(serialPortAvalonTest);
                RWRequest_RWProcess(serialPortAvalonTest);

                // The read answer is processed first, then both message flags are cleared, so the
                // next command starts with neither set.
                if (FlRWCommandReceived)
                {
                    FlRWCommandReceived = false;
                    if (ReceivedReadMessage)
                    {
                        ReceivedUARTReadAnswerProcess();
                    }
                    if (ReceivedWriteMessage)
                    {
                    }
                    ReceivedReadMessage = false;
                    ReceivedWriteMessage = false;
                }

                if (FlFastTraceCommandReceived)
                {
                    FlFastTraceCommandReceived = false;
                }
            }
            
            // Three phases: a restart countdown runs first, then the reset countdown, and
            // otherwise the reset countdown is armed. Example: 30 minutes with a 100 ms interval
            // gives 30*60*1000/100 = 18000 ticks before all boards stop, and 10 ticks later they
            // start again.
            if (vAutoReset.Checked)
            {
                if (AutoRestartCounter > 0)
                {
                    AutoRestartCounter--;
                    if (AutoRestartCounter == 0)
                    {
                        bStartAll_Click(sender, new EventArgs());
                    }
                }
                else if (AutoResetCounter > 0)
                {
                    AutoResetCounter--;
                    if (AutoResetCounter == 0)
                    {
                        bStopAll_Click(sender, new EventArgs());
                        AutoRestartCounter = 10;
                    }
                }
                else
                {
                    // The countdown is armed only while at least one Avalon board is connected.
                    if (Avalon.Length > 0)
                    {
                        AutoResetCounter = (int)vAutoResetTimeout.Value * 60 * 1000 / timer.Interval;
                    }
                }
            }
        }

        /// <summary>
        /// Writes each line from the board's GetDebugInfo to both list boxes, prefixed with the
        /// device label and array index, such as "ICA[0] | ".
        /// </summary>
        private void DisplayIcarusDebug(Icarus icarus, int index, string device)
        {
            string[] newdata = icarus.GetDebugInfo();
            foreach (string item in newdata)
            {
                vDebugInfo.Items.Add(device + "[" + index.ToString() + "] | " + item);
                listBoxInfo.Items.Add(device + "[" + index.ToString() + "] | " + item);
            }
        }

        /// <summary>
        /// Drains the worker's queued messages each tick they are enabled; messages pile up in the
        /// queue while the debug display is off.
        /// </summary>
        private void DisplayBackgroundDebug()
        {
            string[] newdata = BackgroundWorkerGetDebugInfo();
            foreach (string item in newdata)
            {
                vDebugInfo.Items.Add("Background | " + item);
                listBoxInfo.Items.Add("Background | " + item);
            }
        }

        /// <summary>
        /// Hands over the queued background messages and empties the queue. The copy and the resize
        /// are done under the same lock as the worker thread's appends.
        /// </summary>
        public string[] BackgroundWorkerGetDebugInfo()
        {
            string[] ret;
            lock (this)
            {
                ret = (string[])BackgroundWorkerDebugInfo.Clone();
                Array.Resize(ref BackgroundWorkerDebugInfo, 0);
            }

            return ret;
        }

        /// <summary>
        /// Each append grows the array by one under the same lock as the drain; Array.Resize makes
        /// a new array and copies the old items into it, and each line gets a local timestamp.
        /// </summary>
        private void BackgroundWorkerAddDebugInfo(string message)
        {
            lock (this)
            {
                Array.Resize(ref BackgroundWorkerDebugInfo, BackgroundWorkerDebugInfo.Length + 1);
                BackgroundWorkerDebugInfo[BackgroundWorkerDebugInfo.Length - 1] = DateTime.Now.ToString() + " | " + message;
            }
        }

        /// <summary>
        /// Per tick and per Icarus board: show its debug lines, advance the work timeout while
        /// busy, ask the pool for new work when idle, then check for a returned nonce.
        /// </summary>
        private void IcarusMiningProcess()
        {
            for (int i = 0; i < ICA.Length; i++)
            {
                DisplayIcarusDebug(ICA[i], i, "ICA");

                if (ICA[i].IsBusy)
                {
                    ICA[i].WorkTimeoutProcess();
                }                

                if (!ICA[i].IsBusy)
                {
                    // Credentials and pool are joined with backquotes, the same format
                    // MiningWorker_DoWork hands to Pool.
                    if (ICA[i].JsonGetWorkFromPool(vUserName.Text + "`" +
                        vPassword.Text + "`" +
                        vPool.Text, 0))
                    {
                        // On new work the info list is cleared and refilled with this board's
                        // counters, so with several boards only the last one to fetch work stays
                        // on screen.
                        ClearListBoxInfo();
                        listBoxInfo.Items.Add("SharesAccepted[" + i.ToString() + "]: " + ICA[i].SharesAccepted.ToString());
                        listBoxInfo.Items.Add("SharesFound[" + i.ToString() + "]: " + ICA[i].FoundShares.ToString());
                        listBoxInfo.Items.Add("Data[" + i.ToString() + "]: " + Utils.ToString(ICA[i].JsonWork.Data));
                        listBoxInfo.Items.Add("DataIcarus[" + i.ToString() + "]: " + Utils.ToString(ICA[i].JsonWork.DataIcarus));
                        listBoxInfo.Items.Add("LastFoundNonce[" + i.ToString() + "]: " + ICA[i].LastFoundNonce.ToString("X8"));

                        // Marking the board busy and zeroing WorkingTime begins the timeout that
                        // WorkTimeoutProcess checks on the following ticks.
                        ICA[i].IsBusy = true;
                        ICA[i].WorkingTime = 0;
                    }
                }

                if (ICA[i].CheckReceivedNonce())
                {
                    listBoxInfo.Items.Add("LastFoundNonce[" + i.ToString() + "]: " + ICA[i].LastFoundNonce.ToString("X8"));
                }
            }
        }

        /// <summary>
        /// Looks the port name up in the Avalon, ICA and Klondike arrays in that order. Each loop
        /// runs even after an earlier match, so a name found in a later array overrides the earlier
        /// result; when nothing matches, Type is NotAssigned and Index is -1.
        /// </summary>
        private BoardTypeIndex CheckAssignedBoard(string portname)
        {
            BoardTypeIndex ret = new BoardTypeIndex();
            int i = -1;
            ret.Index = i;
            ret.Type = BoardType.NotAssigned;

            for (i = 0; i < Avalon.Length; i++)
            {
                if (Avalon[i].serial.PortName == portname)
                {
                    ret.Index = i;
                    ret.Type = BoardType.Avalon;
                    break;
                }
            }

            for (i = 0; i < ICA.Length; i++)
            {
                if (ICA[i].serial.PortName == portname)
                {
                    ret.Index = i;
                    ret.Type = BoardType.Icarus;
                    break;
                }
            }

            for (i = 0; i < Klondike.Length; i++)
            {
                if (Klondike[i].serial.PortName == portname)
                {
                    ret.Index = i;
                    ret.Type = BoardType.Klondike;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Tests the port by opening and closing it, then adds a board object to the array for the
        /// selected protocol and shows its settings. A baud rate of 0, which is what a failed parse
        /// gives, becomes 115200.
        /// </summary>
        private void TryConnectBoard(string portname, int baudrate)
        {
            int newindex;
            if (baudrate == 0) baudrate = 115200;

            Boolean flDenied = false;
            try
            {
                serialForICAManagement.PortName = portname;
                if (serialForICAManagement.IsOpen)
                {
                    serialForICAManagement.Close();
                }
                serialForICAManagement.Open();
            }
            catch (Exception e)
            {
                vDebugInfo.Items.Add("Port Test Open | " + e.Message);
                flDenied = true;
            }
            finally
            {
                // The close in finally runs whether or not the open worked, so the port is not
                // held by the test afterwards.
                try
                {
                    serialForICAManagement.Close();
                }
                catch (Exception e)
                {
                    vDebugInfo.Items.Add("Port Close After Test | " + e.Message);
                }
            }

            if (flDenied)
            {
                bConnect.Text = "Denied";
                bConnect.Enabled = false;
                vICAIndex.Text = "";
            }
            else
            {
                if (vProtocol.SelectedIndex < 0)
                {
                    // With no protocol selected, Avalon is used and also shown as selected.
                    vProtocol.SelectedIndex = PROTOCOL_AVALON;
                }

                bConnect.Enabled = true;
                bConnect.Text = "Stop";

                if (vProtocol.SelectedIndex == PROTOCOL_ICARUS)
                {
                    newindex = ICA.Length;
                    Array.Resize(ref ICA, newindex + 1);
                    ICA[newindex] = new Icarus(portname, baudrate);
                    // The timeout box holds seconds and is stored times ten, e.g. 2.5 becomes 25.
                    ICA[newindex].WorkingTimeout = (int)(vTimeout.Value * 10);

                    this.vSerialBaudRate.Text = ICA[newindex].serial.BaudRate.ToString();
                    this.vSerialPortName.Text = ICA[newindex].serial.PortName.ToString();
                    this.vICAIndex.Text = "ICA[" + newindex.ToString() + "]";
                }
                else if (vProtocol.SelectedIndex == PROTOCOL_KLONDIKE)
                {
                    newindex = Klondike.Length;
                    Array.Resize(ref Klondike, newindex + 1);
                    Klondike[newindex] = new Icarus(portname, baudrate);
                    Klondike[newindex].HashClock = (int)vHashClockAsic.Value;
                    // 2^32 divided by HashClock×10^6 and by ASICCount, cut to an int before the
                    // ×10. Example: HashClock 300 and 10 chips give 1.43, cut to 1, so 10; the
                    // Avalon formula below gives 14 for the same inputs.
                    Klondike[newindex].WorkingTimeout = (int)((Math.Pow(2, 32) / Klondike[newindex].HashClock / 1000000 / Klondike[newindex].ASICCount)) * 10;
                    vTimeout.Value = (decimal)Klondike[newindex].WorkingTimeout / 10;

                    this.vSerialBaudRate.Text = Klondike[newindex].serial.BaudRate.ToString();
                    this.vSerialPortName.Text = Klondike[newindex].serial.PortName.ToString();
                    this.vICAIndex.Text = "Klondike[" + newindex.ToString() + "]";
                }
                else if (vProtocol.SelectedIndex == PROTOCOL_AVALON)
                {
                    newindex = Avalon.Length;
                    Array.Resize(ref Avalon, newindex + 1);
                    Avalon[newindex] = new Icarus(portname, baudrate);
                    Avalon[newindex].HashClock = (int)vHashClockAsic.Value;
                    Avalon[newindex].ASICCount = (int)vChipCount.Value;
                    // Integer math with the multiply first; 32 chips halve the value and 8 double
                    // it. The chip count must be non-zero, because integer division by zero throws
                    // here.
                    Avalon[newindex].ReceivedShareTimeout = Avalon[newindex].ReceivedShareTimeout * 16 / Avalon[newindex].ASICCount;
                    // Multiplying by 10 before the divisions keeps one decimal:
                    // 42949672960/300/10^6/10 = 14.3, stored as 14 and shown as 1.4 in the timeout
                    // box.
                    Avalon[newindex].WorkingTimeout = (int)((Math.Pow(2, 32) * 10) / Avalon[newindex].HashClock / 1000000 / Avalon[newindex].ASICCount);
                    Avalon[newindex].VoltageSet = vVoltageSet.Value;
                    vTimeout.Value = (decimal)Avalon[newindex].WorkingTimeout / 10;

                    this.vSerialBaudRate.Text = Avalon[newindex].serial.BaudRate.ToString();
                    this.vSerialPortName.Text = Avalon[newindex].serial.PortName.ToString();
                    this.vICAIndex.Text = "Avalon[" + newindex.ToString() + "]";

                    LastAvalonIndex = newindex;

                    // Right after connecting, a read of 2 units at the AVA_WorkAnswer.Serial
                    // address is sent to the new board.
                    Avalon[newindex].IcarusSend(ReadRequestArrayPrepare(ADR.AVA_WorkAnswer.Serial, 2));
                }
            }
        }

        /// <summary>
        /// Closes the board's port, clears its state, then removes it by shifting later entries
        /// down one place and shrinking the array. The removal runs even if closing throws, and
        /// every later board's index drops by one.
        /// </summary>
        private void TryDisconnectBoard(BoardTypeIndex board)
        {
            int i = board.Index;
            bConnect.Enabled = true;
            bConnect.Text = "Start";
            if (board.Type == BoardType.Icarus)
            {
                try
                {
                    ICA[i].serial.Close();
                    ICA[i].IsBusy = false;
                    ICA[i].JsonPool = null;
                    ICA[i].JsonWork = null;
                    ICA[i] = null;
                }
                catch (Exception ex)
                {
                    vDebugInfo.Items.Add("ICA Close ERROR | " + ex.Message);
                }

                for (int j = i; j < ICA.Length - 1; j++)
                {
                    ICA[j] = ICA[j + 1];
                }
                Array.Resize(ref ICA, ICA.Length - 1);
                vICAIndex.Text = "";
            }
            else if (board.Type == BoardType.Klondike)
            {
                try
                {
                    Klondike[i].serial.Close();
                    Klondike[i].IsBusy = false;
                    Klondike[i].JsonPool = null;
                    Klondike[i].JsonWork = null;
                    Klondike[i] = null;
                }
                catch (Exception ex)
                {
                    vDebugInfo.Items.Add("Klondike Close ERROR | " + ex.Message);
                }

                for (int j = i; j < Klondike.Length - 1; j++)
                {
                    Klondike[j] = Klondike[j + 1];
                }
                Array.Resize(ref Klondike, Klondike.Length - 1);
                vICAIndex.Text = "";
            }
            else if (board.Type == BoardType.Avalon)
            {
                try
                {
                    // The stop value is stored in RAMArray at the status address, and a one-unit
                    // write frame for that address is sent twice.
                    this.RAMArray[this.ADR.AVA_WorkQueue.Status] = STAT_STOP_REQ;
                    Avalon[i].IcarusSend(WriteRequestArrayPrepare(this.ADR.AVA_WorkQueue.Status, 1));

                    Avalon[i].IcarusSend(WriteRequestArrayPrepare(this.ADR.AVA_WorkQueue.Status, 1));
                    // Spins until the driver reports the output buffer empty, so the frames have
                    // left before the port is closed.
                    do
                    {
                    } while (Avalon[i].serial.BytesToWrite > 0);

                    Avalon[i].serial.Close();
                    Avalon[i].IsBusy = false;
                    Avalon[i].JsonPool = null;
                    Avalon[i].JsonWork = null;
                    Avalon[i] = null;
                }
                catch (Exception ex)
                {
                    vDebugInfo.Items.Add("Avalon Close ERROR | " + ex.Message);
                }

                for (int j = i; j < Avalon.Length - 1; j++)
                {
                    Avalon[j] = Avalon[j + 1];
                }
                Array.Resize(ref Avalon, Avalon.Length - 1);
                vICAIndex.Text = "";
                // Indices have shifted, so no Avalon stays marked as current.
                this.LastAvalonIndex = -1;
            }
        }

        /// <summary>
        /// Toggles the board on the port named in the text box: unknown ports are written to the
        /// ini data and connected, known ones are disconnected.
        /// </summary>
        private void bConnect_Click(object sender, EventArgs e)
        {
            int baudrate = 115200;
            BoardTypeIndex board;
            string portname = "";

            // On a failed parse TryParse sets baudrate to 0, which TryConnectBoard turns into
            // 115200.
            int.TryParse(this.vSerialBaudRate.Text, out baudrate);
            portname = this.vSerialPortName.Text;

            board = CheckAssignedBoard(portname);
            if (board.Type == BoardType.NotAssigned)
            {
                CheckAddDataToIniFile();
                TryConnectBoard(portname, baudrate);
            }
            else
            {
                TryDisconnectBoard(board);
                
            }
        }
        //++++++++++++++++++++++++++++++++++++
        //AUTOMINER CODE - END
        //++++++++++++++++++++++++++++++++++++
        private void MainMiningProcess()
        {
            // Each tick moves the worker state machine one step. Idle sends a cancel to a running
            // worker on every tick until it stops; Start launches it, or waits in
            // RequestStartWhenProcessing if it is still busy; both Process and
            // RequestStartWhenProcessing go back to Idle once the worker has finished, with no
            // relaunch.
            switch (MiningStatus)
            {
                case EMiningStatus.Idle:
                    {
                        if (MiningWorker.IsBusy)
                        {
                            MiningWorker.CancelAsync();
                        }
                        break;
                    }
                case EMiningStatus.Start:
                    {
                        if (!MiningWorker.IsBusy)
                        {
                            MiningWorker.RunWorkerAsync(vUserName.Text + "`" + vPassword.Text + "`" + vPool.Text);
                            MiningStatus = EMiningStatus.Process;
                        }
                        else
                        {
                            MiningStatus = EMiningStatus.RequestStartWhenProcessing;
                        }
                        break;
                    }
                case EMiningStatus.Process:
                    {
                        if (!MiningWorker.IsBusy)
                        {
                            MiningStatus = EMiningStatus.Idle;
                        }
                        break;
                    }
                case EMiningStatus.RequestStartWhenProcessing:
                    {
                        if (!MiningWorker.IsBusy)
                        {
                            MiningStatus = EMiningStatus.Idle;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs on the worker thread until a cancel is requested or an exception ends it. Each pass
        /// scans WorkSize = 4096 nonces from the current one, sends any found share to the pool,
        /// and sends progress codes plus text to the UI.
        /// </summary>
        private void MiningWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Pool pool = null;
            Work work = null;

            DateTime dateTimeLastSpeedReport = DateTime.Now;
            int sharesFound = 0;
            int sharesAccepted = 0;
            uint nonce = 0;
            long dataAgeMax = 100000000;
            uint WorkSize = 1 << 12;

            try
            {                
                MiningWorker.ReportProgress((int)EMiningWorkerStatus.SelectPool);

                pool = new Pool(e.Argument.ToString());

                MiningWorker.ReportProgress((int)EMiningWorkerStatus.RequestWorkPool, pool.Url.ToString());
                MiningWorker.ReportProgress((int)EMiningWorkerStatus.RequestWorkUser, pool.User);
                MiningWorker.ReportProgress((int)EMiningWorkerStatus.RequestWorkPass, pool.Password);

                while (true)
                {
                    if (MiningWorker.CancellationPending) break;

                    // New work is fetched at the start, after each found share (which sets work to
                    // null), and when the data's Age passes dataAgeMax.
                    if ((work == null) || (work.Age > dataAgeMax))
                    {
                        work = pool.GetWorkForIcarusMidstate(false);

                        this.BackgroundWorkerAddDebugInfo("My Algorithm Used");
                        if (pool.FLAG_USE_DEBUG_REPLY)
                        {
                            // Only when the pool flag is set, the nonce restarts from the 32-bit
                            // value at byte offset 76 of work.Data; otherwise the scan goes on
                            // from the previous nonce.
                            nonce = System.BitConverter.ToUInt32(work.Data, 76);
                        }
                        this.BackgroundWorkerAddDebugInfo("newNonce: " + Utils.ToString(nonce));
                        this.BackgroundWorkerAddDebugInfo("newData: " + Utils.ToString(work.Data));
                    }

                    // The nonce is passed by ref, so the next pass resumes where this scan
                    // stopped.
                    Boolean flagFoundShare = work.FindShareFromMidState(ref nonce, WorkSize, false);

                    if (flagFoundShare)
                    {
                        sharesFound++;
                        this.BackgroundWorkerAddDebugInfo("foundData: " + Utils.ToString(work.Current));
                        this.BackgroundWorkerAddDebugInfo("foundNonce: " + Utils.ToString(nonce));

                        MiningWorker.ReportProgress((int)EMiningWorkerStatus.FoundShareInput, Utils.ToString(work.Current));
                        MiningWorker.ReportProgress((int)EMiningWorkerStatus.FoundShareNonce, Utils.ToString(nonce));
                        this.BackgroundWorkerAddDebugInfo("foundHash: " + Utils.ToString(work.SecondHash));
                        MiningWorker.ReportProgress((int)EMiningWorkerStatus.FoundShareHash, Utils.ToString(work.SecondHash));

                        if (pool.SendShareReadyToSend(work.Data))
                        {
                            MiningWorker.ReportProgress((int)EMiningWorkerStatus.FoundShareAccepted);
                            sharesAccepted++;
                        }
                        else
                        {
                            MiningWorker.ReportProgress((int)EMiningWorkerStatus.FoundShareRejected);
                        }

                        this.BackgroundWorkerAddDebugInfo("SendShareRequest: " + pool.SendShareRequestString);
                        this.BackgroundWorkerAddDebugInfo("SendShareAnswer: " + pool.SendShareAnswerString);

                        work = null;
                    }
                    else
                    {
                        MiningWorker.ReportProgress((int)EMiningWorkerStatus.PrintCurrentData, Utils.ToString(work.Data));
                        string nonceTop = Utils.ToString(nonce);
                        string nonceBottom = Utils.ToString(uint.MaxValue);
                        // Share of the 32-bit nonce range covered; nonce 0x80000000 shows 50.00%.
                        double noncePerc = ((double)nonce / uint.MaxValue) * 100;
                        MiningWorker.ReportProgress((int)EMiningWorkerStatus.PrintString,
                            "Nonce: " + nonceTop + "/" + nonceBottom + " " + noncePerc.ToString("F2") + "%");

                        TimeSpan timeSpent = DateTime.Now - dateTimeLastSpeedReport;

                        MiningWorker.ReportProgress(
                            (int)EMiningWorkerStatus.PrintString,
                            "Difficulty: " + work._difficulty);
                        MiningWorker.ReportProgress(
                            (int)EMiningWorkerStatus.PrintString,
                            "Speed: " + (int)(WorkSize / 1000 / timeSpent.TotalSeconds) + "Kh/s");
                        MiningWorker.ReportProgress(
                            (int)EMiningWorkerStatus.PrintString,
                            "SharesFound: " + sharesFound);
                        MiningWorker.ReportProgress(
                            (int)EMiningWorkerStatus.PrintString,
                            "SharesAccepted: " + sharesAccepted);
                        // The three empty lines pad the status block that PrintCurrentData clears
                        // and rewrites on every pass.
                        MiningWorker.ReportProgress(
                            (int)EMiningWorkerStatus.PrintString,
                            "");
                        MiningWorker.ReportProgress(
                            (int)EMiningWorkerStatus.PrintString,
                            "");
                        MiningWorker.ReportProgress(
                            (int)EMiningWorkerStatus.PrintString,
                            "");

                        dateTimeLastSpeedReport = DateTime.Now;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception object itself is passed as UserState; the progress handler turns
                // it into text by string concatenation.
                MiningWorker.ReportProgress((int)EMiningWorkerStatus.Exception, ex);
            }
        }

        /// <summary>
        /// Whether the worker was cancelled or stopped by an exception, the state returns to Idle
        /// so Start can launch it again.
        /// </summary>
        private void MiningWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            listBoxInfo.Items.Add("");
            listBoxInfo.Items.Add("Hit 'Start' to try again...");
            MiningStatus = EMiningStatus.Idle;
        }

        private void ClearListBoxInfo()
        {
            listBoxInfo.Items.Clear();
        }

        /// <summary>
        /// The progress number carries an EMiningWorkerStatus code, not a percentage. SelectPool,
        /// FoundShareInput and PrintCurrentData clear the list and so begin a new block, and
        /// NewData is ignored.
        /// </summary>
        private void MiningWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch ((EMiningWorkerStatus)e.ProgressPercentage)
            {
                case EMiningWorkerStatus.Exception:
                    listBoxInfo.Items.Add("");
                    listBoxInfo.Items.Add("ERROR: " + e.UserState);
                    break;
                case EMiningWorkerStatus.SelectPool:
                    ClearListBoxInfo();
                    listBoxInfo.Items.Add("Chose a Mining Pool, Username and Password.");
                    break;
                case EMiningWorkerStatus.RequestWorkPool:
                    listBoxInfo.Items.Add("Requesting Work from Pool...");
                    listBoxInfo.Items.Add("Server URL: " + e.UserState);
                    break;
                case EMiningWorkerStatus.RequestWorkUser:
                    listBoxInfo.Items.Add("User: " + e.UserState);
                    break;
                case EMiningWorkerStatus.RequestWorkPass:
                    listBoxInfo.Items.Add("Password: " + e.UserState);
                    break;
                case EMiningWorkerStatus.FoundShareInput:
                    ClearListBoxInfo();
                    listBoxInfo.Items.Add("*** Found Valid Share ***");
                    listBoxInfo.Items.Add("Share: " + e.UserState);
                    break;
                case EMiningWorkerStatus.FoundShareNonce:
                    listBoxInfo.Items.Add("Nonce: " + e.UserState);
                    break;
                case EMiningWorkerStatus.FoundShareHash:
                    listBoxInfo.Items.Add("Hash: " + e.UserState);
                    break;
                case EMiningWorkerStatus.FoundShareAccepted:
                    listBoxInfo.Items.Add("Server accepted the Share!");
                    listBoxInfo.Items.Add("Hit 'Enter' to continue...");
                    break;
                case EMiningWorkerStatus.FoundShareRejected:
                    listBoxInfo.Items.Add("Server declined the Share!");
                    listBoxInfo.Items.Add("Hit 'Enter' to continue...");
                    break;
                case EMiningWorkerStatus.PrintCurrentData:
                    ClearListBoxInfo();
                    listBoxInfo.Items.Add("Data: " + e.UserState);
                    break;
                case EMiningWorkerStatus.PrintString:
                    listBoxInfo.Items.Add(e.UserState);
                    break;
                case EMiningWorkerStatus.NewData:
                    break;
            }
        }
    }
}
