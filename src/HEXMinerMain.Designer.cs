namespace HEXMiner
{
    partial class HEXMinerMain
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HEXMinerMain));
            this.vSerialBaudRate = new System.Windows.Forms.ComboBox();
            this.lSerial = new System.Windows.Forms.Label();
            this.vSerialPortName = new System.Windows.Forms.ComboBox();
            this.listBoxInfo = new System.Windows.Forms.ListBox();
            this.vPool = new System.Windows.Forms.ComboBox();
            this.lPool = new System.Windows.Forms.Label();
            this.linkPool = new System.Windows.Forms.LinkLabel();
            this.vUserName = new System.Windows.Forms.ComboBox();
            this.lUserName = new System.Windows.Forms.Label();
            this.vPassword = new System.Windows.Forms.ComboBox();
            this.lPassword = new System.Windows.Forms.Label();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabMiner = new System.Windows.Forms.TabPage();
            this.listBoxInfoHeader = new System.Windows.Forms.TextBox();
            this.bClear = new System.Windows.Forms.Button();
            this.groupBoxStratumConverter = new System.Windows.Forms.GroupBox();
            this.vStratumConverterOptions = new System.Windows.Forms.ComboBox();
            this.lStratumConverterOptions = new System.Windows.Forms.Label();
            this.vAutoStartStratum = new System.Windows.Forms.CheckBox();
            this.bStartStratum = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.bStart = new System.Windows.Forms.Button();
            this.bStop = new System.Windows.Forms.Button();
            this.gSerialProtocol = new System.Windows.Forms.GroupBox();
            this.vBitfury = new System.Windows.Forms.CheckBox();
            this.vUseGlobalStatistics = new System.Windows.Forms.CheckBox();
            this.lsec4 = new System.Windows.Forms.Label();
            this.lAllFound = new System.Windows.Forms.Label();
            this.vStartDelay = new System.Windows.Forms.NumericUpDown();
            this.bStartAll = new System.Windows.Forms.Button();
            this.bStopAll = new System.Windows.Forms.Button();
            this.vSerialNumber = new System.Windows.Forms.Label();
            this.vResetSerial = new System.Windows.Forms.Label();
            this.lDebugAvalon = new System.Windows.Forms.Label();
            this.vAvalonProtocolOnly = new System.Windows.Forms.CheckBox();
            this.vUseQueueBuffer = new System.Windows.Forms.CheckBox();
            this.vVoltageSet = new System.Windows.Forms.NumericUpDown();
            this.lVoltage = new System.Windows.Forms.Label();
            this.lVoltageVolts = new System.Windows.Forms.Label();
            this.vAvalonVoltage = new System.Windows.Forms.Label();
            this.vChipCount = new System.Windows.Forms.NumericUpDown();
            this.lChipCount = new System.Windows.Forms.Label();
            this.lMhs = new System.Windows.Forms.Label();
            this.vHashClockAsic = new System.Windows.Forms.NumericUpDown();
            this.lpieces = new System.Windows.Forms.Label();
            this.lProtocol = new System.Windows.Forms.Label();
            this.vProtocol = new System.Windows.Forms.ComboBox();
            this.vICAIndex = new System.Windows.Forms.Label();
            this.vTimeout = new System.Windows.Forms.NumericUpDown();
            this.lTimeout = new System.Windows.Forms.Label();
            this.bConnect = new System.Windows.Forms.Button();
            this.lsec = new System.Windows.Forms.Label();
            this.gPoolSettings = new System.Windows.Forms.GroupBox();
            this.tabDebugInfo = new System.Windows.Forms.TabPage();
            this.vDisplayDebug = new System.Windows.Forms.CheckBox();
            this.vDebugInfo = new System.Windows.Forms.ListBox();
            this.tabUtils = new System.Windows.Forms.TabPage();
            this.lMidState3 = new System.Windows.Forms.Label();
            this.vMidState3A = new System.Windows.Forms.NumericUpDown();
            this.lMidState3A = new System.Windows.Forms.Label();
            this.vMidState3B = new System.Windows.Forms.NumericUpDown();
            this.lMidState3B = new System.Windows.Forms.Label();
            this.vMidState3C = new System.Windows.Forms.NumericUpDown();
            this.lMidState3C = new System.Windows.Forms.Label();
            this.vMidState3D = new System.Windows.Forms.NumericUpDown();
            this.lMidState3D = new System.Windows.Forms.Label();
            this.vMidState3E = new System.Windows.Forms.NumericUpDown();
            this.lMidState3E = new System.Windows.Forms.Label();
            this.vMidState3F = new System.Windows.Forms.NumericUpDown();
            this.lMidState3F = new System.Windows.Forms.Label();
            this.vMidState3G = new System.Windows.Forms.NumericUpDown();
            this.lMidState3G = new System.Windows.Forms.Label();
            this.vMidState3H = new System.Windows.Forms.NumericUpDown();
            this.lMidState3H = new System.Windows.Forms.Label();
            this.lMerkle = new System.Windows.Forms.Label();
            this.vMerkle3Nonce = new System.Windows.Forms.NumericUpDown();
            this.lMerkle3 = new System.Windows.Forms.Label();
            this.vMerkle2 = new System.Windows.Forms.NumericUpDown();
            this.lMerkle2 = new System.Windows.Forms.Label();
            this.vMerkle1 = new System.Windows.Forms.NumericUpDown();
            this.lMerkle1 = new System.Windows.Forms.Label();
            this.vMerkle0 = new System.Windows.Forms.NumericUpDown();
            this.lMerkle0 = new System.Windows.Forms.Label();
            this.bFillData = new System.Windows.Forms.Button();
            this.vFillData = new System.Windows.Forms.ComboBox();
            this.lMidStateWords = new System.Windows.Forms.Label();
            this.vMidStateH = new System.Windows.Forms.NumericUpDown();
            this.lMidStateH = new System.Windows.Forms.Label();
            this.vMidStateG = new System.Windows.Forms.NumericUpDown();
            this.lMidStateG = new System.Windows.Forms.Label();
            this.vMidStateF = new System.Windows.Forms.NumericUpDown();
            this.lMidStateF = new System.Windows.Forms.Label();
            this.vMidStateE = new System.Windows.Forms.NumericUpDown();
            this.lMidStateE = new System.Windows.Forms.Label();
            this.vMidStateD = new System.Windows.Forms.NumericUpDown();
            this.lMidStateD = new System.Windows.Forms.Label();
            this.vMidStateC = new System.Windows.Forms.NumericUpDown();
            this.lMidStateC = new System.Windows.Forms.Label();
            this.vMidStateB = new System.Windows.Forms.NumericUpDown();
            this.lMidStateB = new System.Windows.Forms.Label();
            this.vMidStateA = new System.Windows.Forms.NumericUpDown();
            this.lMidStateA = new System.Windows.Forms.Label();
            this.bHash = new System.Windows.Forms.Button();
            this.bCalcMidState = new System.Windows.Forms.Button();
            this.vDoubleHash = new System.Windows.Forms.TextBox();
            this.lDoubleHash = new System.Windows.Forms.Label();
            this.vHashInput = new System.Windows.Forms.TextBox();
            this.vMidState = new System.Windows.Forms.TextBox();
            this.lMidState = new System.Windows.Forms.Label();
            this.vHashOutput = new System.Windows.Forms.TextBox();
            this.lHashInput = new System.Windows.Forms.Label();
            this.bHashFromMidState = new System.Windows.Forms.Button();
            this.bReverseBytes = new System.Windows.Forms.Button();
            this.bEndianFlip32Bit = new System.Windows.Forms.Button();
            this.lUtilOutput = new System.Windows.Forms.Label();
            this.vUtilOutput = new System.Windows.Forms.TextBox();
            this.lUtilInput = new System.Windows.Forms.Label();
            this.vUtilInput = new System.Windows.Forms.TextBox();
            this.lHashOutput = new System.Windows.Forms.Label();
            this.tabAvalon = new System.Windows.Forms.TabPage();
            this.vFlagDebugBreak = new System.Windows.Forms.CheckBox();
            this.vFlagSendTestInitWork = new System.Windows.Forms.CheckBox();
            this.vProcessTestSerialPort = new System.Windows.Forms.CheckBox();
            this.vRCON = new System.Windows.Forms.NumericUpDown();
            this.lRCON = new System.Windows.Forms.Label();
            this.vTrackVoltage = new System.Windows.Forms.CheckBox();
            this.vFineDecrease = new System.Windows.Forms.CheckBox();
            this.vFineIncrease = new System.Windows.Forms.CheckBox();
            this.vFinestDiff = new System.Windows.Forms.NumericUpDown();
            this.vFinestTimeout = new System.Windows.Forms.NumericUpDown();
            this.vMeasureCoef = new System.Windows.Forms.NumericUpDown();
            this.vRefVoltage = new System.Windows.Forms.NumericUpDown();
            this.vMinVoltage = new System.Windows.Forms.NumericUpDown();
            this.vMaxDutyCoef = new System.Windows.Forms.NumericUpDown();
            this.vMinDutyCoef = new System.Windows.Forms.NumericUpDown();
            this.vLastVoltage = new System.Windows.Forms.NumericUpDown();
            this.lPWMPeriod = new System.Windows.Forms.Label();
            this.vPWMPeriod = new System.Windows.Forms.NumericUpDown();
            this.lPWMDuty = new System.Windows.Forms.Label();
            this.vPWMDuty = new System.Windows.Forms.NumericUpDown();
            this.vBuck = new System.Windows.Forms.CheckBox();
            this.vFlagSendTestWork = new System.Windows.Forms.CheckBox();
            this.vFlagSendWork = new System.Windows.Forms.CheckBox();
            this.lLastNonce = new System.Windows.Forms.Label();
            this.vLastNonce = new System.Windows.Forms.NumericUpDown();
            this.vVersion = new System.Windows.Forms.NumericUpDown();
            this.vDeviceCode = new System.Windows.Forms.NumericUpDown();
            this.vCSBad = new System.Windows.Forms.NumericUpDown();
            this.lCSBad = new System.Windows.Forms.Label();
            this.vError = new System.Windows.Forms.TextBox();
            this.lLastError = new System.Windows.Forms.Label();
            this.vSerialPortBuffer = new System.Windows.Forms.NumericUpDown();
            this.lSerialPortBuff = new System.Windows.Forms.Label();
            this.cNoConnectAtStartup = new System.Windows.Forms.CheckBox();
            this.cNoConnectTimeout = new System.Windows.Forms.CheckBox();
            this.cAutoConnect = new System.Windows.Forms.CheckBox();
            this.lStatus = new System.Windows.Forms.Label();
            this.UARTOutLabel = new System.Windows.Forms.Label();
            this.lUartIn = new System.Windows.Forms.Label();
            this.UartOutUpdate = new System.Windows.Forms.CheckBox();
            this.UartInLabelUpdate = new System.Windows.Forms.CheckBox();
            this.vSerialPortBaud = new System.Windows.Forms.NumericUpDown();
            this.lSerialPortBaud = new System.Windows.Forms.Label();
            this.vSerialBufferSize = new System.Windows.Forms.NumericUpDown();
            this.lSerialBufferSize = new System.Windows.Forms.Label();
            this.lHashClock = new System.Windows.Forms.Label();
            this.vHashClock = new System.Windows.Forms.NumericUpDown();
            this.vSendWords = new System.Windows.Forms.NumericUpDown();
            this.lSendWords = new System.Windows.Forms.Label();
            this.vClockCFGL = new System.Windows.Forms.NumericUpDown();
            this.vClockCFGH = new System.Windows.Forms.NumericUpDown();
            this.lClockCFG = new System.Windows.Forms.Label();
            this.vXCLKIN = new System.Windows.Forms.CheckBox();
            this.vPortName = new System.Windows.Forms.ComboBox();
            this.lASerialPort = new System.Windows.Forms.Label();
            this.bReadRCON = new System.Windows.Forms.Button();
            this.bWriteRCON = new System.Windows.Forms.Button();
            this.bReadBuckFlags = new System.Windows.Forms.Button();
            this.bReadFinestDiff = new System.Windows.Forms.Button();
            this.bWriteFinestDiff = new System.Windows.Forms.Button();
            this.bReadFinestTimeout = new System.Windows.Forms.Button();
            this.bWriteFinestTimeout = new System.Windows.Forms.Button();
            this.bReadMeasureCoef = new System.Windows.Forms.Button();
            this.bWriteMeasureCoef = new System.Windows.Forms.Button();
            this.bReadRefVoltage = new System.Windows.Forms.Button();
            this.bWriteRefVoltage = new System.Windows.Forms.Button();
            this.bReadMinVoltage = new System.Windows.Forms.Button();
            this.bWriteMinVoltage = new System.Windows.Forms.Button();
            this.bReadMaxDutyCoef = new System.Windows.Forms.Button();
            this.bWriteMaxDutyCoef = new System.Windows.Forms.Button();
            this.bReadMinDutyCoef = new System.Windows.Forms.Button();
            this.bWriteMinDutyCoef = new System.Windows.Forms.Button();
            this.bReadLastVoltage = new System.Windows.Forms.Button();
            this.bWriteLastVoltage = new System.Windows.Forms.Button();
            this.bReadBuck = new System.Windows.Forms.Button();
            this.bReadPWMPeriod = new System.Windows.Forms.Button();
            this.bWritePWMPeriod = new System.Windows.Forms.Button();
            this.bReadPWMDuty = new System.Windows.Forms.Button();
            this.bWritePWMDuty = new System.Windows.Forms.Button();
            this.bReadAVADataFlags = new System.Windows.Forms.Button();
            this.bReadLastNonce = new System.Windows.Forms.Button();
            this.bWriteLastNonce = new System.Windows.Forms.Button();
            this.bReadVersion = new System.Windows.Forms.Button();
            this.bWriteVersion = new System.Windows.Forms.Button();
            this.bReadDeviceCode = new System.Windows.Forms.Button();
            this.bWriteDeviceCode = new System.Windows.Forms.Button();
            this.bGetHashClock = new System.Windows.Forms.Button();
            this.bSetHashClock = new System.Windows.Forms.Button();
            this.bReadSendWords = new System.Windows.Forms.Button();
            this.bWriteSendWords = new System.Windows.Forms.Button();
            this.bReadClockCFG = new System.Windows.Forms.Button();
            this.bWriteClockCFG = new System.Windows.Forms.Button();
            this.bReadXCLKIN = new System.Windows.Forms.Button();
            this.bAConnect = new System.Windows.Forms.Button();
            this.lFinestDiff = new System.Windows.Forms.Label();
            this.lFinestTimeout = new System.Windows.Forms.Label();
            this.lMeasureCoef = new System.Windows.Forms.Label();
            this.lRefVoltage = new System.Windows.Forms.Label();
            this.lVersion = new System.Windows.Forms.Label();
            this.lDeviceCode = new System.Windows.Forms.Label();
            this.lMinVoltage = new System.Windows.Forms.Label();
            this.lMaxDutyCoef = new System.Windows.Forms.Label();
            this.lMinDutyCoef = new System.Windows.Forms.Label();
            this.lLastVoltage = new System.Windows.Forms.Label();
            this.tabDebug = new System.Windows.Forms.TabPage();
            this.vWorkAnswerStatus = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.MiningWorker = new System.ComponentModel.BackgroundWorker();
            this.vAutoReset = new System.Windows.Forms.CheckBox();
            this.vAutoResetTimeout = new System.Windows.Forms.NumericUpDown();
            this.lMin = new System.Windows.Forms.Label();
            this.lAutoResetCounter = new System.Windows.Forms.Label();
            this.tabMain.SuspendLayout();
            this.tabMiner.SuspendLayout();
            this.groupBoxStratumConverter.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gSerialProtocol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vStartDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vVoltageSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vChipCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vHashClockAsic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vTimeout)).BeginInit();
            this.gPoolSettings.SuspendLayout();
            this.tabDebugInfo.SuspendLayout();
            this.tabUtils.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3A)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3C)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3D)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3E)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3F)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3H)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMerkle3Nonce)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMerkle2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMerkle1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMerkle0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateA)).BeginInit();
            this.tabAvalon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vRCON)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vFinestDiff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vFinestTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMeasureCoef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vRefVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMinVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMaxDutyCoef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMinDutyCoef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vLastVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vPWMPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vPWMDuty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vLastNonce)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vDeviceCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vCSBad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSerialPortBuffer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSerialPortBaud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSerialBufferSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vHashClock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSendWords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vClockCFGL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vClockCFGH)).BeginInit();
            this.tabDebug.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vAutoResetTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // vSerialBaudRate
            // 
            this.vSerialBaudRate.FormattingEnabled = true;
            this.vSerialBaudRate.Location = new System.Drawing.Point(118, 19);
            this.vSerialBaudRate.Name = "vSerialBaudRate";
            this.vSerialBaudRate.Size = new System.Drawing.Size(61, 21);
            this.vSerialBaudRate.TabIndex = 5;
            // 
            // lSerial
            // 
            this.lSerial.AutoSize = true;
            this.lSerial.Location = new System.Drawing.Point(5, 22);
            this.lSerial.Name = "lSerial";
            this.lSerial.Size = new System.Drawing.Size(36, 13);
            this.lSerial.TabIndex = 4;
            this.lSerial.Text = "Serial:";
            // 
            // vSerialPortName
            // 
            this.vSerialPortName.FormattingEnabled = true;
            this.vSerialPortName.Location = new System.Drawing.Point(44, 19);
            this.vSerialPortName.Name = "vSerialPortName";
            this.vSerialPortName.Size = new System.Drawing.Size(70, 21);
            this.vSerialPortName.TabIndex = 3;
            this.vSerialPortName.DropDown += new System.EventHandler(this.vSerialPortName_DropDown);
            this.vSerialPortName.SelectedIndexChanged += new System.EventHandler(this.vSerialPortName_SelectedIndexChanged);
            // 
            // listBoxInfo
            // 
            this.listBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.listBoxInfo.FormattingEnabled = true;
            this.listBoxInfo.HorizontalScrollbar = true;
            this.listBoxInfo.Location = new System.Drawing.Point(225, 32);
            this.listBoxInfo.Name = "listBoxInfo";
            this.listBoxInfo.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxInfo.Size = new System.Drawing.Size(510, 472);
            this.listBoxInfo.TabIndex = 7;
            // 
            // vPool
            // 
            this.vPool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vPool.FormattingEnabled = true;
            this.vPool.Location = new System.Drawing.Point(43, 17);
            this.vPool.Name = "vPool";
            this.vPool.Size = new System.Drawing.Size(164, 21);
            this.vPool.TabIndex = 8;
            this.vPool.KeyDown += new System.Windows.Forms.KeyEventHandler(this.vPool_KeyDown);
            // 
            // lPool
            // 
            this.lPool.AutoSize = true;
            this.lPool.Location = new System.Drawing.Point(6, 20);
            this.lPool.Name = "lPool";
            this.lPool.Size = new System.Drawing.Size(31, 13);
            this.lPool.TabIndex = 9;
            this.lPool.Text = "Pool:";
            // 
            // linkPool
            // 
            this.linkPool.AutoSize = true;
            this.linkPool.Location = new System.Drawing.Point(40, 41);
            this.linkPool.Name = "linkPool";
            this.linkPool.Size = new System.Drawing.Size(73, 13);
            this.linkPool.TabIndex = 10;
            this.linkPool.TabStop = true;
            this.linkPool.Text = "www.bitcoin.it";
            this.linkPool.Visible = false;
            // 
            // vUserName
            // 
            this.vUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vUserName.FormattingEnabled = true;
            this.vUserName.Location = new System.Drawing.Point(43, 57);
            this.vUserName.Name = "vUserName";
            this.vUserName.Size = new System.Drawing.Size(164, 21);
            this.vUserName.TabIndex = 11;
            this.vUserName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.vUserName_KeyDown);
            // 
            // lUserName
            // 
            this.lUserName.AutoSize = true;
            this.lUserName.Location = new System.Drawing.Point(7, 60);
            this.lUserName.Name = "lUserName";
            this.lUserName.Size = new System.Drawing.Size(32, 13);
            this.lUserName.TabIndex = 12;
            this.lUserName.Text = "User:";
            // 
            // vPassword
            // 
            this.vPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vPassword.FormattingEnabled = true;
            this.vPassword.Location = new System.Drawing.Point(43, 84);
            this.vPassword.Name = "vPassword";
            this.vPassword.Size = new System.Drawing.Size(164, 21);
            this.vPassword.TabIndex = 13;
            this.vPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.vPassword_KeyDown);
            // 
            // lPassword
            // 
            this.lPassword.AutoSize = true;
            this.lPassword.Location = new System.Drawing.Point(8, 87);
            this.lPassword.Name = "lPassword";
            this.lPassword.Size = new System.Drawing.Size(33, 13);
            this.lPassword.TabIndex = 14;
            this.lPassword.Text = "Pass:";
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabMiner);
            this.tabMain.Controls.Add(this.tabDebugInfo);
            this.tabMain.Controls.Add(this.tabUtils);
            this.tabMain.Controls.Add(this.tabAvalon);
            this.tabMain.Controls.Add(this.tabDebug);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Multiline = true;
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(749, 560);
            this.tabMain.TabIndex = 15;
            // 
            // tabMiner
            // 
            this.tabMiner.Controls.Add(this.listBoxInfoHeader);
            this.tabMiner.Controls.Add(this.bClear);
            this.tabMiner.Controls.Add(this.groupBoxStratumConverter);
            this.tabMiner.Controls.Add(this.groupBox1);
            this.tabMiner.Controls.Add(this.gSerialProtocol);
            this.tabMiner.Controls.Add(this.gPoolSettings);
            this.tabMiner.Controls.Add(this.listBoxInfo);
            this.tabMiner.Location = new System.Drawing.Point(4, 22);
            this.tabMiner.Name = "tabMiner";
            this.tabMiner.Padding = new System.Windows.Forms.Padding(3);
            this.tabMiner.Size = new System.Drawing.Size(741, 534);
            this.tabMiner.TabIndex = 0;
            this.tabMiner.Text = "Miner";
            this.tabMiner.UseVisualStyleBackColor = true;
            // 
            // listBoxInfoHeader
            // 
            this.listBoxInfoHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxInfoHeader.Location = new System.Drawing.Point(225, 6);
            this.listBoxInfoHeader.Name = "listBoxInfoHeader";
            this.listBoxInfoHeader.Size = new System.Drawing.Size(510, 20);
            this.listBoxInfoHeader.TabIndex = 57;
            // 
            // bClear
            // 
            this.bClear.Image = ((System.Drawing.Image)(resources.GetObject("bClear.Image")));
            this.bClear.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bClear.Location = new System.Drawing.Point(122, 125);
            this.bClear.Name = "bClear";
            this.bClear.Size = new System.Drawing.Size(59, 23);
            this.bClear.TabIndex = 56;
            this.bClear.Text = "Clear";
            this.bClear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bClear.UseVisualStyleBackColor = true;
            this.bClear.Click += new System.EventHandler(this.bClear_Click);
            // 
            // groupBoxStratumConverter
            // 
            this.groupBoxStratumConverter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxStratumConverter.Controls.Add(this.vStratumConverterOptions);
            this.groupBoxStratumConverter.Controls.Add(this.lStratumConverterOptions);
            this.groupBoxStratumConverter.Controls.Add(this.vAutoStartStratum);
            this.groupBoxStratumConverter.Controls.Add(this.bStartStratum);
            this.groupBoxStratumConverter.Location = new System.Drawing.Point(3, 463);
            this.groupBoxStratumConverter.Name = "groupBoxStratumConverter";
            this.groupBoxStratumConverter.Size = new System.Drawing.Size(184, 68);
            this.groupBoxStratumConverter.TabIndex = 55;
            this.groupBoxStratumConverter.TabStop = false;
            this.groupBoxStratumConverter.Text = "Stratum Converter:";
            // 
            // vStratumConverterOptions
            // 
            this.vStratumConverterOptions.DropDownWidth = 200;
            this.vStratumConverterOptions.FormattingEnabled = true;
            this.vStratumConverterOptions.Location = new System.Drawing.Point(53, 42);
            this.vStratumConverterOptions.Name = "vStratumConverterOptions";
            this.vStratumConverterOptions.Size = new System.Drawing.Size(121, 21);
            this.vStratumConverterOptions.TabIndex = 56;
            this.vStratumConverterOptions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.vStratumConverterOptions_KeyDown);
            // 
            // lStratumConverterOptions
            // 
            this.lStratumConverterOptions.AutoSize = true;
            this.lStratumConverterOptions.Location = new System.Drawing.Point(5, 45);
            this.lStratumConverterOptions.Name = "lStratumConverterOptions";
            this.lStratumConverterOptions.Size = new System.Drawing.Size(46, 13);
            this.lStratumConverterOptions.TabIndex = 56;
            this.lStratumConverterOptions.Text = "Options:";
            // 
            // vAutoStartStratum
            // 
            this.vAutoStartStratum.AutoSize = true;
            this.vAutoStartStratum.Location = new System.Drawing.Point(6, 19);
            this.vAutoStartStratum.Name = "vAutoStartStratum";
            this.vAutoStartStratum.Size = new System.Drawing.Size(73, 17);
            this.vAutoStartStratum.TabIndex = 54;
            this.vAutoStartStratum.Text = "Auto Start";
            this.vAutoStartStratum.UseVisualStyleBackColor = true;
            // 
            // bStartStratum
            // 
            this.bStartStratum.Image = ((System.Drawing.Image)(resources.GetObject("bStartStratum.Image")));
            this.bStartStratum.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bStartStratum.Location = new System.Drawing.Point(92, 15);
            this.bStartStratum.Name = "bStartStratum";
            this.bStartStratum.Size = new System.Drawing.Size(50, 23);
            this.bStartStratum.TabIndex = 53;
            this.bStartStratum.Text = "Start";
            this.bStartStratum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bStartStratum.UseVisualStyleBackColor = true;
            this.bStartStratum.Click += new System.EventHandler(this.bStartStratum_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bStart);
            this.groupBox1.Controls.Add(this.bStop);
            this.groupBox1.Location = new System.Drawing.Point(2, 114);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(114, 38);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "CPU:";
            // 
            // bStart
            // 
            this.bStart.Image = ((System.Drawing.Image)(resources.GetObject("bStart.Image")));
            this.bStart.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bStart.Location = new System.Drawing.Point(6, 11);
            this.bStart.Name = "bStart";
            this.bStart.Size = new System.Drawing.Size(50, 23);
            this.bStart.TabIndex = 44;
            this.bStart.Text = "Start";
            this.bStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bStart.UseVisualStyleBackColor = true;
            this.bStart.Click += new System.EventHandler(this.bStart_Click);
            // 
            // bStop
            // 
            this.bStop.Image = ((System.Drawing.Image)(resources.GetObject("bStop.Image")));
            this.bStop.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bStop.Location = new System.Drawing.Point(62, 11);
            this.bStop.Name = "bStop";
            this.bStop.Size = new System.Drawing.Size(50, 23);
            this.bStop.TabIndex = 46;
            this.bStop.Text = "Stop";
            this.bStop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bStop.UseVisualStyleBackColor = true;
            this.bStop.Click += new System.EventHandler(this.bStop_Click);
            // 
            // gSerialProtocol
            // 
            this.gSerialProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gSerialProtocol.Controls.Add(this.lAutoResetCounter);
            this.gSerialProtocol.Controls.Add(this.lMin);
            this.gSerialProtocol.Controls.Add(this.vAutoResetTimeout);
            this.gSerialProtocol.Controls.Add(this.vAutoReset);
            this.gSerialProtocol.Controls.Add(this.vBitfury);
            this.gSerialProtocol.Controls.Add(this.vUseGlobalStatistics);
            this.gSerialProtocol.Controls.Add(this.lsec4);
            this.gSerialProtocol.Controls.Add(this.lAllFound);
            this.gSerialProtocol.Controls.Add(this.vStartDelay);
            this.gSerialProtocol.Controls.Add(this.bStartAll);
            this.gSerialProtocol.Controls.Add(this.bStopAll);
            this.gSerialProtocol.Controls.Add(this.vSerialNumber);
            this.gSerialProtocol.Controls.Add(this.vResetSerial);
            this.gSerialProtocol.Controls.Add(this.lDebugAvalon);
            this.gSerialProtocol.Controls.Add(this.vAvalonProtocolOnly);
            this.gSerialProtocol.Controls.Add(this.vUseQueueBuffer);
            this.gSerialProtocol.Controls.Add(this.vVoltageSet);
            this.gSerialProtocol.Controls.Add(this.lVoltage);
            this.gSerialProtocol.Controls.Add(this.lVoltageVolts);
            this.gSerialProtocol.Controls.Add(this.vAvalonVoltage);
            this.gSerialProtocol.Controls.Add(this.vChipCount);
            this.gSerialProtocol.Controls.Add(this.lChipCount);
            this.gSerialProtocol.Controls.Add(this.lMhs);
            this.gSerialProtocol.Controls.Add(this.vHashClockAsic);
            this.gSerialProtocol.Controls.Add(this.lpieces);
            this.gSerialProtocol.Controls.Add(this.lProtocol);
            this.gSerialProtocol.Controls.Add(this.vProtocol);
            this.gSerialProtocol.Controls.Add(this.vSerialPortName);
            this.gSerialProtocol.Controls.Add(this.vICAIndex);
            this.gSerialProtocol.Controls.Add(this.vSerialBaudRate);
            this.gSerialProtocol.Controls.Add(this.vTimeout);
            this.gSerialProtocol.Controls.Add(this.lSerial);
            this.gSerialProtocol.Controls.Add(this.lTimeout);
            this.gSerialProtocol.Controls.Add(this.bConnect);
            this.gSerialProtocol.Controls.Add(this.lsec);
            this.gSerialProtocol.Location = new System.Drawing.Point(2, 154);
            this.gSerialProtocol.Name = "gSerialProtocol";
            this.gSerialProtocol.Size = new System.Drawing.Size(217, 303);
            this.gSerialProtocol.TabIndex = 51;
            this.gSerialProtocol.TabStop = false;
            this.gSerialProtocol.Text = "Serial Protocol:";
            // 
            // vBitfury
            // 
            this.vBitfury.AutoSize = true;
            this.vBitfury.Checked = true;
            this.vBitfury.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vBitfury.Location = new System.Drawing.Point(4, 238);
            this.vBitfury.Name = "vBitfury";
            this.vBitfury.Size = new System.Drawing.Size(58, 17);
            this.vBitfury.TabIndex = 205;
            this.vBitfury.Text = "BitFury";
            this.vBitfury.UseVisualStyleBackColor = true;
            // 
            // vUseGlobalStatistics
            // 
            this.vUseGlobalStatistics.AutoSize = true;
            this.vUseGlobalStatistics.Checked = true;
            this.vUseGlobalStatistics.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vUseGlobalStatistics.Location = new System.Drawing.Point(93, 238);
            this.vUseGlobalStatistics.Name = "vUseGlobalStatistics";
            this.vUseGlobalStatistics.Size = new System.Drawing.Size(101, 17);
            this.vUseGlobalStatistics.TabIndex = 204;
            this.vUseGlobalStatistics.Text = "Global Statistics";
            this.vUseGlobalStatistics.UseVisualStyleBackColor = true;
            // 
            // lsec4
            // 
            this.lsec4.AutoSize = true;
            this.lsec4.Location = new System.Drawing.Point(151, 72);
            this.lsec4.Name = "lsec4";
            this.lsec4.Size = new System.Drawing.Size(24, 13);
            this.lsec4.TabIndex = 203;
            this.lsec4.Text = "sec";
            // 
            // lAllFound
            // 
            this.lAllFound.AutoSize = true;
            this.lAllFound.Location = new System.Drawing.Point(1, 72);
            this.lAllFound.Name = "lAllFound";
            this.lAllFound.Size = new System.Drawing.Size(21, 13);
            this.lAllFound.TabIndex = 202;
            this.lAllFound.Text = "All:";
            // 
            // vStartDelay
            // 
            this.vStartDelay.DecimalPlaces = 1;
            this.vStartDelay.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.vStartDelay.Location = new System.Drawing.Point(94, 70);
            this.vStartDelay.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vStartDelay.Name = "vStartDelay";
            this.vStartDelay.Size = new System.Drawing.Size(51, 20);
            this.vStartDelay.TabIndex = 201;
            this.vStartDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.vStartDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // bStartAll
            // 
            this.bStartAll.Image = global::HEXMiner.Properties.Resources._forward_14;
            this.bStartAll.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bStartAll.Location = new System.Drawing.Point(36, 67);
            this.bStartAll.Name = "bStartAll";
            this.bStartAll.Size = new System.Drawing.Size(23, 23);
            this.bStartAll.TabIndex = 199;
            this.bStartAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bStartAll.UseVisualStyleBackColor = true;
            this.bStartAll.Click += new System.EventHandler(this.bStartAll_Click);
            // 
            // bStopAll
            // 
            this.bStopAll.Image = ((System.Drawing.Image)(resources.GetObject("bStopAll.Image")));
            this.bStopAll.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bStopAll.Location = new System.Drawing.Point(65, 67);
            this.bStopAll.Name = "bStopAll";
            this.bStopAll.Size = new System.Drawing.Size(23, 23);
            this.bStopAll.TabIndex = 200;
            this.bStopAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bStopAll.UseVisualStyleBackColor = true;
            this.bStopAll.Click += new System.EventHandler(this.bStopAll_Click);
            // 
            // vSerialNumber
            // 
            this.vSerialNumber.AutoSize = true;
            this.vSerialNumber.Location = new System.Drawing.Point(1, 258);
            this.vSerialNumber.Name = "vSerialNumber";
            this.vSerialNumber.Size = new System.Drawing.Size(73, 13);
            this.vSerialNumber.TabIndex = 197;
            this.vSerialNumber.Text = "Serial Number";
            // 
            // vResetSerial
            // 
            this.vResetSerial.AutoSize = true;
            this.vResetSerial.Location = new System.Drawing.Point(80, 258);
            this.vResetSerial.Name = "vResetSerial";
            this.vResetSerial.Size = new System.Drawing.Size(61, 13);
            this.vResetSerial.TabIndex = 196;
            this.vResetSerial.Text = "ResetSerial";
            // 
            // lDebugAvalon
            // 
            this.lDebugAvalon.AutoSize = true;
            this.lDebugAvalon.Location = new System.Drawing.Point(1, 197);
            this.lDebugAvalon.Name = "lDebugAvalon";
            this.lDebugAvalon.Size = new System.Drawing.Size(72, 13);
            this.lDebugAvalon.TabIndex = 56;
            this.lDebugAvalon.Text = "DebugAvalon";
            // 
            // vAvalonProtocolOnly
            // 
            this.vAvalonProtocolOnly.AutoSize = true;
            this.vAvalonProtocolOnly.Checked = true;
            this.vAvalonProtocolOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vAvalonProtocolOnly.Location = new System.Drawing.Point(4, 215);
            this.vAvalonProtocolOnly.Name = "vAvalonProtocolOnly";
            this.vAvalonProtocolOnly.Size = new System.Drawing.Size(80, 17);
            this.vAvalonProtocolOnly.TabIndex = 56;
            this.vAvalonProtocolOnly.Text = "AvalonOnly";
            this.vAvalonProtocolOnly.UseVisualStyleBackColor = true;
            // 
            // vUseQueueBuffer
            // 
            this.vUseQueueBuffer.AutoSize = true;
            this.vUseQueueBuffer.Checked = true;
            this.vUseQueueBuffer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vUseQueueBuffer.Location = new System.Drawing.Point(93, 215);
            this.vUseQueueBuffer.Name = "vUseQueueBuffer";
            this.vUseQueueBuffer.Size = new System.Drawing.Size(90, 17);
            this.vUseQueueBuffer.TabIndex = 16;
            this.vUseQueueBuffer.Text = "Use Buffering";
            this.vUseQueueBuffer.UseVisualStyleBackColor = true;
            // 
            // vVoltageSet
            // 
            this.vVoltageSet.DecimalPlaces = 3;
            this.vVoltageSet.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.vVoltageSet.Location = new System.Drawing.Point(94, 172);
            this.vVoltageSet.Maximum = new decimal(new int[] {
            17,
            0,
            0,
            65536});
            this.vVoltageSet.Name = "vVoltageSet";
            this.vVoltageSet.Size = new System.Drawing.Size(51, 20);
            this.vVoltageSet.TabIndex = 193;
            this.vVoltageSet.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.vVoltageSet.Value = new decimal(new int[] {
            14,
            0,
            0,
            65536});
            this.vVoltageSet.ValueChanged += new System.EventHandler(this.vVoltageSet_ValueChanged);
            // 
            // lVoltage
            // 
            this.lVoltage.AutoSize = true;
            this.lVoltage.Location = new System.Drawing.Point(1, 174);
            this.lVoltage.Name = "lVoltage";
            this.lVoltage.Size = new System.Drawing.Size(46, 13);
            this.lVoltage.TabIndex = 195;
            this.lVoltage.Text = "Voltage:";
            // 
            // lVoltageVolts
            // 
            this.lVoltageVolts.AutoSize = true;
            this.lVoltageVolts.Location = new System.Drawing.Point(151, 174);
            this.lVoltageVolts.Name = "lVoltageVolts";
            this.lVoltageVolts.Size = new System.Drawing.Size(14, 13);
            this.lVoltageVolts.TabIndex = 194;
            this.lVoltageVolts.Text = "V";
            // 
            // vAvalonVoltage
            // 
            this.vAvalonVoltage.AutoSize = true;
            this.vAvalonVoltage.Location = new System.Drawing.Point(90, 197);
            this.vAvalonVoltage.Name = "vAvalonVoltage";
            this.vAvalonVoltage.Size = new System.Drawing.Size(93, 13);
            this.vAvalonVoltage.TabIndex = 56;
            this.vAvalonVoltage.Text = "Measured Voltage";
            // 
            // vChipCount
            // 
            this.vChipCount.Location = new System.Drawing.Point(94, 120);
            this.vChipCount.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vChipCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.vChipCount.Name = "vChipCount";
            this.vChipCount.Size = new System.Drawing.Size(51, 20);
            this.vChipCount.TabIndex = 190;
            this.vChipCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.vChipCount.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.vChipCount.ValueChanged += new System.EventHandler(this.vChipCount_ValueChanged);
            // 
            // lChipCount
            // 
            this.lChipCount.AutoSize = true;
            this.lChipCount.Location = new System.Drawing.Point(1, 122);
            this.lChipCount.Name = "lChipCount";
            this.lChipCount.Size = new System.Drawing.Size(62, 13);
            this.lChipCount.TabIndex = 192;
            this.lChipCount.Text = "Chip Count:";
            // 
            // lMhs
            // 
            this.lMhs.AutoSize = true;
            this.lMhs.Location = new System.Drawing.Point(151, 96);
            this.lMhs.Name = "lMhs";
            this.lMhs.Size = new System.Drawing.Size(32, 13);
            this.lMhs.TabIndex = 189;
            this.lMhs.Text = "Mh/s";
            // 
            // vHashClockAsic
            // 
            this.vHashClockAsic.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.vHashClockAsic.Location = new System.Drawing.Point(94, 94);
            this.vHashClockAsic.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vHashClockAsic.Name = "vHashClockAsic";
            this.vHashClockAsic.Size = new System.Drawing.Size(51, 20);
            this.vHashClockAsic.TabIndex = 188;
            this.vHashClockAsic.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.vHashClockAsic.Value = new decimal(new int[] {
            450,
            0,
            0,
            0});
            this.vHashClockAsic.ValueChanged += new System.EventHandler(this.vHashClockAsic_ValueChanged);
            // 
            // lpieces
            // 
            this.lpieces.AutoSize = true;
            this.lpieces.Location = new System.Drawing.Point(151, 122);
            this.lpieces.Name = "lpieces";
            this.lpieces.Size = new System.Drawing.Size(24, 13);
            this.lpieces.TabIndex = 191;
            this.lpieces.Text = "pcs";
            // 
            // lProtocol
            // 
            this.lProtocol.AutoSize = true;
            this.lProtocol.Location = new System.Drawing.Point(1, 49);
            this.lProtocol.Name = "lProtocol";
            this.lProtocol.Size = new System.Drawing.Size(49, 13);
            this.lProtocol.TabIndex = 52;
            this.lProtocol.Text = "Protocol:";
            // 
            // vProtocol
            // 
            this.vProtocol.FormattingEnabled = true;
            this.vProtocol.Items.AddRange(new object[] {
            "Icarus",
            "Klondike",
            "Avalon"});
            this.vProtocol.Location = new System.Drawing.Point(46, 46);
            this.vProtocol.Name = "vProtocol";
            this.vProtocol.Size = new System.Drawing.Size(68, 21);
            this.vProtocol.TabIndex = 51;
            // 
            // vICAIndex
            // 
            this.vICAIndex.AutoSize = true;
            this.vICAIndex.Location = new System.Drawing.Point(1, 96);
            this.vICAIndex.Name = "vICAIndex";
            this.vICAIndex.Size = new System.Drawing.Size(55, 13);
            this.vICAIndex.TabIndex = 50;
            this.vICAIndex.Text = "ICA[index]";
            // 
            // vTimeout
            // 
            this.vTimeout.DecimalPlaces = 1;
            this.vTimeout.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.vTimeout.Location = new System.Drawing.Point(94, 146);
            this.vTimeout.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vTimeout.Name = "vTimeout";
            this.vTimeout.Size = new System.Drawing.Size(51, 20);
            this.vTimeout.TabIndex = 47;
            this.vTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.vTimeout.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.vTimeout.ValueChanged += new System.EventHandler(this.vTimeout_ValueChanged);
            // 
            // lTimeout
            // 
            this.lTimeout.AutoSize = true;
            this.lTimeout.Location = new System.Drawing.Point(1, 148);
            this.lTimeout.Name = "lTimeout";
            this.lTimeout.Size = new System.Drawing.Size(48, 13);
            this.lTimeout.TabIndex = 49;
            this.lTimeout.Text = "Timeout:";
            // 
            // bConnect
            // 
            this.bConnect.Image = ((System.Drawing.Image)(resources.GetObject("bConnect.Image")));
            this.bConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bConnect.Location = new System.Drawing.Point(120, 44);
            this.bConnect.Name = "bConnect";
            this.bConnect.Size = new System.Drawing.Size(59, 23);
            this.bConnect.TabIndex = 46;
            this.bConnect.Text = "Start";
            this.bConnect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bConnect.UseVisualStyleBackColor = true;
            this.bConnect.Click += new System.EventHandler(this.bConnect_Click);
            // 
            // lsec
            // 
            this.lsec.AutoSize = true;
            this.lsec.Location = new System.Drawing.Point(151, 148);
            this.lsec.Name = "lsec";
            this.lsec.Size = new System.Drawing.Size(24, 13);
            this.lsec.TabIndex = 48;
            this.lsec.Text = "sec";
            // 
            // gPoolSettings
            // 
            this.gPoolSettings.Controls.Add(this.vPool);
            this.gPoolSettings.Controls.Add(this.linkPool);
            this.gPoolSettings.Controls.Add(this.lUserName);
            this.gPoolSettings.Controls.Add(this.vPassword);
            this.gPoolSettings.Controls.Add(this.vUserName);
            this.gPoolSettings.Controls.Add(this.lPassword);
            this.gPoolSettings.Controls.Add(this.lPool);
            this.gPoolSettings.Location = new System.Drawing.Point(2, 2);
            this.gPoolSettings.Name = "gPoolSettings";
            this.gPoolSettings.Size = new System.Drawing.Size(217, 111);
            this.gPoolSettings.TabIndex = 45;
            this.gPoolSettings.TabStop = false;
            this.gPoolSettings.Text = "Pool Settings:";
            // 
            // tabDebugInfo
            // 
            this.tabDebugInfo.Controls.Add(this.vDisplayDebug);
            this.tabDebugInfo.Controls.Add(this.vDebugInfo);
            this.tabDebugInfo.Location = new System.Drawing.Point(4, 22);
            this.tabDebugInfo.Name = "tabDebugInfo";
            this.tabDebugInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabDebugInfo.Size = new System.Drawing.Size(741, 513);
            this.tabDebugInfo.TabIndex = 1;
            this.tabDebugInfo.Text = "DebugInfo";
            this.tabDebugInfo.UseVisualStyleBackColor = true;
            // 
            // vDisplayDebug
            // 
            this.vDisplayDebug.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vDisplayDebug.AutoSize = true;
            this.vDisplayDebug.Location = new System.Drawing.Point(8, 488);
            this.vDisplayDebug.Name = "vDisplayDebug";
            this.vDisplayDebug.Size = new System.Drawing.Size(95, 17);
            this.vDisplayDebug.TabIndex = 1;
            this.vDisplayDebug.Text = "Display Debug";
            this.vDisplayDebug.UseVisualStyleBackColor = true;
            // 
            // vDebugInfo
            // 
            this.vDebugInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vDebugInfo.FormattingEnabled = true;
            this.vDebugInfo.HorizontalScrollbar = true;
            this.vDebugInfo.Location = new System.Drawing.Point(8, 6);
            this.vDebugInfo.Name = "vDebugInfo";
            this.vDebugInfo.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.vDebugInfo.Size = new System.Drawing.Size(730, 472);
            this.vDebugInfo.TabIndex = 0;
            // 
            // tabUtils
            // 
            this.tabUtils.Controls.Add(this.lMidState3);
            this.tabUtils.Controls.Add(this.vMidState3A);
            this.tabUtils.Controls.Add(this.lMidState3A);
            this.tabUtils.Controls.Add(this.vMidState3B);
            this.tabUtils.Controls.Add(this.lMidState3B);
            this.tabUtils.Controls.Add(this.vMidState3C);
            this.tabUtils.Controls.Add(this.lMidState3C);
            this.tabUtils.Controls.Add(this.vMidState3D);
            this.tabUtils.Controls.Add(this.lMidState3D);
            this.tabUtils.Controls.Add(this.vMidState3E);
            this.tabUtils.Controls.Add(this.lMidState3E);
            this.tabUtils.Controls.Add(this.vMidState3F);
            this.tabUtils.Controls.Add(this.lMidState3F);
            this.tabUtils.Controls.Add(this.vMidState3G);
            this.tabUtils.Controls.Add(this.lMidState3G);
            this.tabUtils.Controls.Add(this.vMidState3H);
            this.tabUtils.Controls.Add(this.lMidState3H);
            this.tabUtils.Controls.Add(this.lMerkle);
            this.tabUtils.Controls.Add(this.vMerkle3Nonce);
            this.tabUtils.Controls.Add(this.lMerkle3);
            this.tabUtils.Controls.Add(this.vMerkle2);
            this.tabUtils.Controls.Add(this.lMerkle2);
            this.tabUtils.Controls.Add(this.vMerkle1);
            this.tabUtils.Controls.Add(this.lMerkle1);
            this.tabUtils.Controls.Add(this.vMerkle0);
            this.tabUtils.Controls.Add(this.lMerkle0);
            this.tabUtils.Controls.Add(this.bFillData);
            this.tabUtils.Controls.Add(this.vFillData);
            this.tabUtils.Controls.Add(this.lMidStateWords);
            this.tabUtils.Controls.Add(this.vMidStateH);
            this.tabUtils.Controls.Add(this.lMidStateH);
            this.tabUtils.Controls.Add(this.vMidStateG);
            this.tabUtils.Controls.Add(this.lMidStateG);
            this.tabUtils.Controls.Add(this.vMidStateF);
            this.tabUtils.Controls.Add(this.lMidStateF);
            this.tabUtils.Controls.Add(this.vMidStateE);
            this.tabUtils.Controls.Add(this.lMidStateE);
            this.tabUtils.Controls.Add(this.vMidStateD);
            this.tabUtils.Controls.Add(this.lMidStateD);
            this.tabUtils.Controls.Add(this.vMidStateC);
            this.tabUtils.Controls.Add(this.lMidStateC);
            this.tabUtils.Controls.Add(this.vMidStateB);
            this.tabUtils.Controls.Add(this.lMidStateB);
            this.tabUtils.Controls.Add(this.vMidStateA);
            this.tabUtils.Controls.Add(this.lMidStateA);
            this.tabUtils.Controls.Add(this.bHash);
            this.tabUtils.Controls.Add(this.bCalcMidState);
            this.tabUtils.Controls.Add(this.vDoubleHash);
            this.tabUtils.Controls.Add(this.lDoubleHash);
            this.tabUtils.Controls.Add(this.vHashInput);
            this.tabUtils.Controls.Add(this.vMidState);
            this.tabUtils.Controls.Add(this.lMidState);
            this.tabUtils.Controls.Add(this.vHashOutput);
            this.tabUtils.Controls.Add(this.lHashInput);
            this.tabUtils.Controls.Add(this.bHashFromMidState);
            this.tabUtils.Controls.Add(this.bReverseBytes);
            this.tabUtils.Controls.Add(this.bEndianFlip32Bit);
            this.tabUtils.Controls.Add(this.lUtilOutput);
            this.tabUtils.Controls.Add(this.vUtilOutput);
            this.tabUtils.Controls.Add(this.lUtilInput);
            this.tabUtils.Controls.Add(this.vUtilInput);
            this.tabUtils.Controls.Add(this.lHashOutput);
            this.tabUtils.Location = new System.Drawing.Point(4, 22);
            this.tabUtils.Name = "tabUtils";
            this.tabUtils.Padding = new System.Windows.Forms.Padding(3);
            this.tabUtils.Size = new System.Drawing.Size(741, 513);
            this.tabUtils.TabIndex = 2;
            this.tabUtils.Text = "Utilities";
            this.tabUtils.UseVisualStyleBackColor = true;
            // 
            // lMidState3
            // 
            this.lMidState3.AutoSize = true;
            this.lMidState3.Location = new System.Drawing.Point(324, 261);
            this.lMidState3.Name = "lMidState3";
            this.lMidState3.Size = new System.Drawing.Size(58, 13);
            this.lMidState3.TabIndex = 184;
            this.lMidState3.Text = "MidState3:";
            // 
            // vMidState3A
            // 
            this.vMidState3A.Hexadecimal = true;
            this.vMidState3A.Location = new System.Drawing.Point(316, 463);
            this.vMidState3A.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidState3A.Name = "vMidState3A";
            this.vMidState3A.Size = new System.Drawing.Size(81, 20);
            this.vMidState3A.TabIndex = 174;
            this.vMidState3A.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidState3A
            // 
            this.lMidState3A.AutoSize = true;
            this.lMidState3A.Location = new System.Drawing.Point(296, 465);
            this.lMidState3A.Name = "lMidState3A";
            this.lMidState3A.Size = new System.Drawing.Size(14, 13);
            this.lMidState3A.TabIndex = 180;
            this.lMidState3A.Text = "A";
            // 
            // vMidState3B
            // 
            this.vMidState3B.Hexadecimal = true;
            this.vMidState3B.Location = new System.Drawing.Point(316, 437);
            this.vMidState3B.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidState3B.Name = "vMidState3B";
            this.vMidState3B.Size = new System.Drawing.Size(81, 20);
            this.vMidState3B.TabIndex = 175;
            this.vMidState3B.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidState3B
            // 
            this.lMidState3B.AutoSize = true;
            this.lMidState3B.Location = new System.Drawing.Point(296, 439);
            this.lMidState3B.Name = "lMidState3B";
            this.lMidState3B.Size = new System.Drawing.Size(14, 13);
            this.lMidState3B.TabIndex = 179;
            this.lMidState3B.Text = "B";
            // 
            // vMidState3C
            // 
            this.vMidState3C.Hexadecimal = true;
            this.vMidState3C.Location = new System.Drawing.Point(316, 411);
            this.vMidState3C.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidState3C.Name = "vMidState3C";
            this.vMidState3C.Size = new System.Drawing.Size(81, 20);
            this.vMidState3C.TabIndex = 176;
            this.vMidState3C.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidState3C
            // 
            this.lMidState3C.AutoSize = true;
            this.lMidState3C.Location = new System.Drawing.Point(296, 413);
            this.lMidState3C.Name = "lMidState3C";
            this.lMidState3C.Size = new System.Drawing.Size(14, 13);
            this.lMidState3C.TabIndex = 181;
            this.lMidState3C.Text = "C";
            // 
            // vMidState3D
            // 
            this.vMidState3D.Hexadecimal = true;
            this.vMidState3D.Location = new System.Drawing.Point(316, 385);
            this.vMidState3D.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidState3D.Name = "vMidState3D";
            this.vMidState3D.Size = new System.Drawing.Size(81, 20);
            this.vMidState3D.TabIndex = 170;
            this.vMidState3D.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidState3D
            // 
            this.lMidState3D.AutoSize = true;
            this.lMidState3D.Location = new System.Drawing.Point(296, 387);
            this.lMidState3D.Name = "lMidState3D";
            this.lMidState3D.Size = new System.Drawing.Size(15, 13);
            this.lMidState3D.TabIndex = 183;
            this.lMidState3D.Text = "D";
            // 
            // vMidState3E
            // 
            this.vMidState3E.Hexadecimal = true;
            this.vMidState3E.Location = new System.Drawing.Point(316, 359);
            this.vMidState3E.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidState3E.Name = "vMidState3E";
            this.vMidState3E.Size = new System.Drawing.Size(81, 20);
            this.vMidState3E.TabIndex = 173;
            this.vMidState3E.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidState3E
            // 
            this.lMidState3E.AutoSize = true;
            this.lMidState3E.Location = new System.Drawing.Point(296, 361);
            this.lMidState3E.Name = "lMidState3E";
            this.lMidState3E.Size = new System.Drawing.Size(14, 13);
            this.lMidState3E.TabIndex = 182;
            this.lMidState3E.Text = "E";
            // 
            // vMidState3F
            // 
            this.vMidState3F.Hexadecimal = true;
            this.vMidState3F.Location = new System.Drawing.Point(316, 333);
            this.vMidState3F.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidState3F.Name = "vMidState3F";
            this.vMidState3F.Size = new System.Drawing.Size(81, 20);
            this.vMidState3F.TabIndex = 172;
            this.vMidState3F.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidState3F
            // 
            this.lMidState3F.AutoSize = true;
            this.lMidState3F.Location = new System.Drawing.Point(296, 335);
            this.lMidState3F.Name = "lMidState3F";
            this.lMidState3F.Size = new System.Drawing.Size(13, 13);
            this.lMidState3F.TabIndex = 177;
            this.lMidState3F.Text = "F";
            // 
            // vMidState3G
            // 
            this.vMidState3G.Hexadecimal = true;
            this.vMidState3G.Location = new System.Drawing.Point(316, 307);
            this.vMidState3G.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidState3G.Name = "vMidState3G";
            this.vMidState3G.Size = new System.Drawing.Size(81, 20);
            this.vMidState3G.TabIndex = 171;
            this.vMidState3G.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidState3G
            // 
            this.lMidState3G.AutoSize = true;
            this.lMidState3G.Location = new System.Drawing.Point(296, 309);
            this.lMidState3G.Name = "lMidState3G";
            this.lMidState3G.Size = new System.Drawing.Size(15, 13);
            this.lMidState3G.TabIndex = 178;
            this.lMidState3G.Text = "G";
            // 
            // vMidState3H
            // 
            this.vMidState3H.Hexadecimal = true;
            this.vMidState3H.Location = new System.Drawing.Point(316, 281);
            this.vMidState3H.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidState3H.Name = "vMidState3H";
            this.vMidState3H.Size = new System.Drawing.Size(81, 20);
            this.vMidState3H.TabIndex = 168;
            this.vMidState3H.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidState3H
            // 
            this.lMidState3H.AutoSize = true;
            this.lMidState3H.Location = new System.Drawing.Point(296, 283);
            this.lMidState3H.Name = "lMidState3H";
            this.lMidState3H.Size = new System.Drawing.Size(15, 13);
            this.lMidState3H.TabIndex = 169;
            this.lMidState3H.Text = "H";
            // 
            // lMerkle
            // 
            this.lMerkle.AutoSize = true;
            this.lMerkle.Location = new System.Drawing.Point(190, 261);
            this.lMerkle.Name = "lMerkle";
            this.lMerkle.Size = new System.Drawing.Size(42, 13);
            this.lMerkle.TabIndex = 167;
            this.lMerkle.Text = "Merkle:";
            // 
            // vMerkle3Nonce
            // 
            this.vMerkle3Nonce.Hexadecimal = true;
            this.vMerkle3Nonce.Location = new System.Drawing.Point(182, 359);
            this.vMerkle3Nonce.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMerkle3Nonce.Name = "vMerkle3Nonce";
            this.vMerkle3Nonce.Size = new System.Drawing.Size(81, 20);
            this.vMerkle3Nonce.TabIndex = 163;
            this.vMerkle3Nonce.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMerkle3
            // 
            this.lMerkle3.AutoSize = true;
            this.lMerkle3.Location = new System.Drawing.Point(145, 361);
            this.lMerkle3.Name = "lMerkle3";
            this.lMerkle3.Size = new System.Drawing.Size(37, 13);
            this.lMerkle3.TabIndex = 165;
            this.lMerkle3.Text = "nonce";
            // 
            // vMerkle2
            // 
            this.vMerkle2.Hexadecimal = true;
            this.vMerkle2.Location = new System.Drawing.Point(182, 333);
            this.vMerkle2.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMerkle2.Name = "vMerkle2";
            this.vMerkle2.Size = new System.Drawing.Size(81, 20);
            this.vMerkle2.TabIndex = 162;
            this.vMerkle2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMerkle2
            // 
            this.lMerkle2.AutoSize = true;
            this.lMerkle2.Location = new System.Drawing.Point(162, 335);
            this.lMerkle2.Name = "lMerkle2";
            this.lMerkle2.Size = new System.Drawing.Size(19, 13);
            this.lMerkle2.TabIndex = 166;
            this.lMerkle2.Text = "[2]";
            // 
            // vMerkle1
            // 
            this.vMerkle1.Hexadecimal = true;
            this.vMerkle1.Location = new System.Drawing.Point(182, 307);
            this.vMerkle1.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMerkle1.Name = "vMerkle1";
            this.vMerkle1.Size = new System.Drawing.Size(81, 20);
            this.vMerkle1.TabIndex = 161;
            this.vMerkle1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMerkle1
            // 
            this.lMerkle1.AutoSize = true;
            this.lMerkle1.Location = new System.Drawing.Point(162, 309);
            this.lMerkle1.Name = "lMerkle1";
            this.lMerkle1.Size = new System.Drawing.Size(19, 13);
            this.lMerkle1.TabIndex = 164;
            this.lMerkle1.Text = "[1]";
            // 
            // vMerkle0
            // 
            this.vMerkle0.Hexadecimal = true;
            this.vMerkle0.Location = new System.Drawing.Point(182, 281);
            this.vMerkle0.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMerkle0.Name = "vMerkle0";
            this.vMerkle0.Size = new System.Drawing.Size(81, 20);
            this.vMerkle0.TabIndex = 159;
            this.vMerkle0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMerkle0
            // 
            this.lMerkle0.AutoSize = true;
            this.lMerkle0.Location = new System.Drawing.Point(162, 283);
            this.lMerkle0.Name = "lMerkle0";
            this.lMerkle0.Size = new System.Drawing.Size(19, 13);
            this.lMerkle0.TabIndex = 160;
            this.lMerkle0.Text = "[0]";
            // 
            // bFillData
            // 
            this.bFillData.Location = new System.Drawing.Point(148, 85);
            this.bFillData.Name = "bFillData";
            this.bFillData.Size = new System.Drawing.Size(150, 23);
            this.bFillData.TabIndex = 158;
            this.bFillData.Text = "Fill MidState And Input Data";
            this.bFillData.UseVisualStyleBackColor = true;
            this.bFillData.Click += new System.EventHandler(this.bFillData_Click);
            // 
            // vFillData
            // 
            this.vFillData.FormattingEnabled = true;
            this.vFillData.Items.AddRange(new object[] {
            "DBG_REPLY"});
            this.vFillData.Location = new System.Drawing.Point(48, 87);
            this.vFillData.Name = "vFillData";
            this.vFillData.Size = new System.Drawing.Size(94, 21);
            this.vFillData.TabIndex = 157;
            // 
            // lMidStateWords
            // 
            this.lMidStateWords.AutoSize = true;
            this.lMidStateWords.Location = new System.Drawing.Point(56, 259);
            this.lMidStateWords.Name = "lMidStateWords";
            this.lMidStateWords.Size = new System.Drawing.Size(52, 13);
            this.lMidStateWords.TabIndex = 156;
            this.lMidStateWords.Text = "MidState:";
            // 
            // vMidStateH
            // 
            this.vMidStateH.Hexadecimal = true;
            this.vMidStateH.Location = new System.Drawing.Point(48, 461);
            this.vMidStateH.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidStateH.Name = "vMidStateH";
            this.vMidStateH.Size = new System.Drawing.Size(81, 20);
            this.vMidStateH.TabIndex = 154;
            this.vMidStateH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidStateH
            // 
            this.lMidStateH.AutoSize = true;
            this.lMidStateH.Location = new System.Drawing.Point(28, 463);
            this.lMidStateH.Name = "lMidStateH";
            this.lMidStateH.Size = new System.Drawing.Size(15, 13);
            this.lMidStateH.TabIndex = 155;
            this.lMidStateH.Text = "H";
            // 
            // vMidStateG
            // 
            this.vMidStateG.Hexadecimal = true;
            this.vMidStateG.Location = new System.Drawing.Point(48, 435);
            this.vMidStateG.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidStateG.Name = "vMidStateG";
            this.vMidStateG.Size = new System.Drawing.Size(81, 20);
            this.vMidStateG.TabIndex = 154;
            this.vMidStateG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidStateG
            // 
            this.lMidStateG.AutoSize = true;
            this.lMidStateG.Location = new System.Drawing.Point(28, 437);
            this.lMidStateG.Name = "lMidStateG";
            this.lMidStateG.Size = new System.Drawing.Size(15, 13);
            this.lMidStateG.TabIndex = 155;
            this.lMidStateG.Text = "G";
            // 
            // vMidStateF
            // 
            this.vMidStateF.Hexadecimal = true;
            this.vMidStateF.Location = new System.Drawing.Point(48, 409);
            this.vMidStateF.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidStateF.Name = "vMidStateF";
            this.vMidStateF.Size = new System.Drawing.Size(81, 20);
            this.vMidStateF.TabIndex = 154;
            this.vMidStateF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidStateF
            // 
            this.lMidStateF.AutoSize = true;
            this.lMidStateF.Location = new System.Drawing.Point(28, 411);
            this.lMidStateF.Name = "lMidStateF";
            this.lMidStateF.Size = new System.Drawing.Size(13, 13);
            this.lMidStateF.TabIndex = 155;
            this.lMidStateF.Text = "F";
            // 
            // vMidStateE
            // 
            this.vMidStateE.Hexadecimal = true;
            this.vMidStateE.Location = new System.Drawing.Point(48, 383);
            this.vMidStateE.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidStateE.Name = "vMidStateE";
            this.vMidStateE.Size = new System.Drawing.Size(81, 20);
            this.vMidStateE.TabIndex = 154;
            this.vMidStateE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidStateE
            // 
            this.lMidStateE.AutoSize = true;
            this.lMidStateE.Location = new System.Drawing.Point(28, 385);
            this.lMidStateE.Name = "lMidStateE";
            this.lMidStateE.Size = new System.Drawing.Size(14, 13);
            this.lMidStateE.TabIndex = 155;
            this.lMidStateE.Text = "E";
            // 
            // vMidStateD
            // 
            this.vMidStateD.Hexadecimal = true;
            this.vMidStateD.Location = new System.Drawing.Point(48, 357);
            this.vMidStateD.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidStateD.Name = "vMidStateD";
            this.vMidStateD.Size = new System.Drawing.Size(81, 20);
            this.vMidStateD.TabIndex = 154;
            this.vMidStateD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidStateD
            // 
            this.lMidStateD.AutoSize = true;
            this.lMidStateD.Location = new System.Drawing.Point(28, 359);
            this.lMidStateD.Name = "lMidStateD";
            this.lMidStateD.Size = new System.Drawing.Size(15, 13);
            this.lMidStateD.TabIndex = 155;
            this.lMidStateD.Text = "D";
            // 
            // vMidStateC
            // 
            this.vMidStateC.Hexadecimal = true;
            this.vMidStateC.Location = new System.Drawing.Point(48, 331);
            this.vMidStateC.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidStateC.Name = "vMidStateC";
            this.vMidStateC.Size = new System.Drawing.Size(81, 20);
            this.vMidStateC.TabIndex = 154;
            this.vMidStateC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidStateC
            // 
            this.lMidStateC.AutoSize = true;
            this.lMidStateC.Location = new System.Drawing.Point(28, 333);
            this.lMidStateC.Name = "lMidStateC";
            this.lMidStateC.Size = new System.Drawing.Size(14, 13);
            this.lMidStateC.TabIndex = 155;
            this.lMidStateC.Text = "C";
            // 
            // vMidStateB
            // 
            this.vMidStateB.Hexadecimal = true;
            this.vMidStateB.Location = new System.Drawing.Point(48, 305);
            this.vMidStateB.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidStateB.Name = "vMidStateB";
            this.vMidStateB.Size = new System.Drawing.Size(81, 20);
            this.vMidStateB.TabIndex = 154;
            this.vMidStateB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidStateB
            // 
            this.lMidStateB.AutoSize = true;
            this.lMidStateB.Location = new System.Drawing.Point(28, 307);
            this.lMidStateB.Name = "lMidStateB";
            this.lMidStateB.Size = new System.Drawing.Size(14, 13);
            this.lMidStateB.TabIndex = 155;
            this.lMidStateB.Text = "B";
            // 
            // vMidStateA
            // 
            this.vMidStateA.Hexadecimal = true;
            this.vMidStateA.Location = new System.Drawing.Point(48, 279);
            this.vMidStateA.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMidStateA.Name = "vMidStateA";
            this.vMidStateA.Size = new System.Drawing.Size(81, 20);
            this.vMidStateA.TabIndex = 152;
            this.vMidStateA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lMidStateA
            // 
            this.lMidStateA.AutoSize = true;
            this.lMidStateA.Location = new System.Drawing.Point(28, 281);
            this.lMidStateA.Name = "lMidStateA";
            this.lMidStateA.Size = new System.Drawing.Size(14, 13);
            this.lMidStateA.TabIndex = 153;
            this.lMidStateA.Text = "A";
            // 
            // bHash
            // 
            this.bHash.Location = new System.Drawing.Point(269, 171);
            this.bHash.Name = "bHash";
            this.bHash.Size = new System.Drawing.Size(51, 23);
            this.bHash.TabIndex = 16;
            this.bHash.Text = "Hash";
            this.bHash.UseVisualStyleBackColor = true;
            this.bHash.Click += new System.EventHandler(this.bHash_Click);
            // 
            // bCalcMidState
            // 
            this.bCalcMidState.Location = new System.Drawing.Point(48, 171);
            this.bCalcMidState.Name = "bCalcMidState";
            this.bCalcMidState.Size = new System.Drawing.Size(94, 23);
            this.bCalcMidState.TabIndex = 15;
            this.bCalcMidState.Text = "CalcMidState";
            this.bCalcMidState.UseVisualStyleBackColor = true;
            this.bCalcMidState.Click += new System.EventHandler(this.bCalcMidState_Click);
            // 
            // vDoubleHash
            // 
            this.vDoubleHash.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vDoubleHash.Location = new System.Drawing.Point(48, 226);
            this.vDoubleHash.Name = "vDoubleHash";
            this.vDoubleHash.Size = new System.Drawing.Size(685, 20);
            this.vDoubleHash.TabIndex = 13;
            // 
            // lDoubleHash
            // 
            this.lDoubleHash.AutoSize = true;
            this.lDoubleHash.Location = new System.Drawing.Point(8, 229);
            this.lDoubleHash.Name = "lDoubleHash";
            this.lDoubleHash.Size = new System.Drawing.Size(44, 13);
            this.lDoubleHash.TabIndex = 14;
            this.lDoubleHash.Text = "Double:";
            // 
            // vHashInput
            // 
            this.vHashInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vHashInput.Location = new System.Drawing.Point(48, 145);
            this.vHashInput.Name = "vHashInput";
            this.vHashInput.Size = new System.Drawing.Size(685, 20);
            this.vHashInput.TabIndex = 7;
            // 
            // vMidState
            // 
            this.vMidState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vMidState.Location = new System.Drawing.Point(48, 119);
            this.vMidState.Name = "vMidState";
            this.vMidState.Size = new System.Drawing.Size(685, 20);
            this.vMidState.TabIndex = 11;
            // 
            // lMidState
            // 
            this.lMidState.AutoSize = true;
            this.lMidState.Location = new System.Drawing.Point(-2, 122);
            this.lMidState.Name = "lMidState";
            this.lMidState.Size = new System.Drawing.Size(52, 13);
            this.lMidState.TabIndex = 12;
            this.lMidState.Text = "MidState:";
            // 
            // vHashOutput
            // 
            this.vHashOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vHashOutput.Location = new System.Drawing.Point(48, 200);
            this.vHashOutput.Name = "vHashOutput";
            this.vHashOutput.Size = new System.Drawing.Size(685, 20);
            this.vHashOutput.TabIndex = 9;
            // 
            // lHashInput
            // 
            this.lHashInput.AutoSize = true;
            this.lHashInput.Location = new System.Drawing.Point(16, 148);
            this.lHashInput.Name = "lHashInput";
            this.lHashInput.Size = new System.Drawing.Size(34, 13);
            this.lHashInput.TabIndex = 8;
            this.lHashInput.Text = "Input:";
            // 
            // bHashFromMidState
            // 
            this.bHashFromMidState.Location = new System.Drawing.Point(148, 171);
            this.bHashFromMidState.Name = "bHashFromMidState";
            this.bHashFromMidState.Size = new System.Drawing.Size(115, 23);
            this.bHashFromMidState.TabIndex = 6;
            this.bHashFromMidState.Text = "HashFromMidState";
            this.bHashFromMidState.UseVisualStyleBackColor = true;
            this.bHashFromMidState.Click += new System.EventHandler(this.bHashFromMidState_Click);
            // 
            // bReverseBytes
            // 
            this.bReverseBytes.Location = new System.Drawing.Point(148, 32);
            this.bReverseBytes.Name = "bReverseBytes";
            this.bReverseBytes.Size = new System.Drawing.Size(83, 23);
            this.bReverseBytes.TabIndex = 5;
            this.bReverseBytes.Text = "ReverseBytes";
            this.bReverseBytes.UseVisualStyleBackColor = true;
            this.bReverseBytes.Click += new System.EventHandler(this.bReverseBytes_Click);
            // 
            // bEndianFlip32Bit
            // 
            this.bEndianFlip32Bit.Location = new System.Drawing.Point(48, 32);
            this.bEndianFlip32Bit.Name = "bEndianFlip32Bit";
            this.bEndianFlip32Bit.Size = new System.Drawing.Size(94, 23);
            this.bEndianFlip32Bit.TabIndex = 4;
            this.bEndianFlip32Bit.Text = "EndianFlip32Bit";
            this.bEndianFlip32Bit.UseVisualStyleBackColor = true;
            this.bEndianFlip32Bit.Click += new System.EventHandler(this.bEndianFlip32Bit_Click);
            // 
            // lUtilOutput
            // 
            this.lUtilOutput.AutoSize = true;
            this.lUtilOutput.Location = new System.Drawing.Point(8, 64);
            this.lUtilOutput.Name = "lUtilOutput";
            this.lUtilOutput.Size = new System.Drawing.Size(42, 13);
            this.lUtilOutput.TabIndex = 3;
            this.lUtilOutput.Text = "Output:";
            // 
            // vUtilOutput
            // 
            this.vUtilOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vUtilOutput.Location = new System.Drawing.Point(48, 61);
            this.vUtilOutput.Name = "vUtilOutput";
            this.vUtilOutput.Size = new System.Drawing.Size(685, 20);
            this.vUtilOutput.TabIndex = 2;
            // 
            // lUtilInput
            // 
            this.lUtilInput.AutoSize = true;
            this.lUtilInput.Location = new System.Drawing.Point(8, 9);
            this.lUtilInput.Name = "lUtilInput";
            this.lUtilInput.Size = new System.Drawing.Size(34, 13);
            this.lUtilInput.TabIndex = 1;
            this.lUtilInput.Text = "Input:";
            // 
            // vUtilInput
            // 
            this.vUtilInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vUtilInput.Location = new System.Drawing.Point(48, 6);
            this.vUtilInput.Name = "vUtilInput";
            this.vUtilInput.Size = new System.Drawing.Size(685, 20);
            this.vUtilInput.TabIndex = 0;
            // 
            // lHashOutput
            // 
            this.lHashOutput.AutoSize = true;
            this.lHashOutput.Location = new System.Drawing.Point(8, 203);
            this.lHashOutput.Name = "lHashOutput";
            this.lHashOutput.Size = new System.Drawing.Size(42, 13);
            this.lHashOutput.TabIndex = 10;
            this.lHashOutput.Text = "Output:";
            // 
            // tabAvalon
            // 
            this.tabAvalon.Controls.Add(this.vFlagDebugBreak);
            this.tabAvalon.Controls.Add(this.vFlagSendTestInitWork);
            this.tabAvalon.Controls.Add(this.vProcessTestSerialPort);
            this.tabAvalon.Controls.Add(this.vRCON);
            this.tabAvalon.Controls.Add(this.lRCON);
            this.tabAvalon.Controls.Add(this.vTrackVoltage);
            this.tabAvalon.Controls.Add(this.vFineDecrease);
            this.tabAvalon.Controls.Add(this.vFineIncrease);
            this.tabAvalon.Controls.Add(this.vFinestDiff);
            this.tabAvalon.Controls.Add(this.vFinestTimeout);
            this.tabAvalon.Controls.Add(this.vMeasureCoef);
            this.tabAvalon.Controls.Add(this.vRefVoltage);
            this.tabAvalon.Controls.Add(this.vMinVoltage);
            this.tabAvalon.Controls.Add(this.vMaxDutyCoef);
            this.tabAvalon.Controls.Add(this.vMinDutyCoef);
            this.tabAvalon.Controls.Add(this.vLastVoltage);
            this.tabAvalon.Controls.Add(this.lPWMPeriod);
            this.tabAvalon.Controls.Add(this.vPWMPeriod);
            this.tabAvalon.Controls.Add(this.lPWMDuty);
            this.tabAvalon.Controls.Add(this.vPWMDuty);
            this.tabAvalon.Controls.Add(this.vBuck);
            this.tabAvalon.Controls.Add(this.vFlagSendTestWork);
            this.tabAvalon.Controls.Add(this.vFlagSendWork);
            this.tabAvalon.Controls.Add(this.lLastNonce);
            this.tabAvalon.Controls.Add(this.vLastNonce);
            this.tabAvalon.Controls.Add(this.vVersion);
            this.tabAvalon.Controls.Add(this.vDeviceCode);
            this.tabAvalon.Controls.Add(this.vCSBad);
            this.tabAvalon.Controls.Add(this.lCSBad);
            this.tabAvalon.Controls.Add(this.vError);
            this.tabAvalon.Controls.Add(this.lLastError);
            this.tabAvalon.Controls.Add(this.vSerialPortBuffer);
            this.tabAvalon.Controls.Add(this.lSerialPortBuff);
            this.tabAvalon.Controls.Add(this.cNoConnectAtStartup);
            this.tabAvalon.Controls.Add(this.cNoConnectTimeout);
            this.tabAvalon.Controls.Add(this.cAutoConnect);
            this.tabAvalon.Controls.Add(this.lStatus);
            this.tabAvalon.Controls.Add(this.UARTOutLabel);
            this.tabAvalon.Controls.Add(this.lUartIn);
            this.tabAvalon.Controls.Add(this.UartOutUpdate);
            this.tabAvalon.Controls.Add(this.UartInLabelUpdate);
            this.tabAvalon.Controls.Add(this.vSerialPortBaud);
            this.tabAvalon.Controls.Add(this.lSerialPortBaud);
            this.tabAvalon.Controls.Add(this.vSerialBufferSize);
            this.tabAvalon.Controls.Add(this.lSerialBufferSize);
            this.tabAvalon.Controls.Add(this.lHashClock);
            this.tabAvalon.Controls.Add(this.vHashClock);
            this.tabAvalon.Controls.Add(this.vSendWords);
            this.tabAvalon.Controls.Add(this.lSendWords);
            this.tabAvalon.Controls.Add(this.vClockCFGL);
            this.tabAvalon.Controls.Add(this.vClockCFGH);
            this.tabAvalon.Controls.Add(this.lClockCFG);
            this.tabAvalon.Controls.Add(this.vXCLKIN);
            this.tabAvalon.Controls.Add(this.vPortName);
            this.tabAvalon.Controls.Add(this.lASerialPort);
            this.tabAvalon.Controls.Add(this.bReadRCON);
            this.tabAvalon.Controls.Add(this.bWriteRCON);
            this.tabAvalon.Controls.Add(this.bReadBuckFlags);
            this.tabAvalon.Controls.Add(this.bReadFinestDiff);
            this.tabAvalon.Controls.Add(this.bWriteFinestDiff);
            this.tabAvalon.Controls.Add(this.bReadFinestTimeout);
            this.tabAvalon.Controls.Add(this.bWriteFinestTimeout);
            this.tabAvalon.Controls.Add(this.bReadMeasureCoef);
            this.tabAvalon.Controls.Add(this.bWriteMeasureCoef);
            this.tabAvalon.Controls.Add(this.bReadRefVoltage);
            this.tabAvalon.Controls.Add(this.bWriteRefVoltage);
            this.tabAvalon.Controls.Add(this.bReadMinVoltage);
            this.tabAvalon.Controls.Add(this.bWriteMinVoltage);
            this.tabAvalon.Controls.Add(this.bReadMaxDutyCoef);
            this.tabAvalon.Controls.Add(this.bWriteMaxDutyCoef);
            this.tabAvalon.Controls.Add(this.bReadMinDutyCoef);
            this.tabAvalon.Controls.Add(this.bWriteMinDutyCoef);
            this.tabAvalon.Controls.Add(this.bReadLastVoltage);
            this.tabAvalon.Controls.Add(this.bWriteLastVoltage);
            this.tabAvalon.Controls.Add(this.bReadBuck);
            this.tabAvalon.Controls.Add(this.bReadPWMPeriod);
            this.tabAvalon.Controls.Add(this.bWritePWMPeriod);
            this.tabAvalon.Controls.Add(this.bReadPWMDuty);
            this.tabAvalon.Controls.Add(this.bWritePWMDuty);
            this.tabAvalon.Controls.Add(this.bReadAVADataFlags);
            this.tabAvalon.Controls.Add(this.bReadLastNonce);
            this.tabAvalon.Controls.Add(this.bWriteLastNonce);
            this.tabAvalon.Controls.Add(this.bReadVersion);
            this.tabAvalon.Controls.Add(this.bWriteVersion);
            this.tabAvalon.Controls.Add(this.bReadDeviceCode);
            this.tabAvalon.Controls.Add(this.bWriteDeviceCode);
            this.tabAvalon.Controls.Add(this.bGetHashClock);
            this.tabAvalon.Controls.Add(this.bSetHashClock);
            this.tabAvalon.Controls.Add(this.bReadSendWords);
            this.tabAvalon.Controls.Add(this.bWriteSendWords);
            this.tabAvalon.Controls.Add(this.bReadClockCFG);
            this.tabAvalon.Controls.Add(this.bWriteClockCFG);
            this.tabAvalon.Controls.Add(this.bReadXCLKIN);
            this.tabAvalon.Controls.Add(this.bAConnect);
            this.tabAvalon.Controls.Add(this.lFinestDiff);
            this.tabAvalon.Controls.Add(this.lFinestTimeout);
            this.tabAvalon.Controls.Add(this.lMeasureCoef);
            this.tabAvalon.Controls.Add(this.lRefVoltage);
            this.tabAvalon.Controls.Add(this.lVersion);
            this.tabAvalon.Controls.Add(this.lDeviceCode);
            this.tabAvalon.Controls.Add(this.lMinVoltage);
            this.tabAvalon.Controls.Add(this.lMaxDutyCoef);
            this.tabAvalon.Controls.Add(this.lMinDutyCoef);
            this.tabAvalon.Controls.Add(this.lLastVoltage);
            this.tabAvalon.Location = new System.Drawing.Point(4, 22);
            this.tabAvalon.Name = "tabAvalon";
            this.tabAvalon.Padding = new System.Windows.Forms.Padding(3);
            this.tabAvalon.Size = new System.Drawing.Size(741, 513);
            this.tabAvalon.TabIndex = 3;
            this.tabAvalon.Text = "AvalonTest";
            this.tabAvalon.UseVisualStyleBackColor = true;
            // 
            // vFlagDebugBreak
            // 
            this.vFlagDebugBreak.AutoSize = true;
            this.vFlagDebugBreak.Location = new System.Drawing.Point(336, 86);
            this.vFlagDebugBreak.Name = "vFlagDebugBreak";
            this.vFlagDebugBreak.Size = new System.Drawing.Size(106, 17);
            this.vFlagDebugBreak.TabIndex = 246;
            this.vFlagDebugBreak.Text = "FlagDebugBreak";
            this.vFlagDebugBreak.UseVisualStyleBackColor = true;
            this.vFlagDebugBreak.CheckedChanged += new System.EventHandler(this.vFlagDebugBreak_CheckedChanged);
            // 
            // vFlagSendTestInitWork
            // 
            this.vFlagSendTestInitWork.AutoSize = true;
            this.vFlagSendTestInitWork.Location = new System.Drawing.Point(218, 86);
            this.vFlagSendTestInitWork.Name = "vFlagSendTestInitWork";
            this.vFlagSendTestInitWork.Size = new System.Drawing.Size(112, 17);
            this.vFlagSendTestInitWork.TabIndex = 245;
            this.vFlagSendTestInitWork.Text = "SendTestInitWork";
            this.vFlagSendTestInitWork.UseVisualStyleBackColor = true;
            this.vFlagSendTestInitWork.CheckedChanged += new System.EventHandler(this.vFlagSendTestInitWork_CheckedChanged);
            // 
            // vProcessTestSerialPort
            // 
            this.vProcessTestSerialPort.AutoSize = true;
            this.vProcessTestSerialPort.Location = new System.Drawing.Point(360, 53);
            this.vProcessTestSerialPort.Name = "vProcessTestSerialPort";
            this.vProcessTestSerialPort.Size = new System.Drawing.Size(139, 17);
            this.vProcessTestSerialPort.TabIndex = 244;
            this.vProcessTestSerialPort.Text = "Process Test Serial Port";
            this.vProcessTestSerialPort.UseVisualStyleBackColor = true;
            // 
            // vRCON
            // 
            this.vRCON.Hexadecimal = true;
            this.vRCON.Location = new System.Drawing.Point(103, 324);
            this.vRCON.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vRCON.Name = "vRCON";
            this.vRCON.Size = new System.Drawing.Size(81, 20);
            this.vRCON.TabIndex = 240;
            this.vRCON.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lRCON
            // 
            this.lRCON.AutoSize = true;
            this.lRCON.Location = new System.Drawing.Point(6, 328);
            this.lRCON.Name = "lRCON";
            this.lRCON.Size = new System.Drawing.Size(41, 13);
            this.lRCON.TabIndex = 243;
            this.lRCON.Text = "RCON:";
            // 
            // vTrackVoltage
            // 
            this.vTrackVoltage.AutoSize = true;
            this.vTrackVoltage.Location = new System.Drawing.Point(218, 112);
            this.vTrackVoltage.Name = "vTrackVoltage";
            this.vTrackVoltage.Size = new System.Drawing.Size(90, 17);
            this.vTrackVoltage.TabIndex = 238;
            this.vTrackVoltage.Text = "Fixed Voltage";
            this.vTrackVoltage.UseVisualStyleBackColor = true;
            this.vTrackVoltage.CheckedChanged += new System.EventHandler(this.vTrackVoltage_CheckedChanged);
            // 
            // vFineDecrease
            // 
            this.vFineDecrease.AutoSize = true;
            this.vFineDecrease.Location = new System.Drawing.Point(408, 112);
            this.vFineDecrease.Name = "vFineDecrease";
            this.vFineDecrease.Size = new System.Drawing.Size(95, 17);
            this.vFineDecrease.TabIndex = 237;
            this.vFineDecrease.Text = "Fine Decrease";
            this.vFineDecrease.UseVisualStyleBackColor = true;
            this.vFineDecrease.CheckedChanged += new System.EventHandler(this.vFineDecrease_CheckedChanged);
            // 
            // vFineIncrease
            // 
            this.vFineIncrease.AutoSize = true;
            this.vFineIncrease.Location = new System.Drawing.Point(312, 112);
            this.vFineIncrease.Name = "vFineIncrease";
            this.vFineIncrease.Size = new System.Drawing.Size(90, 17);
            this.vFineIncrease.TabIndex = 236;
            this.vFineIncrease.Text = "Fine Increase";
            this.vFineIncrease.UseVisualStyleBackColor = true;
            this.vFineIncrease.CheckedChanged += new System.EventHandler(this.vFineIncrease_CheckedChanged);
            // 
            // vFinestDiff
            // 
            this.vFinestDiff.Location = new System.Drawing.Point(408, 189);
            this.vFinestDiff.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vFinestDiff.Name = "vFinestDiff";
            this.vFinestDiff.Size = new System.Drawing.Size(81, 20);
            this.vFinestDiff.TabIndex = 232;
            this.vFinestDiff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vFinestTimeout
            // 
            this.vFinestTimeout.Location = new System.Drawing.Point(408, 215);
            this.vFinestTimeout.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vFinestTimeout.Name = "vFinestTimeout";
            this.vFinestTimeout.Size = new System.Drawing.Size(81, 20);
            this.vFinestTimeout.TabIndex = 228;
            this.vFinestTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vMeasureCoef
            // 
            this.vMeasureCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vMeasureCoef.Location = new System.Drawing.Point(624, 194);
            this.vMeasureCoef.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMeasureCoef.Name = "vMeasureCoef";
            this.vMeasureCoef.Size = new System.Drawing.Size(81, 20);
            this.vMeasureCoef.TabIndex = 224;
            this.vMeasureCoef.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vRefVoltage
            // 
            this.vRefVoltage.Location = new System.Drawing.Point(408, 241);
            this.vRefVoltage.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vRefVoltage.Name = "vRefVoltage";
            this.vRefVoltage.Size = new System.Drawing.Size(81, 20);
            this.vRefVoltage.TabIndex = 220;
            this.vRefVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vMinVoltage
            // 
            this.vMinVoltage.Location = new System.Drawing.Point(408, 267);
            this.vMinVoltage.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMinVoltage.Name = "vMinVoltage";
            this.vMinVoltage.Size = new System.Drawing.Size(81, 20);
            this.vMinVoltage.TabIndex = 216;
            this.vMinVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vMaxDutyCoef
            // 
            this.vMaxDutyCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vMaxDutyCoef.Location = new System.Drawing.Point(624, 217);
            this.vMaxDutyCoef.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMaxDutyCoef.Name = "vMaxDutyCoef";
            this.vMaxDutyCoef.Size = new System.Drawing.Size(81, 20);
            this.vMaxDutyCoef.TabIndex = 212;
            this.vMaxDutyCoef.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vMinDutyCoef
            // 
            this.vMinDutyCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vMinDutyCoef.Location = new System.Drawing.Point(624, 241);
            this.vMinDutyCoef.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vMinDutyCoef.Name = "vMinDutyCoef";
            this.vMinDutyCoef.Size = new System.Drawing.Size(81, 20);
            this.vMinDutyCoef.TabIndex = 208;
            this.vMinDutyCoef.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vLastVoltage
            // 
            this.vLastVoltage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vLastVoltage.Location = new System.Drawing.Point(624, 267);
            this.vLastVoltage.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vLastVoltage.Name = "vLastVoltage";
            this.vLastVoltage.Size = new System.Drawing.Size(81, 20);
            this.vLastVoltage.TabIndex = 204;
            this.vLastVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lPWMPeriod
            // 
            this.lPWMPeriod.AutoSize = true;
            this.lPWMPeriod.Location = new System.Drawing.Point(6, 271);
            this.lPWMPeriod.Name = "lPWMPeriod";
            this.lPWMPeriod.Size = new System.Drawing.Size(67, 13);
            this.lPWMPeriod.TabIndex = 202;
            this.lPWMPeriod.Text = "PWMPeriod:";
            // 
            // vPWMPeriod
            // 
            this.vPWMPeriod.Location = new System.Drawing.Point(103, 267);
            this.vPWMPeriod.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vPWMPeriod.Name = "vPWMPeriod";
            this.vPWMPeriod.Size = new System.Drawing.Size(81, 20);
            this.vPWMPeriod.TabIndex = 199;
            this.vPWMPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lPWMDuty
            // 
            this.lPWMDuty.AutoSize = true;
            this.lPWMDuty.Location = new System.Drawing.Point(6, 245);
            this.lPWMDuty.Name = "lPWMDuty";
            this.lPWMDuty.Size = new System.Drawing.Size(59, 13);
            this.lPWMDuty.TabIndex = 198;
            this.lPWMDuty.Text = "PWMDuty:";
            // 
            // vPWMDuty
            // 
            this.vPWMDuty.Location = new System.Drawing.Point(103, 241);
            this.vPWMDuty.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vPWMDuty.Name = "vPWMDuty";
            this.vPWMDuty.Size = new System.Drawing.Size(81, 20);
            this.vPWMDuty.TabIndex = 195;
            this.vPWMDuty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vBuck
            // 
            this.vBuck.AutoSize = true;
            this.vBuck.Location = new System.Drawing.Point(133, 113);
            this.vBuck.Name = "vBuck";
            this.vBuck.Size = new System.Drawing.Size(51, 17);
            this.vBuck.TabIndex = 194;
            this.vBuck.Text = "Buck";
            this.vBuck.UseVisualStyleBackColor = true;
            this.vBuck.CheckedChanged += new System.EventHandler(this.vBuck_CheckedChanged);
            // 
            // vFlagSendTestWork
            // 
            this.vFlagSendTestWork.AutoSize = true;
            this.vFlagSendTestWork.Location = new System.Drawing.Point(107, 86);
            this.vFlagSendTestWork.Name = "vFlagSendTestWork";
            this.vFlagSendTestWork.Size = new System.Drawing.Size(98, 17);
            this.vFlagSendTestWork.TabIndex = 193;
            this.vFlagSendTestWork.Text = "SendTestWork";
            this.vFlagSendTestWork.UseVisualStyleBackColor = true;
            this.vFlagSendTestWork.CheckedChanged += new System.EventHandler(this.vFlagSendTestWork_CheckedChanged);
            // 
            // vFlagSendWork
            // 
            this.vFlagSendWork.AutoSize = true;
            this.vFlagSendWork.Location = new System.Drawing.Point(32, 86);
            this.vFlagSendWork.Name = "vFlagSendWork";
            this.vFlagSendWork.Size = new System.Drawing.Size(77, 17);
            this.vFlagSendWork.TabIndex = 192;
            this.vFlagSendWork.Text = "SendWork";
            this.vFlagSendWork.UseVisualStyleBackColor = true;
            this.vFlagSendWork.CheckedChanged += new System.EventHandler(this.vFlagSendWork_CheckedChanged);
            // 
            // lLastNonce
            // 
            this.lLastNonce.AutoSize = true;
            this.lLastNonce.Location = new System.Drawing.Point(6, 217);
            this.lLastNonce.Name = "lLastNonce";
            this.lLastNonce.Size = new System.Drawing.Size(65, 13);
            this.lLastNonce.TabIndex = 188;
            this.lLastNonce.Text = "Last Nonce:";
            // 
            // vLastNonce
            // 
            this.vLastNonce.Hexadecimal = true;
            this.vLastNonce.Location = new System.Drawing.Point(103, 215);
            this.vLastNonce.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vLastNonce.Name = "vLastNonce";
            this.vLastNonce.Size = new System.Drawing.Size(81, 20);
            this.vLastNonce.TabIndex = 187;
            this.vLastNonce.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vVersion
            // 
            this.vVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vVersion.Hexadecimal = true;
            this.vVersion.Location = new System.Drawing.Point(624, 168);
            this.vVersion.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vVersion.Name = "vVersion";
            this.vVersion.Size = new System.Drawing.Size(81, 20);
            this.vVersion.TabIndex = 186;
            this.vVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vDeviceCode
            // 
            this.vDeviceCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vDeviceCode.Hexadecimal = true;
            this.vDeviceCode.Location = new System.Drawing.Point(624, 142);
            this.vDeviceCode.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vDeviceCode.Name = "vDeviceCode";
            this.vDeviceCode.Size = new System.Drawing.Size(81, 20);
            this.vDeviceCode.TabIndex = 182;
            this.vDeviceCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vCSBad
            // 
            this.vCSBad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vCSBad.Location = new System.Drawing.Point(667, 89);
            this.vCSBad.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vCSBad.Name = "vCSBad";
            this.vCSBad.Size = new System.Drawing.Size(66, 20);
            this.vCSBad.TabIndex = 177;
            this.vCSBad.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lCSBad
            // 
            this.lCSBad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lCSBad.AutoSize = true;
            this.lCSBad.Location = new System.Drawing.Point(581, 91);
            this.lCSBad.Name = "lCSBad";
            this.lCSBad.Size = new System.Drawing.Size(84, 13);
            this.lCSBad.TabIndex = 178;
            this.lCSBad.Text = "CheckSum Bad:";
            // 
            // vError
            // 
            this.vError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vError.Location = new System.Drawing.Point(633, 115);
            this.vError.Name = "vError";
            this.vError.Size = new System.Drawing.Size(100, 20);
            this.vError.TabIndex = 175;
            this.vError.Text = "No Errors";
            // 
            // lLastError
            // 
            this.lLastError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lLastError.AutoSize = true;
            this.lLastError.Location = new System.Drawing.Point(576, 118);
            this.lLastError.Name = "lLastError";
            this.lLastError.Size = new System.Drawing.Size(55, 13);
            this.lLastError.TabIndex = 176;
            this.lLastError.Text = "Last Error:";
            // 
            // vSerialPortBuffer
            // 
            this.vSerialPortBuffer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vSerialPortBuffer.Location = new System.Drawing.Point(667, 63);
            this.vSerialPortBuffer.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vSerialPortBuffer.Name = "vSerialPortBuffer";
            this.vSerialPortBuffer.Size = new System.Drawing.Size(66, 20);
            this.vSerialPortBuffer.TabIndex = 173;
            this.vSerialPortBuffer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lSerialPortBuff
            // 
            this.lSerialPortBuff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lSerialPortBuff.AutoSize = true;
            this.lSerialPortBuff.Location = new System.Drawing.Point(593, 65);
            this.lSerialPortBuff.Name = "lSerialPortBuff";
            this.lSerialPortBuff.Size = new System.Drawing.Size(72, 13);
            this.lSerialPortBuff.TabIndex = 174;
            this.lSerialPortBuff.Text = "Buffer Usage:";
            // 
            // cNoConnectAtStartup
            // 
            this.cNoConnectAtStartup.AutoSize = true;
            this.cNoConnectAtStartup.Checked = true;
            this.cNoConnectAtStartup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cNoConnectAtStartup.Location = new System.Drawing.Point(199, 36);
            this.cNoConnectAtStartup.Name = "cNoConnectAtStartup";
            this.cNoConnectAtStartup.Size = new System.Drawing.Size(124, 17);
            this.cNoConnectAtStartup.TabIndex = 172;
            this.cNoConnectAtStartup.Text = "NoConnectAtStartup";
            this.cNoConnectAtStartup.UseVisualStyleBackColor = true;
            // 
            // cNoConnectTimeout
            // 
            this.cNoConnectTimeout.AutoSize = true;
            this.cNoConnectTimeout.Location = new System.Drawing.Point(199, 53);
            this.cNoConnectTimeout.Name = "cNoConnectTimeout";
            this.cNoConnectTimeout.Size = new System.Drawing.Size(118, 17);
            this.cNoConnectTimeout.TabIndex = 171;
            this.cNoConnectTimeout.Text = "NoConnectTimeout";
            this.cNoConnectTimeout.UseVisualStyleBackColor = true;
            // 
            // cAutoConnect
            // 
            this.cAutoConnect.AutoSize = true;
            this.cAutoConnect.Location = new System.Drawing.Point(199, 16);
            this.cAutoConnect.Name = "cAutoConnect";
            this.cAutoConnect.Size = new System.Drawing.Size(91, 17);
            this.cAutoConnect.TabIndex = 170;
            this.cAutoConnect.Text = "Auto Connect";
            this.cAutoConnect.UseVisualStyleBackColor = true;
            this.cAutoConnect.CheckedChanged += new System.EventHandler(this.cAutoConnect_CheckedChanged);
            // 
            // lStatus
            // 
            this.lStatus.AutoSize = true;
            this.lStatus.Location = new System.Drawing.Point(293, 16);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(66, 13);
            this.lStatus.TabIndex = 169;
            this.lStatus.Text = "Status Label";
            // 
            // UARTOutLabel
            // 
            this.UARTOutLabel.AutoSize = true;
            this.UARTOutLabel.Location = new System.Drawing.Point(22, 41);
            this.UARTOutLabel.Name = "UARTOutLabel";
            this.UARTOutLabel.Size = new System.Drawing.Size(86, 13);
            this.UARTOutLabel.TabIndex = 168;
            this.UARTOutLabel.Text = "UART Out Label";
            // 
            // lUartIn
            // 
            this.lUartIn.AutoSize = true;
            this.lUartIn.Location = new System.Drawing.Point(22, 58);
            this.lUartIn.Name = "lUartIn";
            this.lUartIn.Size = new System.Drawing.Size(78, 13);
            this.lUartIn.TabIndex = 165;
            this.lUartIn.Text = "UART In Label";
            // 
            // UartOutUpdate
            // 
            this.UartOutUpdate.AutoSize = true;
            this.UartOutUpdate.Location = new System.Drawing.Point(6, 57);
            this.UartOutUpdate.Name = "UartOutUpdate";
            this.UartOutUpdate.Size = new System.Drawing.Size(15, 14);
            this.UartOutUpdate.TabIndex = 167;
            this.UartOutUpdate.UseVisualStyleBackColor = true;
            // 
            // UartInLabelUpdate
            // 
            this.UartInLabelUpdate.AutoSize = true;
            this.UartInLabelUpdate.Location = new System.Drawing.Point(6, 40);
            this.UartInLabelUpdate.Name = "UartInLabelUpdate";
            this.UartInLabelUpdate.Size = new System.Drawing.Size(15, 14);
            this.UartInLabelUpdate.TabIndex = 166;
            this.UartInLabelUpdate.UseVisualStyleBackColor = true;
            // 
            // vSerialPortBaud
            // 
            this.vSerialPortBaud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vSerialPortBaud.Location = new System.Drawing.Point(667, 14);
            this.vSerialPortBaud.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vSerialPortBaud.Name = "vSerialPortBaud";
            this.vSerialPortBaud.Size = new System.Drawing.Size(66, 20);
            this.vSerialPortBaud.TabIndex = 163;
            this.vSerialPortBaud.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lSerialPortBaud
            // 
            this.lSerialPortBaud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lSerialPortBaud.AutoSize = true;
            this.lSerialPortBaud.Location = new System.Drawing.Point(630, 17);
            this.lSerialPortBaud.Name = "lSerialPortBaud";
            this.lSerialPortBaud.Size = new System.Drawing.Size(35, 13);
            this.lSerialPortBaud.TabIndex = 164;
            this.lSerialPortBaud.Text = "Baud:";
            // 
            // vSerialBufferSize
            // 
            this.vSerialBufferSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vSerialBufferSize.Location = new System.Drawing.Point(667, 40);
            this.vSerialBufferSize.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vSerialBufferSize.Name = "vSerialBufferSize";
            this.vSerialBufferSize.Size = new System.Drawing.Size(66, 20);
            this.vSerialBufferSize.TabIndex = 161;
            this.vSerialBufferSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.vSerialBufferSize.Value = new decimal(new int[] {
            16384,
            0,
            0,
            0});
            // 
            // lSerialBufferSize
            // 
            this.lSerialBufferSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lSerialBufferSize.AutoSize = true;
            this.lSerialBufferSize.Location = new System.Drawing.Point(604, 42);
            this.lSerialBufferSize.Name = "lSerialBufferSize";
            this.lSerialBufferSize.Size = new System.Drawing.Size(61, 13);
            this.lSerialBufferSize.TabIndex = 162;
            this.lSerialBufferSize.Text = "Buffer Size:";
            // 
            // lHashClock
            // 
            this.lHashClock.AutoSize = true;
            this.lHashClock.Location = new System.Drawing.Point(6, 191);
            this.lHashClock.Name = "lHashClock";
            this.lHashClock.Size = new System.Drawing.Size(65, 13);
            this.lHashClock.TabIndex = 158;
            this.lHashClock.Text = "Hash Clock:";
            // 
            // vHashClock
            // 
            this.vHashClock.Location = new System.Drawing.Point(103, 189);
            this.vHashClock.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.vHashClock.Name = "vHashClock";
            this.vHashClock.Size = new System.Drawing.Size(81, 20);
            this.vHashClock.TabIndex = 157;
            this.vHashClock.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vSendWords
            // 
            this.vSendWords.Location = new System.Drawing.Point(103, 137);
            this.vSendWords.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.vSendWords.Name = "vSendWords";
            this.vSendWords.Size = new System.Drawing.Size(81, 20);
            this.vSendWords.TabIndex = 156;
            this.vSendWords.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lSendWords
            // 
            this.lSendWords.AutoSize = true;
            this.lSendWords.Location = new System.Drawing.Point(6, 139);
            this.lSendWords.Name = "lSendWords";
            this.lSendWords.Size = new System.Drawing.Size(66, 13);
            this.lSendWords.TabIndex = 153;
            this.lSendWords.Text = "SendWords:";
            // 
            // vClockCFGL
            // 
            this.vClockCFGL.Hexadecimal = true;
            this.vClockCFGL.Location = new System.Drawing.Point(190, 163);
            this.vClockCFGL.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vClockCFGL.Name = "vClockCFGL";
            this.vClockCFGL.Size = new System.Drawing.Size(81, 20);
            this.vClockCFGL.TabIndex = 152;
            this.vClockCFGL.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // vClockCFGH
            // 
            this.vClockCFGH.Hexadecimal = true;
            this.vClockCFGH.Location = new System.Drawing.Point(103, 163);
            this.vClockCFGH.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.vClockCFGH.Name = "vClockCFGH";
            this.vClockCFGH.Size = new System.Drawing.Size(81, 20);
            this.vClockCFGH.TabIndex = 151;
            this.vClockCFGH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lClockCFG
            // 
            this.lClockCFG.AutoSize = true;
            this.lClockCFG.Location = new System.Drawing.Point(6, 165);
            this.lClockCFG.Name = "lClockCFG";
            this.lClockCFG.Size = new System.Drawing.Size(58, 13);
            this.lClockCFG.TabIndex = 148;
            this.lClockCFG.Text = "ClockCFG:";
            // 
            // vXCLKIN
            // 
            this.vXCLKIN.AutoSize = true;
            this.vXCLKIN.Location = new System.Drawing.Point(32, 113);
            this.vXCLKIN.Name = "vXCLKIN";
            this.vXCLKIN.Size = new System.Drawing.Size(64, 17);
            this.vXCLKIN.TabIndex = 147;
            this.vXCLKIN.Text = "XCLKIN";
            this.vXCLKIN.UseVisualStyleBackColor = true;
            this.vXCLKIN.CheckedChanged += new System.EventHandler(this.vXCLKIN_CheckedChanged);
            // 
            // vPortName
            // 
            this.vPortName.FormattingEnabled = true;
            this.vPortName.Location = new System.Drawing.Point(41, 14);
            this.vPortName.Name = "vPortName";
            this.vPortName.Size = new System.Drawing.Size(66, 21);
            this.vPortName.TabIndex = 53;
            this.vPortName.DropDown += new System.EventHandler(this.vPortName_DropDown);
            // 
            // lASerialPort
            // 
            this.lASerialPort.AutoSize = true;
            this.lASerialPort.Location = new System.Drawing.Point(3, 17);
            this.lASerialPort.Name = "lASerialPort";
            this.lASerialPort.Size = new System.Drawing.Size(36, 13);
            this.lASerialPort.TabIndex = 54;
            this.lASerialPort.Text = "Serial:";
            // 
            // bReadRCON
            // 
            this.bReadRCON.Image = ((System.Drawing.Image)(resources.GetObject("bReadRCON.Image")));
            this.bReadRCON.Location = new System.Drawing.Point(75, 324);
            this.bReadRCON.Name = "bReadRCON";
            this.bReadRCON.Size = new System.Drawing.Size(22, 20);
            this.bReadRCON.TabIndex = 242;
            this.bReadRCON.UseVisualStyleBackColor = true;
            this.bReadRCON.Click += new System.EventHandler(this.bReadRCON_Click);
            // 
            // bWriteRCON
            // 
            this.bWriteRCON.Image = ((System.Drawing.Image)(resources.GetObject("bWriteRCON.Image")));
            this.bWriteRCON.Location = new System.Drawing.Point(190, 324);
            this.bWriteRCON.Name = "bWriteRCON";
            this.bWriteRCON.Size = new System.Drawing.Size(22, 20);
            this.bWriteRCON.TabIndex = 241;
            this.bWriteRCON.UseVisualStyleBackColor = true;
            this.bWriteRCON.Click += new System.EventHandler(this.bWriteRCON_Click);
            // 
            // bReadBuckFlags
            // 
            this.bReadBuckFlags.Image = ((System.Drawing.Image)(resources.GetObject("bReadBuckFlags.Image")));
            this.bReadBuckFlags.Location = new System.Drawing.Point(190, 108);
            this.bReadBuckFlags.Name = "bReadBuckFlags";
            this.bReadBuckFlags.Size = new System.Drawing.Size(22, 22);
            this.bReadBuckFlags.TabIndex = 239;
            this.bReadBuckFlags.UseVisualStyleBackColor = true;
            this.bReadBuckFlags.Click += new System.EventHandler(this.bReadBuckFlags_Click);
            // 
            // bReadFinestDiff
            // 
            this.bReadFinestDiff.Image = ((System.Drawing.Image)(resources.GetObject("bReadFinestDiff.Image")));
            this.bReadFinestDiff.Location = new System.Drawing.Point(380, 189);
            this.bReadFinestDiff.Name = "bReadFinestDiff";
            this.bReadFinestDiff.Size = new System.Drawing.Size(22, 20);
            this.bReadFinestDiff.TabIndex = 234;
            this.bReadFinestDiff.UseVisualStyleBackColor = true;
            this.bReadFinestDiff.Click += new System.EventHandler(this.bReadFinestDiff_Click);
            // 
            // bWriteFinestDiff
            // 
            this.bWriteFinestDiff.Image = ((System.Drawing.Image)(resources.GetObject("bWriteFinestDiff.Image")));
            this.bWriteFinestDiff.Location = new System.Drawing.Point(495, 189);
            this.bWriteFinestDiff.Name = "bWriteFinestDiff";
            this.bWriteFinestDiff.Size = new System.Drawing.Size(22, 20);
            this.bWriteFinestDiff.TabIndex = 233;
            this.bWriteFinestDiff.UseVisualStyleBackColor = true;
            this.bWriteFinestDiff.Click += new System.EventHandler(this.bWriteFinestDiff_Click);
            // 
            // bReadFinestTimeout
            // 
            this.bReadFinestTimeout.Image = ((System.Drawing.Image)(resources.GetObject("bReadFinestTimeout.Image")));
            this.bReadFinestTimeout.Location = new System.Drawing.Point(380, 215);
            this.bReadFinestTimeout.Name = "bReadFinestTimeout";
            this.bReadFinestTimeout.Size = new System.Drawing.Size(22, 20);
            this.bReadFinestTimeout.TabIndex = 230;
            this.bReadFinestTimeout.UseVisualStyleBackColor = true;
            this.bReadFinestTimeout.Click += new System.EventHandler(this.bReadFinestTimeout_Click);
            // 
            // bWriteFinestTimeout
            // 
            this.bWriteFinestTimeout.Image = ((System.Drawing.Image)(resources.GetObject("bWriteFinestTimeout.Image")));
            this.bWriteFinestTimeout.Location = new System.Drawing.Point(495, 215);
            this.bWriteFinestTimeout.Name = "bWriteFinestTimeout";
            this.bWriteFinestTimeout.Size = new System.Drawing.Size(22, 20);
            this.bWriteFinestTimeout.TabIndex = 229;
            this.bWriteFinestTimeout.UseVisualStyleBackColor = true;
            this.bWriteFinestTimeout.Click += new System.EventHandler(this.bWriteFinestTimeout_Click);
            // 
            // bReadMeasureCoef
            // 
            this.bReadMeasureCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bReadMeasureCoef.Image = ((System.Drawing.Image)(resources.GetObject("bReadMeasureCoef.Image")));
            this.bReadMeasureCoef.Location = new System.Drawing.Point(596, 194);
            this.bReadMeasureCoef.Name = "bReadMeasureCoef";
            this.bReadMeasureCoef.Size = new System.Drawing.Size(22, 20);
            this.bReadMeasureCoef.TabIndex = 226;
            this.bReadMeasureCoef.UseVisualStyleBackColor = true;
            this.bReadMeasureCoef.Click += new System.EventHandler(this.bReadMeasureCoef_Click);
            // 
            // bWriteMeasureCoef
            // 
            this.bWriteMeasureCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bWriteMeasureCoef.Image = ((System.Drawing.Image)(resources.GetObject("bWriteMeasureCoef.Image")));
            this.bWriteMeasureCoef.Location = new System.Drawing.Point(711, 194);
            this.bWriteMeasureCoef.Name = "bWriteMeasureCoef";
            this.bWriteMeasureCoef.Size = new System.Drawing.Size(22, 20);
            this.bWriteMeasureCoef.TabIndex = 225;
            this.bWriteMeasureCoef.UseVisualStyleBackColor = true;
            this.bWriteMeasureCoef.Click += new System.EventHandler(this.bWriteMeasureCoef_Click);
            // 
            // bReadRefVoltage
            // 
            this.bReadRefVoltage.Image = ((System.Drawing.Image)(resources.GetObject("bReadRefVoltage.Image")));
            this.bReadRefVoltage.Location = new System.Drawing.Point(380, 241);
            this.bReadRefVoltage.Name = "bReadRefVoltage";
            this.bReadRefVoltage.Size = new System.Drawing.Size(22, 20);
            this.bReadRefVoltage.TabIndex = 222;
            this.bReadRefVoltage.UseVisualStyleBackColor = true;
            this.bReadRefVoltage.Click += new System.EventHandler(this.bReadRefVoltage_Click);
            // 
            // bWriteRefVoltage
            // 
            this.bWriteRefVoltage.Image = ((System.Drawing.Image)(resources.GetObject("bWriteRefVoltage.Image")));
            this.bWriteRefVoltage.Location = new System.Drawing.Point(495, 241);
            this.bWriteRefVoltage.Name = "bWriteRefVoltage";
            this.bWriteRefVoltage.Size = new System.Drawing.Size(22, 20);
            this.bWriteRefVoltage.TabIndex = 221;
            this.bWriteRefVoltage.UseVisualStyleBackColor = true;
            this.bWriteRefVoltage.Click += new System.EventHandler(this.bWriteRefVoltage_Click);
            // 
            // bReadMinVoltage
            // 
            this.bReadMinVoltage.Image = ((System.Drawing.Image)(resources.GetObject("bReadMinVoltage.Image")));
            this.bReadMinVoltage.Location = new System.Drawing.Point(380, 267);
            this.bReadMinVoltage.Name = "bReadMinVoltage";
            this.bReadMinVoltage.Size = new System.Drawing.Size(22, 20);
            this.bReadMinVoltage.TabIndex = 218;
            this.bReadMinVoltage.UseVisualStyleBackColor = true;
            this.bReadMinVoltage.Click += new System.EventHandler(this.bReadMinVoltage_Click);
            // 
            // bWriteMinVoltage
            // 
            this.bWriteMinVoltage.Image = ((System.Drawing.Image)(resources.GetObject("bWriteMinVoltage.Image")));
            this.bWriteMinVoltage.Location = new System.Drawing.Point(495, 267);
            this.bWriteMinVoltage.Name = "bWriteMinVoltage";
            this.bWriteMinVoltage.Size = new System.Drawing.Size(22, 20);
            this.bWriteMinVoltage.TabIndex = 217;
            this.bWriteMinVoltage.UseVisualStyleBackColor = true;
            this.bWriteMinVoltage.Click += new System.EventHandler(this.bWriteMinVoltage_Click);
            // 
            // bReadMaxDutyCoef
            // 
            this.bReadMaxDutyCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bReadMaxDutyCoef.Image = ((System.Drawing.Image)(resources.GetObject("bReadMaxDutyCoef.Image")));
            this.bReadMaxDutyCoef.Location = new System.Drawing.Point(596, 217);
            this.bReadMaxDutyCoef.Name = "bReadMaxDutyCoef";
            this.bReadMaxDutyCoef.Size = new System.Drawing.Size(22, 20);
            this.bReadMaxDutyCoef.TabIndex = 214;
            this.bReadMaxDutyCoef.UseVisualStyleBackColor = true;
            this.bReadMaxDutyCoef.Click += new System.EventHandler(this.bReadMaxDutyCoef_Click);
            // 
            // bWriteMaxDutyCoef
            // 
            this.bWriteMaxDutyCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bWriteMaxDutyCoef.Image = ((System.Drawing.Image)(resources.GetObject("bWriteMaxDutyCoef.Image")));
            this.bWriteMaxDutyCoef.Location = new System.Drawing.Point(711, 217);
            this.bWriteMaxDutyCoef.Name = "bWriteMaxDutyCoef";
            this.bWriteMaxDutyCoef.Size = new System.Drawing.Size(22, 20);
            this.bWriteMaxDutyCoef.TabIndex = 213;
            this.bWriteMaxDutyCoef.UseVisualStyleBackColor = true;
            this.bWriteMaxDutyCoef.Click += new System.EventHandler(this.bWriteMaxDutyCoef_Click);
            // 
            // bReadMinDutyCoef
            // 
            this.bReadMinDutyCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bReadMinDutyCoef.Image = ((System.Drawing.Image)(resources.GetObject("bReadMinDutyCoef.Image")));
            this.bReadMinDutyCoef.Location = new System.Drawing.Point(596, 241);
            this.bReadMinDutyCoef.Name = "bReadMinDutyCoef";
            this.bReadMinDutyCoef.Size = new System.Drawing.Size(22, 20);
            this.bReadMinDutyCoef.TabIndex = 210;
            this.bReadMinDutyCoef.UseVisualStyleBackColor = true;
            this.bReadMinDutyCoef.Click += new System.EventHandler(this.bReadMinDutyCoef_Click);
            // 
            // bWriteMinDutyCoef
            // 
            this.bWriteMinDutyCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bWriteMinDutyCoef.Image = ((System.Drawing.Image)(resources.GetObject("bWriteMinDutyCoef.Image")));
            this.bWriteMinDutyCoef.Location = new System.Drawing.Point(711, 241);
            this.bWriteMinDutyCoef.Name = "bWriteMinDutyCoef";
            this.bWriteMinDutyCoef.Size = new System.Drawing.Size(22, 20);
            this.bWriteMinDutyCoef.TabIndex = 209;
            this.bWriteMinDutyCoef.UseVisualStyleBackColor = true;
            this.bWriteMinDutyCoef.Click += new System.EventHandler(this.bWriteMinDutyCoef_Click);
            // 
            // bReadLastVoltage
            // 
            this.bReadLastVoltage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bReadLastVoltage.Image = ((System.Drawing.Image)(resources.GetObject("bReadLastVoltage.Image")));
            this.bReadLastVoltage.Location = new System.Drawing.Point(596, 267);
            this.bReadLastVoltage.Name = "bReadLastVoltage";
            this.bReadLastVoltage.Size = new System.Drawing.Size(22, 20);
            this.bReadLastVoltage.TabIndex = 206;
            this.bReadLastVoltage.UseVisualStyleBackColor = true;
            this.bReadLastVoltage.Click += new System.EventHandler(this.bReadLastVoltage_Click);
            // 
            // bWriteLastVoltage
            // 
            this.bWriteLastVoltage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bWriteLastVoltage.Image = ((System.Drawing.Image)(resources.GetObject("bWriteLastVoltage.Image")));
            this.bWriteLastVoltage.Location = new System.Drawing.Point(711, 267);
            this.bWriteLastVoltage.Name = "bWriteLastVoltage";
            this.bWriteLastVoltage.Size = new System.Drawing.Size(22, 20);
            this.bWriteLastVoltage.TabIndex = 205;
            this.bWriteLastVoltage.UseVisualStyleBackColor = true;
            this.bWriteLastVoltage.Click += new System.EventHandler(this.bWriteLastVoltage_Click);
            // 
            // bReadBuck
            // 
            this.bReadBuck.Image = ((System.Drawing.Image)(resources.GetObject("bReadBuck.Image")));
            this.bReadBuck.Location = new System.Drawing.Point(103, 109);
            this.bReadBuck.Name = "bReadBuck";
            this.bReadBuck.Size = new System.Drawing.Size(22, 22);
            this.bReadBuck.TabIndex = 203;
            this.bReadBuck.UseVisualStyleBackColor = true;
            this.bReadBuck.Click += new System.EventHandler(this.bReadBuck_Click);
            // 
            // bReadPWMPeriod
            // 
            this.bReadPWMPeriod.Image = ((System.Drawing.Image)(resources.GetObject("bReadPWMPeriod.Image")));
            this.bReadPWMPeriod.Location = new System.Drawing.Point(75, 267);
            this.bReadPWMPeriod.Name = "bReadPWMPeriod";
            this.bReadPWMPeriod.Size = new System.Drawing.Size(22, 20);
            this.bReadPWMPeriod.TabIndex = 201;
            this.bReadPWMPeriod.UseVisualStyleBackColor = true;
            this.bReadPWMPeriod.Click += new System.EventHandler(this.bReadPWMPeriod_Click);
            // 
            // bWritePWMPeriod
            // 
            this.bWritePWMPeriod.Image = ((System.Drawing.Image)(resources.GetObject("bWritePWMPeriod.Image")));
            this.bWritePWMPeriod.Location = new System.Drawing.Point(190, 267);
            this.bWritePWMPeriod.Name = "bWritePWMPeriod";
            this.bWritePWMPeriod.Size = new System.Drawing.Size(22, 20);
            this.bWritePWMPeriod.TabIndex = 200;
            this.bWritePWMPeriod.UseVisualStyleBackColor = true;
            this.bWritePWMPeriod.Click += new System.EventHandler(this.bWritePWMPeriod_Click);
            // 
            // bReadPWMDuty
            // 
            this.bReadPWMDuty.Image = ((System.Drawing.Image)(resources.GetObject("bReadPWMDuty.Image")));
            this.bReadPWMDuty.Location = new System.Drawing.Point(75, 241);
            this.bReadPWMDuty.Name = "bReadPWMDuty";
            this.bReadPWMDuty.Size = new System.Drawing.Size(22, 20);
            this.bReadPWMDuty.TabIndex = 197;
            this.bReadPWMDuty.UseVisualStyleBackColor = true;
            this.bReadPWMDuty.Click += new System.EventHandler(this.bReadPWMDuty_Click);
            // 
            // bWritePWMDuty
            // 
            this.bWritePWMDuty.Image = ((System.Drawing.Image)(resources.GetObject("bWritePWMDuty.Image")));
            this.bWritePWMDuty.Location = new System.Drawing.Point(190, 241);
            this.bWritePWMDuty.Name = "bWritePWMDuty";
            this.bWritePWMDuty.Size = new System.Drawing.Size(22, 20);
            this.bWritePWMDuty.TabIndex = 196;
            this.bWritePWMDuty.UseVisualStyleBackColor = true;
            this.bWritePWMDuty.Click += new System.EventHandler(this.bWritePWMDuty_Click);
            // 
            // bReadAVADataFlags
            // 
            this.bReadAVADataFlags.Image = ((System.Drawing.Image)(resources.GetObject("bReadAVADataFlags.Image")));
            this.bReadAVADataFlags.Location = new System.Drawing.Point(6, 82);
            this.bReadAVADataFlags.Name = "bReadAVADataFlags";
            this.bReadAVADataFlags.Size = new System.Drawing.Size(22, 22);
            this.bReadAVADataFlags.TabIndex = 191;
            this.bReadAVADataFlags.UseVisualStyleBackColor = true;
            this.bReadAVADataFlags.Click += new System.EventHandler(this.bReadAVADataFlags_Click);
            // 
            // bReadLastNonce
            // 
            this.bReadLastNonce.Image = ((System.Drawing.Image)(resources.GetObject("bReadLastNonce.Image")));
            this.bReadLastNonce.Location = new System.Drawing.Point(75, 215);
            this.bReadLastNonce.Name = "bReadLastNonce";
            this.bReadLastNonce.Size = new System.Drawing.Size(22, 20);
            this.bReadLastNonce.TabIndex = 190;
            this.bReadLastNonce.UseVisualStyleBackColor = true;
            this.bReadLastNonce.Click += new System.EventHandler(this.bReadLastNonce_Click);
            // 
            // bWriteLastNonce
            // 
            this.bWriteLastNonce.Image = ((System.Drawing.Image)(resources.GetObject("bWriteLastNonce.Image")));
            this.bWriteLastNonce.Location = new System.Drawing.Point(190, 215);
            this.bWriteLastNonce.Name = "bWriteLastNonce";
            this.bWriteLastNonce.Size = new System.Drawing.Size(22, 20);
            this.bWriteLastNonce.TabIndex = 189;
            this.bWriteLastNonce.UseVisualStyleBackColor = true;
            this.bWriteLastNonce.Click += new System.EventHandler(this.bWriteLastNonce_Click);
            // 
            // bReadVersion
            // 
            this.bReadVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bReadVersion.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bReadVersion.Image = ((System.Drawing.Image)(resources.GetObject("bReadVersion.Image")));
            this.bReadVersion.Location = new System.Drawing.Point(596, 168);
            this.bReadVersion.Name = "bReadVersion";
            this.bReadVersion.Size = new System.Drawing.Size(22, 20);
            this.bReadVersion.TabIndex = 184;
            this.bReadVersion.UseVisualStyleBackColor = true;
            this.bReadVersion.Click += new System.EventHandler(this.bReadVersion_Click);
            // 
            // bWriteVersion
            // 
            this.bWriteVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bWriteVersion.Image = ((System.Drawing.Image)(resources.GetObject("bWriteVersion.Image")));
            this.bWriteVersion.Location = new System.Drawing.Point(711, 167);
            this.bWriteVersion.Name = "bWriteVersion";
            this.bWriteVersion.Size = new System.Drawing.Size(22, 20);
            this.bWriteVersion.TabIndex = 185;
            this.bWriteVersion.UseVisualStyleBackColor = true;
            this.bWriteVersion.Click += new System.EventHandler(this.bWriteVersion_Click);
            // 
            // bReadDeviceCode
            // 
            this.bReadDeviceCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bReadDeviceCode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bReadDeviceCode.Image = ((System.Drawing.Image)(resources.GetObject("bReadDeviceCode.Image")));
            this.bReadDeviceCode.Location = new System.Drawing.Point(596, 142);
            this.bReadDeviceCode.Name = "bReadDeviceCode";
            this.bReadDeviceCode.Size = new System.Drawing.Size(22, 20);
            this.bReadDeviceCode.TabIndex = 180;
            this.bReadDeviceCode.UseVisualStyleBackColor = true;
            this.bReadDeviceCode.Click += new System.EventHandler(this.bReadDeviceCode_Click);
            // 
            // bWriteDeviceCode
            // 
            this.bWriteDeviceCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bWriteDeviceCode.Image = ((System.Drawing.Image)(resources.GetObject("bWriteDeviceCode.Image")));
            this.bWriteDeviceCode.Location = new System.Drawing.Point(711, 141);
            this.bWriteDeviceCode.Name = "bWriteDeviceCode";
            this.bWriteDeviceCode.Size = new System.Drawing.Size(22, 20);
            this.bWriteDeviceCode.TabIndex = 181;
            this.bWriteDeviceCode.UseVisualStyleBackColor = true;
            this.bWriteDeviceCode.Click += new System.EventHandler(this.bWriteDeviceCode_Click);
            // 
            // bGetHashClock
            // 
            this.bGetHashClock.Image = ((System.Drawing.Image)(resources.GetObject("bGetHashClock.Image")));
            this.bGetHashClock.Location = new System.Drawing.Point(75, 189);
            this.bGetHashClock.Name = "bGetHashClock";
            this.bGetHashClock.Size = new System.Drawing.Size(22, 20);
            this.bGetHashClock.TabIndex = 160;
            this.bGetHashClock.UseVisualStyleBackColor = true;
            this.bGetHashClock.Click += new System.EventHandler(this.bGetHashClock_Click);
            // 
            // bSetHashClock
            // 
            this.bSetHashClock.Image = ((System.Drawing.Image)(resources.GetObject("bSetHashClock.Image")));
            this.bSetHashClock.Location = new System.Drawing.Point(190, 189);
            this.bSetHashClock.Name = "bSetHashClock";
            this.bSetHashClock.Size = new System.Drawing.Size(22, 20);
            this.bSetHashClock.TabIndex = 159;
            this.bSetHashClock.UseVisualStyleBackColor = true;
            this.bSetHashClock.Click += new System.EventHandler(this.bSetHashClock_Click);
            // 
            // bReadSendWords
            // 
            this.bReadSendWords.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bReadSendWords.Image = ((System.Drawing.Image)(resources.GetObject("bReadSendWords.Image")));
            this.bReadSendWords.Location = new System.Drawing.Point(75, 137);
            this.bReadSendWords.Name = "bReadSendWords";
            this.bReadSendWords.Size = new System.Drawing.Size(22, 20);
            this.bReadSendWords.TabIndex = 154;
            this.bReadSendWords.UseVisualStyleBackColor = true;
            this.bReadSendWords.Click += new System.EventHandler(this.bReadSendWords_Click);
            // 
            // bWriteSendWords
            // 
            this.bWriteSendWords.Image = ((System.Drawing.Image)(resources.GetObject("bWriteSendWords.Image")));
            this.bWriteSendWords.Location = new System.Drawing.Point(277, 137);
            this.bWriteSendWords.Name = "bWriteSendWords";
            this.bWriteSendWords.Size = new System.Drawing.Size(22, 20);
            this.bWriteSendWords.TabIndex = 155;
            this.bWriteSendWords.UseVisualStyleBackColor = true;
            this.bWriteSendWords.Click += new System.EventHandler(this.bWriteSendWords_Click);
            // 
            // bReadClockCFG
            // 
            this.bReadClockCFG.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bReadClockCFG.Image = ((System.Drawing.Image)(resources.GetObject("bReadClockCFG.Image")));
            this.bReadClockCFG.Location = new System.Drawing.Point(75, 163);
            this.bReadClockCFG.Name = "bReadClockCFG";
            this.bReadClockCFG.Size = new System.Drawing.Size(22, 20);
            this.bReadClockCFG.TabIndex = 149;
            this.bReadClockCFG.UseVisualStyleBackColor = true;
            this.bReadClockCFG.Click += new System.EventHandler(this.bReadClockCFG_Click);
            // 
            // bWriteClockCFG
            // 
            this.bWriteClockCFG.Image = ((System.Drawing.Image)(resources.GetObject("bWriteClockCFG.Image")));
            this.bWriteClockCFG.Location = new System.Drawing.Point(277, 163);
            this.bWriteClockCFG.Name = "bWriteClockCFG";
            this.bWriteClockCFG.Size = new System.Drawing.Size(22, 20);
            this.bWriteClockCFG.TabIndex = 150;
            this.bWriteClockCFG.UseVisualStyleBackColor = true;
            this.bWriteClockCFG.Click += new System.EventHandler(this.bWriteClockCFG_Click);
            // 
            // bReadXCLKIN
            // 
            this.bReadXCLKIN.Image = ((System.Drawing.Image)(resources.GetObject("bReadXCLKIN.Image")));
            this.bReadXCLKIN.Location = new System.Drawing.Point(6, 109);
            this.bReadXCLKIN.Name = "bReadXCLKIN";
            this.bReadXCLKIN.Size = new System.Drawing.Size(22, 22);
            this.bReadXCLKIN.TabIndex = 146;
            this.bReadXCLKIN.UseVisualStyleBackColor = true;
            this.bReadXCLKIN.Click += new System.EventHandler(this.bReadXCLKIN_Click);
            // 
            // bAConnect
            // 
            this.bAConnect.Image = ((System.Drawing.Image)(resources.GetObject("bAConnect.Image")));
            this.bAConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bAConnect.Location = new System.Drawing.Point(113, 12);
            this.bAConnect.Name = "bAConnect";
            this.bAConnect.Size = new System.Drawing.Size(80, 23);
            this.bAConnect.TabIndex = 56;
            this.bAConnect.Text = "Connect";
            this.bAConnect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bAConnect.UseVisualStyleBackColor = true;
            this.bAConnect.Click += new System.EventHandler(this.bAConnect_Click);
            // 
            // lFinestDiff
            // 
            this.lFinestDiff.AutoSize = true;
            this.lFinestDiff.Location = new System.Drawing.Point(311, 193);
            this.lFinestDiff.Name = "lFinestDiff";
            this.lFinestDiff.Size = new System.Drawing.Size(54, 13);
            this.lFinestDiff.TabIndex = 235;
            this.lFinestDiff.Text = "FinestDiff:";
            // 
            // lFinestTimeout
            // 
            this.lFinestTimeout.AutoSize = true;
            this.lFinestTimeout.Location = new System.Drawing.Point(311, 219);
            this.lFinestTimeout.Name = "lFinestTimeout";
            this.lFinestTimeout.Size = new System.Drawing.Size(76, 13);
            this.lFinestTimeout.TabIndex = 231;
            this.lFinestTimeout.Text = "FinestTimeout:";
            // 
            // lMeasureCoef
            // 
            this.lMeasureCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lMeasureCoef.AutoSize = true;
            this.lMeasureCoef.Location = new System.Drawing.Point(527, 198);
            this.lMeasureCoef.Name = "lMeasureCoef";
            this.lMeasureCoef.Size = new System.Drawing.Size(73, 13);
            this.lMeasureCoef.TabIndex = 227;
            this.lMeasureCoef.Text = "MeasureCoef:";
            // 
            // lRefVoltage
            // 
            this.lRefVoltage.AutoSize = true;
            this.lRefVoltage.Location = new System.Drawing.Point(311, 245);
            this.lRefVoltage.Name = "lRefVoltage";
            this.lRefVoltage.Size = new System.Drawing.Size(63, 13);
            this.lRefVoltage.TabIndex = 223;
            this.lRefVoltage.Text = "RefVoltage:";
            // 
            // lVersion
            // 
            this.lVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lVersion.AutoSize = true;
            this.lVersion.Location = new System.Drawing.Point(546, 172);
            this.lVersion.Name = "lVersion";
            this.lVersion.Size = new System.Drawing.Size(45, 13);
            this.lVersion.TabIndex = 183;
            this.lVersion.Text = "Version:";
            // 
            // lDeviceCode
            // 
            this.lDeviceCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lDeviceCode.AutoSize = true;
            this.lDeviceCode.Location = new System.Drawing.Point(546, 146);
            this.lDeviceCode.Name = "lDeviceCode";
            this.lDeviceCode.Size = new System.Drawing.Size(44, 13);
            this.lDeviceCode.TabIndex = 179;
            this.lDeviceCode.Text = "Device:";
            // 
            // lMinVoltage
            // 
            this.lMinVoltage.AutoSize = true;
            this.lMinVoltage.Location = new System.Drawing.Point(311, 271);
            this.lMinVoltage.Name = "lMinVoltage";
            this.lMinVoltage.Size = new System.Drawing.Size(63, 13);
            this.lMinVoltage.TabIndex = 219;
            this.lMinVoltage.Text = "MinVoltage:";
            // 
            // lMaxDutyCoef
            // 
            this.lMaxDutyCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lMaxDutyCoef.AutoSize = true;
            this.lMaxDutyCoef.Location = new System.Drawing.Point(527, 221);
            this.lMaxDutyCoef.Name = "lMaxDutyCoef";
            this.lMaxDutyCoef.Size = new System.Drawing.Size(74, 13);
            this.lMaxDutyCoef.TabIndex = 215;
            this.lMaxDutyCoef.Text = "MaxDutyCoef:";
            // 
            // lMinDutyCoef
            // 
            this.lMinDutyCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lMinDutyCoef.AutoSize = true;
            this.lMinDutyCoef.Location = new System.Drawing.Point(527, 245);
            this.lMinDutyCoef.Name = "lMinDutyCoef";
            this.lMinDutyCoef.Size = new System.Drawing.Size(71, 13);
            this.lMinDutyCoef.TabIndex = 211;
            this.lMinDutyCoef.Text = "MinDutyCoef:";
            // 
            // lLastVoltage
            // 
            this.lLastVoltage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lLastVoltage.AutoSize = true;
            this.lLastVoltage.Location = new System.Drawing.Point(527, 271);
            this.lLastVoltage.Name = "lLastVoltage";
            this.lLastVoltage.Size = new System.Drawing.Size(66, 13);
            this.lLastVoltage.TabIndex = 207;
            this.lLastVoltage.Text = "LastVoltage:";
            // 
            // tabDebug
            // 
            this.tabDebug.Controls.Add(this.vWorkAnswerStatus);
            this.tabDebug.Location = new System.Drawing.Point(4, 22);
            this.tabDebug.Name = "tabDebug";
            this.tabDebug.Padding = new System.Windows.Forms.Padding(3);
            this.tabDebug.Size = new System.Drawing.Size(741, 513);
            this.tabDebug.TabIndex = 4;
            this.tabDebug.Text = "Debug";
            this.tabDebug.UseVisualStyleBackColor = true;
            // 
            // vWorkAnswerStatus
            // 
            this.vWorkAnswerStatus.AutoSize = true;
            this.vWorkAnswerStatus.Location = new System.Drawing.Point(8, 15);
            this.vWorkAnswerStatus.Name = "vWorkAnswerStatus";
            this.vWorkAnswerStatus.Size = new System.Drawing.Size(101, 13);
            this.vWorkAnswerStatus.TabIndex = 0;
            this.vWorkAnswerStatus.Text = "WorkAnswer Status";
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 30;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // MiningWorker
            // 
            this.MiningWorker.WorkerReportsProgress = true;
            this.MiningWorker.WorkerSupportsCancellation = true;
            this.MiningWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.MiningWorker_DoWork);
            this.MiningWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.MiningWorker_ProgressChanged);
            this.MiningWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.MiningWorker_RunWorkerCompleted);
            // 
            // vAutoReset
            // 
            this.vAutoReset.AutoSize = true;
            this.vAutoReset.Checked = true;
            this.vAutoReset.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vAutoReset.Location = new System.Drawing.Point(4, 274);
            this.vAutoReset.Name = "vAutoReset";
            this.vAutoReset.Size = new System.Drawing.Size(76, 17);
            this.vAutoReset.TabIndex = 206;
            this.vAutoReset.Text = "AutoReset";
            this.vAutoReset.UseVisualStyleBackColor = true;
            // 
            // vAutoResetTimeout
            // 
            this.vAutoResetTimeout.Location = new System.Drawing.Point(94, 273);
            this.vAutoResetTimeout.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vAutoResetTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.vAutoResetTimeout.Name = "vAutoResetTimeout";
            this.vAutoResetTimeout.Size = new System.Drawing.Size(51, 20);
            this.vAutoResetTimeout.TabIndex = 207;
            this.vAutoResetTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.vAutoResetTimeout.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.vAutoResetTimeout.ValueChanged += new System.EventHandler(this.vAutoResetTimeout_ValueChanged);
            // 
            // lMin
            // 
            this.lMin.AutoSize = true;
            this.lMin.Location = new System.Drawing.Point(151, 275);
            this.lMin.Name = "lMin";
            this.lMin.Size = new System.Drawing.Size(23, 13);
            this.lMin.TabIndex = 208;
            this.lMin.Text = "min";
            // 
            // lAutoResetCounter
            // 
            this.lAutoResetCounter.AutoSize = true;
            this.lAutoResetCounter.Location = new System.Drawing.Point(170, 275);
            this.lAutoResetCounter.Name = "lAutoResetCounter";
            this.lAutoResetCounter.Size = new System.Drawing.Size(49, 13);
            this.lAutoResetCounter.TabIndex = 58;
            this.lAutoResetCounter.Text = "0000000";
            this.lAutoResetCounter.Visible = false;
            // 
            // HEXMinerMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(749, 560);
            this.Controls.Add(this.tabMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HEXMinerMain";
            this.Text = "HEX Miner";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HEXMinerMain_FormClosing);
            this.Load += new System.EventHandler(this.HEXMinerMain_Load);
            this.tabMain.ResumeLayout(false);
            this.tabMiner.ResumeLayout(false);
            this.tabMiner.PerformLayout();
            this.groupBoxStratumConverter.ResumeLayout(false);
            this.groupBoxStratumConverter.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.gSerialProtocol.ResumeLayout(false);
            this.gSerialProtocol.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vStartDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vVoltageSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vChipCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vHashClockAsic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vTimeout)).EndInit();
            this.gPoolSettings.ResumeLayout(false);
            this.gPoolSettings.PerformLayout();
            this.tabDebugInfo.ResumeLayout(false);
            this.tabDebugInfo.PerformLayout();
            this.tabUtils.ResumeLayout(false);
            this.tabUtils.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3A)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3C)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3D)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3E)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3F)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidState3H)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMerkle3Nonce)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMerkle2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMerkle1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMerkle0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMidStateA)).EndInit();
            this.tabAvalon.ResumeLayout(false);
            this.tabAvalon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vRCON)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vFinestDiff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vFinestTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMeasureCoef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vRefVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMinVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMaxDutyCoef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vMinDutyCoef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vLastVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vPWMPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vPWMDuty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vLastNonce)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vDeviceCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vCSBad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSerialPortBuffer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSerialPortBaud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSerialBufferSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vHashClock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSendWords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vClockCFGL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vClockCFGH)).EndInit();
            this.tabDebug.ResumeLayout(false);
            this.tabDebug.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vAutoResetTimeout)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
