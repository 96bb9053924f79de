/*
 * Drives a serially attached device: work is fetched through Pool and either sent straight over
 * the port or kept in a ring queue, and nonces coming back are checked against that work and
 * submitted as shares. There are two receive paths. CheckReceivedNonce reads raw 4-byte nonces
 * from the port, while CheckMCUReceivedNonce lets MCU parse the traffic and then consumes its
 * one-shot flags, picking the buffered (queue-indexed) or unbuffered handling by FlagUseBuffers.
 * The *TimeoutProcess methods are tick counters for the owner to call periodically; they set or
 * clear the same flags (IsBusy, FlagAskWorkStatus) that the receive paths touch. Port, pool and
 * constructor failures are caught and appended to DebugInfo, which GetDebugInfo drains.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace HEXMiner
{
    /// <summary>
    /// One instance owns one serial port and the Pool of its latest fetch; JsonPool stays null
    /// until a fetch succeeds, and both receive paths submit shares through it.
    /// </summary>
    class Icarus
    {
        /// <summary>
        /// Called once per tick; with WorkStatusGetTimeout of 10, the tenth call resets the counter
        /// and raises FlagAskWorkStatus. CheckMCUReceivedNonce lowers the flag and zeroes the
        /// counter when a work-status answer arrives, so the flag comes back only after a full
        /// period without an answer.
        /// </summary>
        public void WorkStatusGetTimeoutProcess()
        {
            this.WorkStatusGetTime++;
            if (this.WorkStatusGetTime >= this.WorkStatusGetTimeout)
            {
                this.WorkStatusGetTime = 0;
                this.FlagAskWorkStatus = true; 
            }
        }

        /// <summary>
        /// Counts ticks of the current job; once WorkingTime reaches WorkingTimeout (100 by
        /// default), IsBusy is cleared so the device is treated as idle. This method does not reset
        /// WorkingTime itself.
        /// </summary>
        public void WorkTimeoutProcess()
        {
            this.WorkingTime++;
            if (this.WorkingTime >= this.WorkingTimeout)
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Effective ring size used when writing JsonWorkQueue; it must not exceed the array length
        /// QUEUE_LENGTH, or the write index runs past the array.
        /// </summary>
        public int QueueLength = QUEUE_LENGTH;
        const int DEFAULT_HASH_CLOCK = 450;
        const int DEFAULT_XCLKIN_CLOCK = 32;
        const int DEFAULT_CHIP_COUNT = 16;

        /// <summary>
        /// 256 matches the range of the one-byte nonce ID the device returns, which is used
        /// directly as a slot index into JsonWorkQueue, with the previous and next IDs wrapping
        /// between 255 and 0.
        /// </summary>
        const int QUEUE_LENGTH = 256;

        /// <summary>
        /// Selector values for JsonGetWorkFromPool(string, int); only PROTOCOL_ICARUS produces
        /// bytes to send.
        /// </summary>
        const int PROTOCOL_ICARUS = 0;
        const int PROTOCOL_KLONDIKE = 1;
        const int PROTOCOL_AVALON = 2;

        public TChipInfo[] Chip = new TChipInfo[CHIP_COUNT];

        public long StartTicks = DateTime.Now.Ticks;
        public long AgeTicks = 0;

        public int HWError = 0;
        public UInt32 LastHWErrorNonce = 0;

        /// <summary>
        /// When true, a valid unbuffered share leaves IsBusy set so the device stays on the same
        /// job; when false, the first share ends the job.
        /// </summary>
        public bool SERVER_SUPPORT_MULTIPLE_SHARES_FOR_GETWORK = true;

        public int HashClock = DEFAULT_HASH_CLOCK;
        public int ASICCount = DEFAULT_CHIP_COUNT;
        const int CHIP_COUNT = 16;
        public int XCLKINClock = DEFAULT_XCLKIN_CLOCK;
        public bool IsBusy = false;
        const int RESET_SERIAL_TIMEOUT = 100;

        /// <summary>
        /// Default port settings; the two-argument constructor overrides the name and baud rate.
        /// </summary>
        public SerialPort serial = new SerialPort("COM1", 115200);

        public Pool JsonPool = null;
        public UInt32 LastFoundNonce;
        public Byte LastFoundNonceID;
        public Byte LastFoundNoncePrevID;
        public Byte LastFoundNonceNextID;

        public MCU MCUDevice = new MCU();
        /// <summary>
        /// Current unbuffered job; the one-byte placeholder keeps it non-null until a pool fetch
        /// replaces it, and a fetch can also set it to null.
        /// </summary>
        public Work JsonWork = new Work(new byte[1]);

        public Work[] JsonWorkQueue = new Work[QUEUE_LENGTH];
        /// <summary>
        /// Starts at -1 because writes pre-increment, so the first fetch lands in slot 0.
        /// </summary>
        public Int32 IndexWriteQueue = -1;

        public int SharesAccepted = 0;
        public int FoundShares = 0;
        public int FoundSharesPrev = 0;
        public int FoundSharesNext = 0;
        /// <summary>
        /// Grown by one entry per AddDebugInfo call and emptied by GetDebugInfo.
        /// </summary>
        public string[] DebugInfo = new string[0];

        public int WorkingTime = 0;
        public int WorkingTimeout = 100;
        
        public Byte[] WorkDataToAvalons = new Byte[0];
        public string LastServerError = "No Errors";
        /// <summary>
        /// Checked on the unbuffered path only; a matching nonce clears IsBusy and is not
        /// submitted.
        /// </summary>
        public UInt32[] GoldenNonces = new UInt32[0];

        public enum EStatusReceivedNonce {NotReceived, NormalReceived, BufferedReceived};
       
        /// <summary>
        /// Selects which MCU nonce flag is acted on; the other path's flag is still cleared, but
        /// its nonce is dropped.
        /// </summary>
        public bool FlagUseBuffers = false;
        public decimal VoltageSet = 0.8M;
        /// <summary>
        /// Scratch buffer reused for every 4-byte nonce read by CheckReceivedNonce.
        /// </summary>
        private byte[] serialData = new byte[4];
        public bool FlagSetVoltage = false;
        public int WorkStatusGetTime = 0;
        public int WorkStatusGetTimeout = 10;
        public bool FlagAskWorkStatus = false;
        public int ReceivedShareTime = 0;
        public string PrevWholeBlock = "";
        public string LastWholeBlock = "";
        /// <summary>
        /// LastBlock holds the first 64 characters of the pool data and is compared on each fetch
        /// to detect a new block; the Whole fields hold the full string.
        /// </summary>
        public string PrevBlock = "";
        public string LastBlock = "";
        public bool FlagNewBlock = false;
        public int BlockCounter = 0;
        public int LastZeroBytes = 0;
        /// <summary>
        /// Starts at 100 ticks and is recomputed from ASICCount after each timeout.
        /// </summary>
        public int ReceivedShareTimeout = RESET_SERIAL_TIMEOUT;
        public int TryReConnect = 0;
        public int FailReConnect = 0;

        public Icarus()
        {

        }



        /// <summary>
        /// The port is closed before its name changes, since SerialPort refuses a name change while
        /// open. A baud rate of zero or less falls back to 115200, and any failure is logged as
        /// E0002.
        /// </summary>
        public Icarus(string portName, int baudrate)
        {
            try
            {
                serial.Close();
                serial.PortName = portName;
                if (baudrate <= 0) baudrate = 115200;
                serial.BaudRate = baudrate;
                this.IsBusy = false;
            }
            catch (Exception e)
            {
                AddDebugInfo("|E0002|" + e.Message);
            }
        }


        ////////////////////////////////////////////////////////////////
        public bool IcarusSendNoFlush(byte[] data)
        {
            // Opens the port lazily, discarding stale input on open, then writes every byte.
            // Unlike IcarusSend, it keeps whatever is already received, so a reply arriving around
            // the write can still be read. Any open or write failure closes the port so the next
            // call reopens it, and returns false.
            bool res = true;

            if (!serial.IsOpen)
            {
                try
                {
                    serial.Open();
                    serial.DiscardInBuffer();
                }
                catch (Exception e)
                {
                    AddDebugInfo("|E0003|" + e.Message);
                    res = false;
                }
            }

            if (serial.IsOpen)
            {
                try
                {

                    serial.Write(data, 0, data.Length);
                    AddDebugInfo("SerialWrite | " + Utils.ToString(data));

                }
                catch (Exception e)
                {
                    AddDebugInfo("|E0004|" + e.Message);
                    res = false;
                }

            }

            if (!res)
            {
                 try{ serial.Close(); }catch{}
            }

            return res;

        }  


        /// <summary>
        /// Follows the same lazy-open and close-on-failure rules as IcarusSendNoFlush, but drops
        /// the input buffer right after the write, so bytes that arrived before or during it are
        /// lost; JsonGetWorkFromPool uses it to hand a new job to the device.
        /// </summary>
        public bool IcarusSend(byte[] data)
        {
            bool res = true;

            
            if (!serial.IsOpen)
            {
                try
                {
                    serial.Open();
                    serial.DiscardInBuffer();
                }
                catch (Exception e)
                {
                    AddDebugInfo("|E0003|" + e.Message);
                    res = false;
                }
            }

            if (serial.IsOpen)
            {
                try
                {

                    serial.Write(data, 0, data.Length);
                    serial.DiscardInBuffer();
                    AddDebugInfo("SerialWrite | " + Utils.ToString(data));

                }
                catch (Exception e)
                {
                    AddDebugInfo("|E0004|" + e.Message);
                    res = false;
                }

            }

            if (!res)
            {
                try { serial.Close(); }
                catch { }
            }

            return res;

        }

        /// <summary>
        /// Each call reallocates the array one slot larger, so the cost grows with the number of
        /// entries not yet drained; each entry is prefixed with the local time.
        /// </summary>
        public void AddDebugInfo(string message)
        {
            Array.Resize<string>(ref DebugInfo, DebugInfo.Length + 1);
            DebugInfo[DebugInfo.Length - 1] = DateTime.Now.ToString() + " | " + message;
        }

        /// <summary>
        /// Returns a copy and empties the log, so each entry is handed out once.
        /// </summary>
        public string[] GetDebugInfo()
        {
            string[] details = (string[])DebugInfo.Clone();
            Array.Resize<string>(ref DebugInfo, 0);
            return details;
        }
        ////////////////////////////////////////////////////////////////
        public bool JsonGetWorkFromPool(string UserPassPool, int Protocol)
        {
            // Builds a new Pool from the credential string on every call, fetches work and sends
            // the protocol-specific bytes straight to the device. Klondike and Avalon only log
            // E0006, and any other Protocol value leaves WorkData empty; in those cases nothing is
            // sent and false is returned. The job is not added to JsonWorkQueue.
            bool res = false;

            try
            {
                JsonPool = new Pool(UserPassPool);
                JsonWork = JsonPool.GetWorkForIcarusMidstate(false);

                if (JsonWork != null)
                {
                    Byte[] WorkData = new Byte[0];

                    switch (Protocol)
                    {
                        case PROTOCOL_ICARUS:
                            WorkData = (Byte[])JsonWork.DataIcarus.Clone();
                            break;

                        case PROTOCOL_KLONDIKE:
                            this.AddDebugInfo("|E0006|Protocol Not Implemented");
                            break;

                        case PROTOCOL_AVALON:
                            this.AddDebugInfo("|E0006|Protocol Not Implemented");
                            break;
                    }

                    if (WorkData.Length > 0)
                    {
                        if (IcarusSend(WorkData))
                        {
                            res = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                AddDebugInfo("|E0005|" + e.Message);
            }

            return res;
        }


        ////////////////////////////////////////////////////////////////
        public bool JsonGetWorkFromPool(string UserPassPool)
        {
            // Queue-filling variant: fetches work through a new Pool, detects a block change and
            // stores the job in the next ring slot without sending anything over the port. Returns
            // true only when the pool returned work.
            bool res = false;

            try
            {
                JsonPool = new Pool(UserPassPool);


                JsonWork = JsonPool.GetWorkForIcarusMidstate(false);
                // If Data has fewer than 64 characters, Substring throws; the catch logs it and no
                // slot is advanced, though JsonWork has already been replaced.
                String PoolData = JsonPool.Data.Substring(0, 64);
                // A differing prefix counts as a new block: the current values shift into the Prev
                // fields and FlagNewBlock is raised; this method never lowers it.
                if (PoolData != this.LastBlock)
                {
                    this.BlockCounter++;
                    this.PrevWholeBlock = this.LastWholeBlock;
                    this.PrevBlock = this.LastBlock;
                    this.FlagNewBlock = true;

                    this.LastBlock = JsonPool.Data.Substring(0, 64);
                    this.LastWholeBlock = JsonPool.Data;
                }

                // Pre-increment, then wrap: with QueueLength 256, index 255 becomes 256 and wraps
                // to 0, so the oldest slot is overwritten.
                this.IndexWriteQueue++;
                if (this.IndexWriteQueue >= this.QueueLength)
                {
                    this.IndexWriteQueue = 0;
                }

                // A null job is stored too, so that slot then matches no nonce.
                this.JsonWorkQueue[this.IndexWriteQueue] = JsonWork;
                
                if (JsonWork != null)
                {
                    res = true;
                }

                



            }
            catch (Exception e)
            {
                AddDebugInfo("|E0005|" + e.Message);
                AddDebugInfo("|E0|Check The Internet Connection!");
                
            }

            

            return res;
        }

        ////////////////////////////////////////////////////////////////
        public bool CheckReceivedNonce()
        {
            
            // Each complete 4-byte group on the port is taken as a nonce in machine byte order;
            // fewer than 4 waiting bytes are left for the next call. Returns true if at least one
            // nonce was read, share or not; a closed port returns false.
            bool res = false;

            if (serial.IsOpen)
            {
                try
                {
                    while (serial.BytesToRead >=4)
                    {
                        
                        serial.Read(this.serialData, 0, 4);
                        this.LastFoundNonce = BitConverter.ToUInt32(this.serialData, 0);

                        //Send Share
                        if (this.JsonWork.FindShareFromMidState(ref this.LastFoundNonce,1, true))
                        {
                            // A share is counted as found before submission; SharesAccepted grows
                            // only when the pool accepts it. Either way, IsBusy is cleared.
                            this.FoundShares++;
                            if (this.JsonPool.SendShare(this.JsonWork.Current))
                                this.SharesAccepted++;
                            else
                            {
                            }
                            this.IsBusy = false;
                        }
                        else
                        {
                            this.IsBusy = false;
                        }
                        res = true;
                        // FindShareFromMidState takes the nonce by reference and may change it, so
                        // the raw value is restored from the buffer.
                        this.LastFoundNonce = BitConverter.ToUInt32(serialData, 0);
                        
                    }

                }
                    

                
                catch (Exception e)
                {
                    // A read or submit failure is logged as E0001 and ends the loop for this call;
                    // unread bytes stay on the port.
                    AddDebugInfo("|E0001|" + e.Message);
                }
            }


            return res;
        }


        public EStatusReceivedNonce CheckMCUReceivedNonce()
        {
            // The MCU is pumped first so its flags reflect the latest port traffic; each flag is
            // then cleared as it is consumed, making every event one-shot.
            EStatusReceivedNonce res = EStatusReceivedNonce.NotReceived;

            this.MCUDevice.UART_TimeLoopInterfaceProcess(this.serial);
            this.MCUDevice.RWRequest_RWProcess(this.serial);

            if(this.MCUDevice.FlRWCommandReceived)
            {
                this.MCUDevice.FlRWCommandReceived = false;

                if(this.MCUDevice.ReceivedReadMessage)
                {
                    this.MCUDevice.ReceivedUARTReadAnswerProcess(); 
                }

                if(this.MCUDevice.ReceivedWriteMessage)
                {
                    
                }

                // Both direction flags are cleared after any RW command, whether or not the write
                // case did anything.
                this.MCUDevice.ReceivedReadMessage = false;
                this.MCUDevice.ReceivedWriteMessage = false;

            }

            if (this.MCUDevice.FlFastTraceCommandReceived)
            {
                this.MCUDevice.FlFastTraceCommandReceived = false;
            }

            //Status Received Work Answer
            if (this.MCUDevice.ReceivedWorkAnswerStatusFromMCU)
            {
                this.MCUDevice.ReceivedWorkAnswerStatusFromMCU = false;
                // Pairs with WorkStatusGetTimeoutProcess: an answer restarts its count and
                // withdraws the pending request.
                this.WorkStatusGetTime = 0;
                this.FlagAskWorkStatus = false;
            }

            //Received Nonce From Buffered Work
            if (this.MCUDevice.ReceivedNonceBufferedFromMCU)
            {
                this.MCUDevice.ReceivedNonceBufferedFromMCU = false;
                // Any buffered-nonce event resets the timer of ReceivedShareTimeoutProcess, even
                // when buffers are off and the nonce is dropped.
                this.ReceivedShareTime = 0;

                if (this.FlagUseBuffers)
                {
                    Boolean LastNonceWasFound = false;

                    this.LastFoundNonce = this.MCUDevice.vLastNonceBufferedValue;
                    this.LastFoundNonceID = this.MCUDevice.vLastNonceBufferedID;                    

                    // The nonce ID names the queue slot of the job it was found on. The
                    // neighbouring slots are also checked, with byte wrap-around: ID 0 gives
                    // previous 255 and next 1, and ID 255 gives previous 254 and next 0.
                    if(this.LastFoundNonceID==0)
                    {
                        this.LastFoundNoncePrevID = 255;
                    }else{
                        this.LastFoundNoncePrevID = (Byte)(this.LastFoundNonceID-1);
                    }

                    if(this.LastFoundNonceID==255)
                    {
                        this.LastFoundNonceNextID = 0;
                    }else{
                        this.LastFoundNonceNextID = (Byte)(LastFoundNonceID+1);
                    }

                    // An empty slot throws here, and the empty catch treats the nonce as not
                    // golden.
                    try
                    {
                        UInt32[] ArrLastNonceWorkID = this.JsonWorkQueue[this.LastFoundNonceID].GoldenNonces;                    

                        foreach(UInt32 nonce in ArrLastNonceWorkID)
                        {
                            if(nonce == this.LastFoundNonce)
                            {
                               LastNonceWasFound = true;
                               break;
                            }
                        }
                    }catch{}


                    //Send Share
                    if(!LastNonceWasFound)
                    {
                        // A failed check advances the nonce it is given, so each slot gets its own copy.
                        // A slot that holds no work yet matches nothing.
                        UInt32 NonceLoc = this.LastFoundNonce, NoncePrevLoc = NonceLoc, NonceNextLoc = NonceLoc;
                        // Tries the named slot first, then the previous and next slots; the first
                        // one that validates wins, and LastFoundNonceID moves to it. A rejected
                        // submission keeps the pool's error text in LastServerError.
                        if (this.JsonWorkQueue[this.LastFoundNonceID]?.FindShareFromMidState(ref NonceLoc, 1, false) == true)
                        {
                            this.LastZeroBytes = this.JsonWorkQueue[this.LastFoundNonceID].LastZeroBytes;
                            this.FoundShares++;
                            if (this.JsonPool.SendShare(this.JsonWorkQueue[this.LastFoundNonceID].Current))
                                this.SharesAccepted++;
                            else
                            {
                                this.LastServerError = this.JsonPool.LastServerError;
                            }

                        }
                        else if (this.JsonWorkQueue[this.LastFoundNoncePrevID]?.FindShareFromMidState(ref NoncePrevLoc, 1, false) == true)
                        {

                            this.LastFoundNonceID = this.LastFoundNoncePrevID;
                            this.LastZeroBytes = this.JsonWorkQueue[this.LastFoundNonceID].LastZeroBytes;
                            // FoundSharesPrev and FoundSharesNext count how often the reported ID
                            // was one slot off.
                            this.FoundSharesPrev++;
                            this.FoundShares++;

                            if (this.JsonPool.SendShare(this.JsonWorkQueue[this.LastFoundNoncePrevID].Current))
                                this.SharesAccepted++;
                            else
                            {
                                this.LastServerError = this.JsonPool.LastServerError;
                            }



                        }
                        else if (this.JsonWorkQueue[this.LastFoundNonceNextID]?.FindShareFromMidState(ref NonceNextLoc, 1, false) == true)
                        {
                            this.LastFoundNonceID = this.LastFoundNonceNextID;
                            this.LastZeroBytes = this.JsonWorkQueue[this.LastFoundNonceID].LastZeroBytes;
                            this.FoundSharesNext++;
                            this.FoundShares++;

                            if (this.JsonPool.SendShare(this.JsonWorkQueue[this.LastFoundNonceNextID].Current))
                                this.SharesAccepted++;
                            else
                            {
                                this.LastServerError = this.JsonPool.LastServerError;
                            }


                        }
                        else
                        {
                            // A nonce that validates against none of the three jobs counts as a
                            // hardware error, and its raw value is kept.
                            this.HWError++;
                            this.LastHWErrorNonce = this.LastFoundNonce;
                        }
                    }
                    else
                    {
                        
                    }

                    // Reported as buffered even when the nonce was golden or a hardware error.
                    res = EStatusReceivedNonce.BufferedReceived;
                }

            }



            //Received Nonce Not Buffered
            if (this.MCUDevice.ReceivedNonceFromMCU)
            {
                this.MCUDevice.ReceivedNonceFromMCU = false;

                // This path checks only the single current job JsonWork and never consults the
                // queue.
                if (!this.FlagUseBuffers)
                {
                    bool NonceWasFound = false;

                    this.LastFoundNonce = this.MCUDevice.vLastNonceValue;

                    foreach (UInt32 nonce in this.GoldenNonces)
                    {
                        if (nonce == this.LastFoundNonce)
                        {
                            NonceWasFound = true;
                            break;
                        }
                    }


                    if (!NonceWasFound)
                    {
                    
                        
                        // LastFoundNonce itself is passed by reference here, so afterwards it
                        // holds whatever value FindShareFromMidState leaves in it.
                        if (this.JsonWork.FindShareFromMidState(ref this.LastFoundNonce, 1, false))
                        {
                            this.FoundShares++;
                            if (this.JsonPool.SendShare(this.JsonWork.Current))
                                this.SharesAccepted++;
                            else
                            {
                                this.LastServerError = this.JsonPool.LastServerError;                                
                            }

                            if (!this.SERVER_SUPPORT_MULTIPLE_SHARES_FOR_GETWORK)
                                this.IsBusy = false;
                        }
                        else
                        {
                            // Unlike the buffered path, LastHWErrorNonce is not updated here.
                            this.HWError++;
                        }
                    }
                    else
                    {
                        this.IsBusy = false;
                    }

                    
                    // Only one of the two paths can set res in a call, since they require opposite
                    // values of FlagUseBuffers.
                    res = EStatusReceivedNonce.NormalReceived;
                }
            }


            return res;
        }


        /// <summary>
        /// Per-tick watchdog for silence from the device: ReceivedShareTime is zeroed whenever a
        /// buffered nonce arrives, so reaching the timeout means none came for that many ticks. It
        /// then counts a reconnect attempt and zeroes the MCU's work-answer status; only a failure
        /// of that assignment counts in FailReConnect.
        /// </summary>
        public void ReceivedShareTimeoutProcess()
        {

            this.ReceivedShareTime++;
            if (this.ReceivedShareTime >= this.ReceivedShareTimeout)
            {
                this.TryReConnect++;
                this.ReceivedShareTime = 0;
                try
                {
                    this.MCUDevice.vWorkAnswerStatus = 0;
                }
                catch { this.FailReConnect++; }

                // The timeout scales inversely with chip count: the default 16 chips give 1600 /
                // 16 = 100 ticks, and 32 chips give 50. An ASICCount of zero throws
                // DivideByZeroException, which nothing here catches.
                this.ReceivedShareTimeout = 1600 / ASICCount;
                
            }
        }
       

    }

    /// <summary>
    /// Per-chip counters held in Icarus.Chip, one entry for each of the CHIP_COUNT chips.
    /// </summary>
    public struct TChipInfo
    {
        public int Jobs;
        public int Nonces;
    }

}
