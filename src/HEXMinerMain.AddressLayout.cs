/*
 * Builds the table of device memory addresses in the shared ADR object that the rest of the form
 * uses for reads and writes. It also starts serial read requests. LoadAddresses walks a running
 * cursor through each memory block from a fixed base. It gives every field the cursor's current
 * value, then advances by the field's byte size, and records block and record lengths, per-record
 * byte offsets and bit positions inside flag words. ADR's address fields hold meaningful values
 * only after LoadAddresses has run. ReadRequest stores the address, length and retry state in form
 * fields, and only when no request is pending, before handing the port to ReadRequestProcess.
 */
using System;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows;

namespace HEXMiner
{
    public partial class HEXMinerMain : System.Windows.Forms.Form
    {
        //------------------------------------------------------------------------------------------

        private void LoadAddresses()
        {
            // Unsigned counter used only by the CANRxAnalysis loop, which indexes the array with
            // it.
            uint ArrCounter;
            int TempCntr;
            // Serves two roles: a bit index inside a 16-bit flag word (incremented with each Pos
            // assignment), and a byte offset inside one array record (reset at the start of each
            // record).
            ushort TempPos;
            // The running cursor: each block resets it to a base, so a field's address is the base
            // plus the sizes of all earlier fields in that block; the (ushort) casts wrap silently
            // past 0xFFFF.
            ushort CurrentAddress;
 
            // BUCK block: nine 16-bit fields two bytes apart, LastVoltage at 0x6800 through Flags
            // at 0x6810.
            CurrentAddress = 0x6800;
  
            ADR.BUCK_Data.LastVoltage = CurrentAddress;
   
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.BUCK_Data.RefVoltage = CurrentAddress;
     
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.BUCK_Data.MinVoltage = CurrentAddress;
       
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.BUCK_Data.MinDutyCoef = CurrentAddress;
       
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.BUCK_Data.MaxDutyCoef = CurrentAddress;
      
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.BUCK_Data.MeasureCoef = CurrentAddress;
     
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.BUCK_Data.FinestTimeout = CurrentAddress;
     
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.BUCK_Data.FinestDiff = CurrentAddress;
       
            CurrentAddress = (ushort)(CurrentAddress + 2);
            // Flags gets an address, and its bit positions 0, 1 and 2 are assigned before the
            // cursor moves on, so the three Use...Pos values all refer to bits of this one word.
            ADR.BUCK_Data.Flags = CurrentAddress;
            TempPos = 0;
            ADR.BUCK_Data.UseVoltageTrackingPos = TempPos++;
            ADR.BUCK_Data.UseFinestIncreasePos = TempPos++;
            ADR.BUCK_Data.UseFinestDecreasePos = TempPos++;
            // The cursor ends at 0x6812, but no length is stored for this block, and the next line
            // moves the cursor to a new base.
            CurrentAddress = (ushort)(CurrentAddress + 2);

           
            // The structure start and its first field share an address, so offsets within the
            // block are measured from LastNonce.
            CurrentAddress = 0x3000;
            ADR.AVA_WorkAnswerStructure = CurrentAddress;
            ADR.AVA_WorkAnswer.LastNonce = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            // LastNonceID and Status take one byte each (0x3004, 0x3005), which brings LastVoltage
            // back to an even address, 0x3006.
            ADR.AVA_WorkAnswer.LastNonceID = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 1);
            ADR.AVA_WorkAnswer.Status = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 1);
            ADR.AVA_WorkAnswer.LastVoltage = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            // LastTemperature and LastChipPos get the same address, 0x3008, with no advance
            // between them, and the cursor then moves one byte, so DummyByte lands at 0x3009 and
            // LastFanRPM at 0x300A.
            ADR.AVA_WorkAnswer.LastTemperature = CurrentAddress;
            ADR.AVA_WorkAnswer.LastChipPos = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 1);
            ADR.AVA_WorkAnswer.DummyByte = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 1);
            ADR.AVA_WorkAnswer.LastFanRPM = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            // Serial takes four bytes at 0x300C, so OpenLoadDuty starts at 0x3010.
            ADR.AVA_WorkAnswer.Serial = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_WorkAnswer.OpenLoadDuty = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_WorkAnswer.WorkingDuty = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_WorkAnswer.LastWorkingDuty = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_WorkAnswer.ClockForce = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            // Length comes from the cursor rather than a constant: 0x3018 - 0x3000 = 24 bytes, so
            // inserting a field above changes it automatically.
            ADR.AVA_WorkAnswerBytesLength = (ushort)(CurrentAddress - ADR.AVA_WorkAnswerStructure);
 
            // Work-queue block: SendArray and ClockCfg both name the block start, so SendArray
            // covers the whole structure while ClockCfg is its first eight bytes.
            CurrentAddress = 0x4000;
            ADR.AVA_WorkQueueStructure = CurrentAddress;
            ADR.AVA_WorkQueue.SendArray = CurrentAddress;
            ADR.AVA_WorkQueue.ClockCfg = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8);
            // Merkle spans 12 bytes from 0x4008, which places A1 at 0x4014.
            ADR.AVA_WorkQueue.Merkle = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 12);
            ADR.AVA_WorkQueue.A1 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_WorkQueue.A0 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_WorkQueue.E2 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_WorkQueue.E1 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_WorkQueue.E0 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            // MidState is the widest field here, 32 bytes from 0x4028, so A2 follows at 0x4048.
            ADR.AVA_WorkQueue.MidState = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 32);
            ADR.AVA_WorkQueue.A2 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_WorkQueue.StartNonce = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            // ID and Status are single bytes at 0x4050 and 0x4051; HashClock resumes 2-byte fields
            // at 0x4052.
            ADR.AVA_WorkQueue.ID = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 1);
            ADR.AVA_WorkQueue.Status = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 1);
            ADR.AVA_WorkQueue.HashClock = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_WorkQueue.ChipCount = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_WorkQueue.RefVoltage = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_WorkQueue.RefTemperature = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_WorkQueue.RefFanRPM = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            // 0x405C - 0x4000 gives 92 bytes.
            ADR.AVA_WorkQueueBytesLength = (ushort)(CurrentAddress - ADR.AVA_WorkQueueStructure);
 
            // AVA_Data repeats the work-queue field sizes from ClockCfg through A2, so those
            // fields sit at the same offsets from each block's start, for example A2 at offset
            // 0x48 in both.
            CurrentAddress = 0x6400;
            ADR.AVA_DataStructure = CurrentAddress;
            ADR.AVA_Data.SendArray = CurrentAddress;
            ADR.AVA_Data.ClockCfg = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8);
            ADR.AVA_Data.Merkle = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 12);
            ADR.AVA_Data.A1 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_Data.A0 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_Data.E2 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_Data.E1 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_Data.E0 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_Data.MidState = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 32);
            ADR.AVA_Data.A2 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            // Nonces reserves 64 bytes from 0x644C, so SendCount lands at 0x648C.
            ADR.AVA_Data.Nonces = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 64);
            ADR.AVA_Data.SendCount = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            // Flags is the word at 0x648E; the eight positions that follow are bits 0 to 7 of it,
            // and the cursor advances only after they are assigned.
            ADR.AVA_Data.Flags = CurrentAddress;
            TempPos = 0;
            ADR.AVA_Data.FlagReceivedNoncePos = TempPos++;
            ADR.AVA_Data.FlagSendWorkPos = TempPos++;
            ADR.AVA_Data.FlagReceivedBitPos = TempPos++;
            ADR.AVA_Data.FlagSendTestWorkPos = TempPos++;
            ADR.AVA_Data.FlagStopWorkPos = TempPos++;
            ADR.AVA_Data.FlagSendWorkBranch2 = TempPos++;
            ADR.AVA_Data.FlagSendTestInitWorkPos = TempPos++;
            ADR.AVA_Data.FlagDebugBreakPos = TempPos++;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_Data.ReceivedNonce = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_Data.LastNonce = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);
            ADR.AVA_Data.NonceWRPos = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_Data.LastCaptureValue = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_Data.OpenLoadDuty = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_Data.WorkingDuty = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_Data.LastWorkingDuty = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_Data.ClockForce = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_Data.WordPosDecreaseDuty = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            ADR.AVA_Data.WordPosRestoreDuty = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);
            // 0x64A8 - 0x6400 gives 168 bytes.
            ADR.AVA_DataBytesLength = (ushort)(CurrentAddress - ADR.AVA_DataStructure);

 
            ADR.NewAddressing = true;

        
            // The count is set before the array allocation and the length sums below, because both
            // read it.
            ADR.SaveData.CANTxCount = 64;

            ADR.SaveData.CANTx = new TCANTxMessage[ADR.SaveData.CANTxCount];
            // These two are plain numbers stored in ADR, unlike SaveData.DeviceCode and
            // SaveData.Version further down, which receive cursor addresses.
            ADR.DeviceCode = 0x13EE;
            ADR.Version = 0x13F2;
            CurrentAddress = 0x4000;
            ADR.SaveDataStructure = CurrentAddress;
            
            ADR.SaveData.CANTxArray = CurrentAddress;
            // 14 bytes per message: a 4-byte ID, four 2-byte data words and one 2-byte
            // length/delay word. That is 7 words per message, and with 64 messages 896 bytes or
            // 448 words.
            ADR.SaveData.CANTxMessageBytesLength = 14;
            ADR.SaveData.CANTxMessageWordsLength = (byte)(ADR.SaveData.CANTxMessageBytesLength / 2);
            ADR.SaveData.CANTxArrayBytesLength = (ushort)(ADR.SaveData.CANTxMessageBytesLength * ADR.SaveData.CANTxCount);

            ADR.SaveData.CANTxArrayWordsLength = (ushort)(ADR.SaveData.CANTxArrayBytesLength / 2);

            // Gives every message absolute addresses; message n starts at 0x4000 + 14n, so for n =
            // 2 IDNew is 0x401C and Data0 is 0x4020. The shared offset fields are rewritten with
            // the same values on every pass.
            for (TempCntr = 0; TempCntr < ADR.SaveData.CANTxCount; TempCntr++)
            {
                // Resetting here makes the offsets relative to the current record's start rather
                // than to the block.
                TempPos = 0;
         
                ADR.SaveData.CANTx[TempCntr].IDNew = CurrentAddress;
                ADR.SaveData.CANTxMessageOffsetIDNew = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 4);
                TempPos += 4;

                ADR.SaveData.CANTx[TempCntr].Data0 = CurrentAddress;
                ADR.SaveData.CANTxMessageOffsetData0 = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;
               
                ADR.SaveData.CANTx[TempCntr].Data1 = CurrentAddress;
                ADR.SaveData.CANTxMessageOffsetData1 = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;

                ADR.SaveData.CANTx[TempCntr].Data2 = CurrentAddress;
                ADR.SaveData.CANTxMessageOffsetData2 = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;

                ADR.SaveData.CANTx[TempCntr].Data3 = CurrentAddress;
                ADR.SaveData.CANTxMessageOffsetData3 = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;

                // The length/delay word at offset 12 holds two byte-sized values: the delay offset
                // is 12 and the data-length offset is 13, inside the same word.
                ADR.SaveData.CANTx[TempCntr].LengthDelay = CurrentAddress;
                ADR.SaveData.CANTxMessageOffsetLengthDelay = TempPos;
                ADR.SaveData.CANTxMessageOffsetDelay = TempPos;
                TempPos++;
                ADR.SaveData.CANTxMessageOffsetDataLength = TempPos;

                // Advancing by 2 completes the 14-byte record, so the next pass starts exactly 14
                // bytes later.
                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;
            }

            // After 64 records the cursor is 0x4000 + 896 = 0x4380.
            ADR.SaveData.CANBaud = CurrentAddress;

            ADR.SaveData.CANBaudLength = 2;
            // Compound assignment needs no cast here; the cursor becomes 0x4382.
            CurrentAddress += ADR.SaveData.CANBaudLength;

            // SkipRTRAnalysis, every Flag... address, LiveDataFlag and SaveDataFlags all resolve
            // to the same word at 0x4382, and the bit positions below tell them apart.
            ADR.SaveData.SkipRTRAnalysis = CurrentAddress;

            ADR.SaveData.FlagForceCANTx = CurrentAddress;
            ADR.SaveData.FlagForceCANNormal = CurrentAddress;
            ADR.SaveData.FlagUseCAN2 = CurrentAddress;
            ADR.SaveData.FlagUseCAN1LoopBack = CurrentAddress;
            ADR.SaveData.FlagTimeAutoSending = CurrentAddress;

            ADR.SaveData.FlagAutoLearning = CurrentAddress;
            ADR.SaveData.FlagValidIDReceivedCheckForTxNormal = CurrentAddress;
            ADR.SaveData.LiveDataFlag = CurrentAddress;

            ADR.SaveData.SaveDataFlags = CurrentAddress;

            // Eleven positions, bits 0 to 10, all inside that one word; FlagLearnedTruckPos and
            // FlagUnknownTruckNotGeneratedPos are bits of it too, without a name of their own for
            // the address.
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
            // Skips the 2-byte flag word; the masks start at 0x4384.
            CurrentAddress = (ushort)(CurrentAddress + 2);


            // Three 4-byte masks at 0x4384, 0x4388 and 0x438C, a 12-byte array of 6 words.
            ADR.SaveData.CANRxMaskCount = 3;
            ADR.SaveData.CANRxMask = new TCANRxMaskMessage[ADR.SaveData.CANRxMaskCount];
            
            ADR.SaveData.CANRxMaskArray = CurrentAddress;
            ADR.SaveData.CANRxMaskMessageBytesLength = 4;
            ADR.SaveData.CANRxMaskMessageWordsLength = (byte)(ADR.SaveData.CANRxMaskMessageBytesLength / 2);
            ADR.SaveData.CANRxMaskArrayBytesLength = (ushort)(ADR.SaveData.CANRxMaskMessageBytesLength * ADR.SaveData.CANRxMaskCount);
            ADR.SaveData.CANRxMaskArrayWordsLength = (ushort)(ADR.SaveData.CANRxMaskArrayBytesLength / 2);
            for (TempCntr = 0; TempCntr < ADR.SaveData.CANRxMaskCount; TempCntr++)
            {
                // Each record has only one field, so its offset stays 0 and the address steps by
                // 4.
                TempPos = 0;
                // IDMask Address
                ADR.SaveData.CANRxMask[TempCntr].IDMask = CurrentAddress;
                ADR.SaveData.CANRxMaskMessageOffsetIDMask = TempPos;
                CurrentAddress = (ushort)(CurrentAddress + 4);
                TempPos += 4;
            }

      
            // Sixteen 4-byte filters occupy 0x4390 to 0x43D0, 64 bytes or 32 words.
            ADR.SaveData.CANRxFilterCount = 16;
            ADR.SaveData.CANRxFilter = new TCANRxFilterMessage[ADR.SaveData.CANRxFilterCount];
            
            ADR.SaveData.CANRxFilterArray = CurrentAddress;
            ADR.SaveData.CANRxFilterMessageBytesLength = 4;
            ADR.SaveData.CANRxFilterMessageWordsLength = (byte)(ADR.SaveData.CANRxFilterMessageBytesLength / 2);
            ADR.SaveData.CANRxFilterArrayBytesLength = (ushort)(ADR.SaveData.CANRxFilterMessageBytesLength * ADR.SaveData.CANRxFilterCount);
            ADR.SaveData.CANRxFilterArrayWordsLength = (ushort)(ADR.SaveData.CANRxFilterArrayBytesLength / 2);
            for (TempCntr = 0; TempCntr < ADR.SaveData.CANRxFilterCount; TempCntr++)
            {
                TempPos = 0;
                // IDFilter Address
                ADR.SaveData.CANRxFilter[TempCntr].IDFilter = CurrentAddress;
                ADR.SaveData.CANRxFilterMessageOffsetIDFilter = TempPos;
                CurrentAddress = (ushort)(CurrentAddress + 4);
                TempPos += 4;
            }

            // Single fields resume after the arrays: CANTxIDStart at 0x43D0, CANTxIDEnd at 0x43D4,
            // then the 2-byte delay at 0x43D8.
            ADR.SaveData.CANTxIDStart = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.SaveData.CANTxIDEnd = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.SaveData.CANTxIDDelay = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            // The start and end data values are 8 bytes each, at 0x43DA and 0x43E2.
            ADR.SaveData.CANTxDataStart = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8);

            ADR.SaveData.CANTxDataEnd = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8);

            ADR.SaveData.CANAlgorithmCode = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            // With the layout above, DeviceCode falls at 0x43EE and Version at 0x43F2.
            ADR.SaveData.DeviceCode = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.SaveData.Version = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.SaveData.DummyCheck = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.SaveData.AutoCode = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.SaveData.JumperPDAT = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.SaveData.Unused3 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.SaveData.Unused4 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2); 
            // The block ends at 0x4400, giving 0x400 = 1024 bytes. Changing any count or size
            // above moves every later field and this length.
            ADR.SaveDataBytesLength = (ushort)(CurrentAddress - ADR.SaveDataStructure);



            // SaveData2 is laid out from 0x1600 with its own cursor run.
            CurrentAddress = 0x1600;
            ADR.SaveData2Structure = CurrentAddress;

            ADR.SaveData2.CANRxToTxCount = 16;
            ADR.SaveData2.CANRxToTx = new TCANRxToTx[ADR.SaveData2.CANRxToTxCount];
            
            ADR.SaveData2.CANRxToTxArray = CurrentAddress;
            // 6 bytes per record: a 4-byte RxID, then the single-byte TxIDPos and RxTxBytePos.
            // Sixteen records make 96 bytes, 48 words.
            ADR.SaveData2.CANRxToTxMessageBytesLength = 6;
            ADR.SaveData2.CANRxToTxMessageWordsLength = (byte)(ADR.SaveData2.CANRxToTxMessageBytesLength / 2);
            ADR.SaveData2.CANRxToTxArrayBytesLength = (ushort)(ADR.SaveData2.CANRxToTxMessageBytesLength * ADR.SaveData2.CANRxToTxCount);
            ADR.SaveData2.CANRxToTxArrayWordsLength = (ushort)(ADR.SaveData2.CANRxToTxArrayBytesLength / 2);
            for (TempCntr = 0; TempCntr < ADR.SaveData2.CANRxToTxCount; TempCntr++)
            {
                TempPos = 0;
                // Record n starts at 0x1600 + 6n; for n = 3, RxID is 0x1612, TxIDPos 0x1616 and
                // RxTxBytePos 0x1617.
                ADR.SaveData2.CANRxToTx[TempCntr].RxID = CurrentAddress;
                ADR.SaveData2.CANRxToTxMessageOffsetRxID = TempPos;
                CurrentAddress = (ushort)(CurrentAddress + 4);
                TempPos += 4;

                ADR.SaveData2.CANRxToTx[TempCntr].TxIDPos = CurrentAddress;
                ADR.SaveData2.CANRxToTxMessageOffsetTxIDPos = TempPos;
                CurrentAddress = (ushort)(CurrentAddress + 1);
                TempPos += 1;

                ADR.SaveData2.CANRxToTx[TempCntr].RxTxBytePos = CurrentAddress;
                ADR.SaveData2.CANRxToTxMessageOffsetRxTxBytePos = TempPos;
                CurrentAddress = (ushort)(CurrentAddress + 1);
                TempPos += 1;
            }
            // 0x1660 - 0x1600 gives 96 bytes.
            ADR.SaveData2BytesLength = (ushort)(CurrentAddress - ADR.SaveData2Structure);


            CurrentAddress = 0x1400;
            ADR.DataStructure = CurrentAddress;

            // CANRxLength is a count, not an address, so the cursor does not move for it.
            ADR.Data.CANRxLength = 16;
        
            // Each receive slot is 4 ID + 8 data + 3 time + 1 length = 16 bytes, so CAN2Rx begins
            // at 0x1410.
            ADR.Data.CAN1RxStructure = CurrentAddress;
            ADR.Data.CAN1Rx.ID = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.Data.CAN1Rx.Data = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8);

            ADR.Data.CAN1Rx.Time = CurrentAddress;
            // TimeLength records the 3-byte width, which is not a word multiple, alongside the
            // address.
            ADR.Data.CAN1Rx.TimeLength = 3;
            CurrentAddress = (ushort)(CurrentAddress + 3);

            ADR.Data.CAN1Rx.DataLength = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 1);

            ADR.Data.CAN2RxStructure = CurrentAddress;
            ADR.Data.CAN2Rx.ID = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.Data.CAN2Rx.Data = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8);

            ADR.Data.CAN2Rx.Time = CurrentAddress;
            ADR.Data.CAN2Rx.TimeLength = 3;
            CurrentAddress = (ushort)(CurrentAddress + 3);

            ADR.Data.CAN2Rx.DataLength = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 1);

            // Miliseconds takes four bytes at 0x1420.
            ADR.Data.Miliseconds = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            // AnalysisDuration is a SaveData member, but its address, 0x1424, comes from this
            // block's cursor run.
            ADR.SaveData.AnalysisDuration = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.RxFoundIDCount = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.AnalysisPeriod = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.Data.Test = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.Data.CountIDList1 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.CountIDList2 = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.CountFullID = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.VerifyBaudCntr = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.Seconds = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.MessagesCntr = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.ErrorMessagesCntr = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.MessagesPerSec = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.ErrorMessagesPerSec = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            // CANTxIDSweep at 0x1442 is 4 bytes, and the data sweep at 0x1448 is 8.
            ADR.Data.CANTxIDSweep = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.Data.CANTxTimeSweepCounter = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.CANTxDataSweep = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8);

            ADR.Data.MissedMessages = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.MissedErrorMessages = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.TraceTime = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            // FastTraceTime sits at 0x1458, right after the 4-byte TraceTime.
            ADR.Data.FastTraceTime = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.Data.FastTraceIDCount = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.FastTraceLastID = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.Data.FastTraceLastData = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8);

            ADR.Data.FastTraceLastDataCount = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.FastTraceLastTimeDelay = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            // FastTraceLastTime is 2 bytes, while FastTraceLastTimeDelay before it and
            // FastTraceDelay after it are 4.
            ADR.Data.FastTraceLastTime = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.FastTraceDataChangeMask = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.FastTraceDelay = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.Data.ErrorArchiveCount = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.E1Delay = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.E1Count = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.E1DelayReady = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.E1CountReady = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.E2Count = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.E2Delays = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 4);

            ADR.Data.E3Count = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            // E3Delays reserves 8 bytes from 0x148A, compared with 4 for E2Delays.
            ADR.Data.E3Delays = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8);

            ADR.Data.E4Delay = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.E4Count = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.E4DelayReady = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Data.E4CountReady = CurrentAddress;
            // The last field, E4CountReady, is at 0x1498; the cursor ends at 0x149A and no total
            // length is stored for this block.
            CurrentAddress = (ushort)(CurrentAddress + 2); 

            // Access block from 0x1800: mostly 2-byte words, starting with flSaveDataRequest at
            // 0x1800.
            CurrentAddress = 0x1800;
            ADR.AccessStructure = CurrentAddress;


            ADR.Access.flSaveDataRequest = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.flResetCAN1 = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.CANRxMode = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.flSecondPassed = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.CANTxMode = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.CANTxNormalModeStart = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.CANTxNormalModeRequest = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            // AccessFlags at 0x180E holds sixteen positions, bits 0 to 15, which use every bit of
            // the word.
            ADR.Access.AccessFlags = CurrentAddress; 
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
            CurrentAddress = (ushort)(CurrentAddress + 2);

            // AccessFlags2 at 0x1810 uses bits 0 to 7.
            ADR.Access.AccessFlags2 = CurrentAddress; 
            TempPos = 0;
            ADR.Access.FlagAutoLearningPos = TempPos++;
            ADR.Access.FlagAutoBaudDetectRequestPos = TempPos++;
            ADR.Access.FlagAutoBaudDetectProcessPos = TempPos++;
            ADR.Access.FlagAutoBaudDetectOKPos = TempPos++;
            ADR.Access.FlCAN500CheckStartPos = TempPos++;
            ADR.Access.FlCAN500CheckingPos = TempPos++;
            ADR.Access.FlCAN500BaudOKPos = TempPos++;
            ADR.Access.FlagCheckECUNormalModePos = TempPos++;
            CurrentAddress = (ushort)(CurrentAddress + 2);

            // FlCANTxNormal and FlCANTxNormalArr share 0x1812 and span 8 bytes, so
            // CANTxNormalIndex follows at 0x181A.
            ADR.Access.FlCANTxNormal = CurrentAddress; 
            ADR.Access.FlCANTxNormalArr = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8); 

            ADR.Access.CANTxNormalIndex = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.MessagesPerSecCntr = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.ErrorMessagesPerSecCntr = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.CANTxNormalIndexLast = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.Microsec100Cntr = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.TxMessagesPerSec = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            // FlCANTxRun and FlCANTxRunArr share 0x1826 and also span 8 bytes, putting LearnMode
            // at 0x182E.
            ADR.Access.FlCANTxRun = CurrentAddress; 
            ADR.Access.FlCANTxRunArr = CurrentAddress;
            CurrentAddress = (ushort)(CurrentAddress + 8); 

            ADR.Access.LearnMode = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.EmulationMode = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            ADR.Access.ResetMCU = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

            // flSaveData3Request is at 0x1834; the cursor ends at 0x1836.
            ADR.Access.flSaveData3Request = CurrentAddress; 
            CurrentAddress = (ushort)(CurrentAddress + 2);

          

            // Thirty-two analysis records start at 0x1900.
            CurrentAddress = 0x1900;
            ADR.CANRxAnalysisStructure = CurrentAddress;
            ADR.CANRxAnalysisCount = 32;
            ADR.CANRxAnalysis = new TCANRxAnalysis[ADR.CANRxAnalysisCount];
            // Each record sums to 56 bytes, so record n starts at 0x1900 + 56n; for n = 1 that is
            // 0x1938, with ByteMin at 0x1938 + 12 = 0x1944.
            for (ArrCounter = 0; ArrCounter < ADR.CANRxAnalysisCount; ArrCounter++)
            {
                TempPos = 0;
                ADR.CANRxAnalysis[ArrCounter].ID = CurrentAddress;
                CurrentAddress += 4;
                TempPos += 4;

                ADR.CANRxAnalysis[ArrCounter].ByteLast = CurrentAddress;
                CurrentAddress += 8;
                TempPos += 8;

                ADR.CANRxAnalysis[ArrCounter].ByteMin = CurrentAddress;
                CurrentAddress += 8;
                TempPos += 8;

                ADR.CANRxAnalysis[ArrCounter].ByteMax = CurrentAddress;
                CurrentAddress += 8;
                TempPos += 8;

                // ByteChange is 16 bytes, twice the size of the 8-byte Last/Min/Max fields.
                ADR.CANRxAnalysis[ArrCounter].ByteChange = CurrentAddress;
                CurrentAddress += 16;
                TempPos += 16;

                ADR.CANRxAnalysis[ArrCounter].MessagesCounter = CurrentAddress;
                CurrentAddress += 2;
                TempPos += 2;

                ADR.CANRxAnalysis[ArrCounter].FirstTime = CurrentAddress;
                CurrentAddress += 2;
                TempPos += 2;

                // The 3-byte Time puts the three single-byte DataLength fields at offsets 51, 52
                // and 53, and DataLengthChange at offset 54.
                ADR.CANRxAnalysis[ArrCounter].Time = CurrentAddress;
                CurrentAddress += 3;
                TempPos += 3;

                ADR.CANRxAnalysis[ArrCounter].DataLengthLast = CurrentAddress;
                CurrentAddress++;
                TempPos++;

                ADR.CANRxAnalysis[ArrCounter].DataLengthMin = CurrentAddress;
                CurrentAddress++;
                TempPos++;

                ADR.CANRxAnalysis[ArrCounter].DataLengthMax = CurrentAddress;
                CurrentAddress++;
                TempPos++;

                ADR.CANRxAnalysis[ArrCounter].DataLengthChange = CurrentAddress;
                CurrentAddress += 2;
                TempPos += 2;
            }
            // TempPos is reset at the top of every pass, so after the loop it holds one record's
            // size, 56, not the array total.
            ADR.CANRxAnalysisRecordBytesLength = TempPos;
            // 32 × 56 = 1792 = 0x700 bytes, so the array ends at exactly 0x2000.
            ADR.CANRxAnalysisArrayBytesLength = (ushort)(CurrentAddress - ADR.CANRxAnalysisStructure);


            // These lists use fixed bases instead of the cursor; each entry is a 4-byte ID, and
            // the entry count comes from FAST_TRACE_LIST_COUNT.
            ADR.CANRxIDList1 = 0x5000; 
            ADR.CANRxIDList1Count = FAST_TRACE_LIST_COUNT;
            ADR.CANRxIDList1BytesLength = (ushort)(ADR.CANRxIDList1Count * 4);

            // CANRxIDList2 starts where the analysis array ends. FullDataCheck begins 0x400 bytes
            // later, which is room for 256 four-byte entries.
            ADR.CANRxIDList2 = 0x2000; 
            ADR.CANRxIDList2Count = FAST_TRACE_LIST_COUNT;
            ADR.CANRxIDList2BytesLength = (ushort)(ADR.CANRxIDList2Count * 4);

            // 512 entries × 4 bytes = 2048 bytes, from 0x2400 to 0x2C00.
            ADR.FullDataCheck = 0x2400; 
            ADR.FullDataCheckCount = 512;
            ADR.FullDataCheckBytesLength = (ushort)(ADR.FullDataCheckCount * 4);

            CurrentAddress = 0x5400;
            ADR.SaveData3Structure = CurrentAddress;

            // SaveData3 uses the same 14-byte message layout as SaveData's CANTx array, sized by
            // FAST_TRACE_LIST_COUNT instead of 64.
            ADR.SaveData3.CANTxCount = FAST_TRACE_LIST_COUNT; 
            ADR.SaveData3.CANTx = new TCANTxMessage[ADR.SaveData3.CANTxCount];
           
            ADR.SaveData3Structure = CurrentAddress;
            ADR.SaveData3.CANTxArray = CurrentAddress;
            ADR.SaveData3.CANTxMessageBytesLength = 14;
            ADR.SaveData3.CANTxMessageWordsLength = (byte)(ADR.SaveData3.CANTxMessageBytesLength / 2);
            // The product is cast to ushort, so a count large enough to exceed 65535 bytes wraps.
            ADR.SaveData3.CANTxArrayBytesLength = (ushort)(ADR.SaveData3.CANTxMessageBytesLength * ADR.SaveData3.CANTxCount);

            ADR.SaveData3.CANTxArrayWordsLength = (ushort)(ADR.SaveData3.CANTxArrayBytesLength / 2);

            // Same per-message steps as the SaveData loop; message n starts at 0x5400 + 14n, and
            // the offsets come out the same as there.
            for (TempCntr = 0; TempCntr < ADR.SaveData3.CANTxCount; TempCntr++)
            {
                TempPos = 0;
         
                ADR.SaveData3.CANTx[TempCntr].IDNew = CurrentAddress;
                ADR.SaveData3.CANTxMessageOffsetIDNew = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 4);
                TempPos += 4;

                ADR.SaveData3.CANTx[TempCntr].Data0 = CurrentAddress;
                ADR.SaveData3.CANTxMessageOffsetData0 = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;
               
                ADR.SaveData3.CANTx[TempCntr].Data1 = CurrentAddress;
                ADR.SaveData3.CANTxMessageOffsetData1 = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;

                ADR.SaveData3.CANTx[TempCntr].Data2 = CurrentAddress;
                ADR.SaveData3.CANTxMessageOffsetData2 = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;

                ADR.SaveData3.CANTx[TempCntr].Data3 = CurrentAddress;
                ADR.SaveData3.CANTxMessageOffsetData3 = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;

                ADR.SaveData3.CANTx[TempCntr].LengthDelay = CurrentAddress;
                ADR.SaveData3.CANTxMessageOffsetLengthDelay = TempPos;
                ADR.SaveData3.CANTxMessageOffsetDelay = TempPos;
                TempPos++;
                ADR.SaveData3.CANTxMessageOffsetDataLength = TempPos;

                CurrentAddress = (ushort)(CurrentAddress + 2);
                TempPos += 2;
            }
            // Only messages are laid out here, so this length equals 14 × the message count.
            ADR.SaveData3BytesLength = (ushort)(CurrentAddress - ADR.SaveData3Structure);
        }
/// <summary>
/// Starts a read of length bytes at address, and only when no earlier request is still recorded.
/// </summary>
public bool ReadRequest(System.IO.Ports.SerialPort serialPort, int address, int length)
				{
					bool result = false;
					// A nonzero ReadRequestLength marks a pending request. In that case nothing is
					// changed and false is returned. A call with length 0 leaves the field at 0,
					// so it does not block later calls.
					if (ReadRequestLength == 0)
					{
					ReadRequestAddress = address;
					ReadRequestLength = length;
					// Tries, the waiting flag and the timeout are cleared so a new request does
					// not inherit counts from the previous one.
					ReadRequestTries = 0;
					ReadRequestAnswerWaiting = false;
					ReadRequestAnswerTimeout = 0;
					// ReadRequestProcess receives only the port, so the address and length it
					// needs come from the fields set just above, which is why they are set first.
					ReadRequestProcess(serialPort);
					result = true;
					}
					// True means a new request was recorded and processing started; false means an
					// earlier one was still pending.
					return result;
				}
}
}
