/*
 * Declares the value-type records the form uses to describe device memory: a board kind with an
 * index, and structs of mostly ushort fields named as addresses, offsets, byte lengths, counters
 * and flag positions. TAddresses is the root and embeds most of the others by value. Copying it
 * therefore copies every nested ushort but shares the arrays it holds. Nothing here assigns
 * values, so every field starts at zero, false or null, the C# defaults.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;



namespace HEXMiner
{
	public partial class HEXMinerMain : System.Windows.Forms.Form
	{
		#region Константы устройств
		/// <summary>
		/// Underlying values follow declaration order with no explicit numbers: Icarus is 0,
		/// Klondike 1, Avalon 2 and NotAssigned 3. Casting an int outside 0..3 gives a value that
		/// matches none of the names.
		/// </summary>
		private enum BoardType : int
		{
			Icarus,
			Klondike,
			Avalon,
			NotAssigned
		}
		/// <summary>
		/// Pairs a board kind with an int index. A default-constructed value has Type equal to
		/// Icarus, not NotAssigned, because Icarus is the zero value of BoardType. Code that needs
		/// an empty marker has to set NotAssigned explicitly.
		/// </summary>
		private struct BoardTypeIndex
		{
			/// <summary>
			/// Assigns both fields, because a struct constructor must leave every field set before
			/// it returns.
			/// </summary>
			public BoardTypeIndex(BoardType type, int index)
			{
				Index = index;
				Type = type;
			}
			public BoardType Type;
			public int Index;
		}
		#endregion

		#region Описание структур
		//--------------------------------------------------------------
		private struct TAccess
		{
			/// <summary>
			/// Every member of TAccess is a ushort and the struct holds no references. A copy is
			/// therefore fully independent, and a default value has all members at zero. Members
			/// ending in Pos are declared after AccessFlags and AccessFlags2 respectively.
			/// </summary>
			public ushort	flSaveDataRequest;
			public ushort	flResetCAN1;
			public ushort	CANRxMode;
			public ushort	flSecondPassed;
			public ushort	CANTxMode;
			public ushort	CANTxNormalModeStart;
			public ushort	CANTxNormalModeRequest;
			public ushort	AccessFlags;
			public ushort	FlSmallErrorTimePos;
			public ushort	FlE1ReadyToSendPos;
			public ushort	FlE1ProcessPos;
			public ushort	FlMiliSecondPassedPos;
			public ushort	Fl0x30ForSendingPos;
			public ushort	FlCANTxSweepPos;
			public ushort	FlCANRxToTxStartPos;
			public ushort	FlTimer1InterruptPassedPos;
			public ushort	FlTxNormalDataReceivedPos;
			public ushort	FlValidIDReceivedPos;
			public ushort	FlCAN250CheckStartPos;
			public ushort	FlCAN250CheckingPos;
			public ushort	FlCAN250BaudOKPos;
			public ushort	FlWaitBaudDetectPos;
			public ushort	FlDisableTxMessage1Pos;
			public ushort	FlDenySaveDataSavePos;
			public ushort	AccessFlags2;
			public ushort	FlagAutoLearningPos;
			public ushort	FlagAutoBaudDetectRequestPos;
			public ushort	FlagAutoBaudDetectProcessPos;
			public ushort	FlagAutoBaudDetectOKPos;
			public ushort	FlCAN500CheckStartPos;
			public ushort	FlCAN500CheckingPos;
			public ushort	FlCAN500BaudOKPos;
			public ushort	FlagCheckECUNormalModePos;
			public ushort	FlCANTxNormal;
			public ushort	FlCANTxNormalArr;
			public ushort	CANTxNormalIndex;
			public ushort	MessagesPerSecCntr;
			public ushort	ErrorMessagesPerSecCntr;
			public ushort	CANTxNormalIndexLast;
			public ushort	Microsec100Cntr;
			public ushort	TxMessagesPerSec;
			public ushort	FlCANTxRun;
			public ushort	FlCANTxRunArr;
			public ushort	LearnMode;
			public ushort	EmulationMode;
			public ushort	ResetMCU;
			public ushort	flSaveData3Request;
		}

		//----------------------------------------
		private struct TAddresses
		{
			/// <summary>
			/// This is the only bool in the record, and it defaults to false. REFOCON_ROON_POS and
			/// PTCON_PTEN_POS are bytes, narrower than the ushort members beside them, so they
			/// cannot hold values above 255.
			/// </summary>
			public bool						NewAddressing;
			public ushort					C1CTRL1;
			public ushort					REFOCON;
			public byte						REFOCON_ROON_POS;
			public ushort					PTCON;
			public byte						PTCON_PTEN_POS;
			public ushort					MDC;
			public ushort					PTPER;
            public ushort					RCON;

			/// <summary>
			/// BUCK_Data, AVA_Data and the other struct-typed members are embedded by value.
			/// Reading TAddresses.AVA_Data into a local and changing it leaves the stored copy
			/// unchanged. Either assign the whole member back or write through the full field path.
			/// </summary>
			public TBUCK_Data				BUCK_Data;
			public TAVA_Data				AVA_Data;
			/// <summary>
			/// Each embedded record has companion ushort members named with the same prefix plus
			/// Structure and BytesLength. Being ushort, they range from 0 to 65535.
			/// </summary>
			public ushort					AVA_DataStructure;
			public ushort					AVA_DataBytesLength;
			public TAVA_WorkQueue			AVA_WorkQueue;
			public ushort					AVA_WorkQueueStructure;
			public ushort					AVA_WorkQueueBytesLength;
			public TAVA_WorkAnswer			AVA_WorkAnswer;
			public ushort					AVA_WorkAnswerStructure;
			public ushort					AVA_WorkAnswerBytesLength;








			public TSaveData				SaveData;
			public ushort					SaveDataStructure;
			public ushort					SaveDataBytesLength;
			public TSaveData2				SaveData2;
			public ushort					SaveData2Structure;
			public ushort					SaveData2BytesLength;
			public TSaveData3				SaveData3;
			public ushort					SaveData3Structure;
			public ushort					SaveData3BytesLength;
			/// <summary>
			/// DataStructure comes before Data, and AccessStructure before Access, the reverse of
			/// the SaveData groups above. Declaration order has no effect on access by name.
			/// </summary>
			public ushort					DataStructure;
			public TData					Data;
			public ushort					AccessStructure;
			public TAccess					Access;
			public ushort					CANRxAnalysisStructure;
			/// <summary>
			/// This is an array of records, so unlike the embedded members it is a reference. It
			/// stays null until assigned, and copies of TAddresses point at the same elements.
			/// CANRxAnalysisCount is a separate ushort, and nothing ties it to the array's Length.
			/// </summary>
			public TCANRxAnalysis[]			CANRxAnalysis;
			public ushort					CANRxAnalysisCount;
			public ushort					CANRxAnalysisRecordBytesLength;
			public ushort					CANRxAnalysisArrayBytesLength;
			/// <summary>
			/// The two ID lists and FullDataCheck each come as a ushort triple of value, Count and
			/// BytesLength. No array in this record holds their contents.
			/// </summary>
			public ushort					CANRxIDList1;
			public ushort					CANRxIDList1Count;
			public ushort					CANRxIDList1BytesLength;
			public ushort					CANRxIDList2;
			public ushort					CANRxIDList2Count;
			public ushort					CANRxIDList2BytesLength;
			public ushort					FullDataCheck;
			public ushort					FullDataCheckCount;
			public ushort					FullDataCheckBytesLength;
			/// <summary>
			/// DeviceCode and Version also appear at the end of TSaveData. The two pairs are
			/// separate fields, and setting one does not update the other.
			/// </summary>
			public ushort					DeviceCode;
			public ushort					Version;
		}
		//----------------------------------------
		private struct TBUCK_Data
		{
			/// <summary>
			/// An all-ushort record with a Flags word followed by three Pos members; a default
			/// value has every member at zero.
			/// </summary>
			public ushort			LastVoltage;
			public ushort			RefVoltage;
			public ushort			MinVoltage;
			public ushort			MinDutyCoef;
			public ushort			MaxDutyCoef;
			public ushort			MeasureCoef;
			public ushort			FinestTimeout;
			public ushort			FinestDiff;
			public ushort			Flags;
			public ushort			UseFinestIncreasePos;
			public ushort			UseFinestDecreasePos;
			public ushort			UseVoltageTrackingPos;
		}
		//------------------------------------------
		private struct TCANRxAnalysis
		{
			/// <summary>
			/// Each record has fourteen ushort members, and an element of a freshly created
			/// TCANRxAnalysis array has all of them at zero.
			/// </summary>
			public ushort			Time;
			public ushort			MessagesCounter;
			public ushort			FirstTime;
			public ushort			ID;
			public ushort			ByteChange;
			public ushort			ByteSum;
			public ushort			ByteMin;
			public ushort			ByteMax;
			public ushort			ByteLast;
			public ushort			DataLengthChange;
			public ushort			DataLengthMin;
			public ushort			DataLengthMax;
			public ushort			DataLengthLast;
			public ushort			IDExtRTRType;
		}
		//--------------------------------------------
		private struct TCANRxFilterMessage
		{
			/// <summary>
			/// TSaveData holds a matching offset member for each of these five members, named
			/// CANRxFilterMessageOffset plus the member name.
			/// </summary>
			public ushort IDFilter;
			public ushort MaskSelect;
			public ushort IDExtended;
			public ushort RXBuffer;
			public ushort UseSpecRXBuffer;
		}
		//--------------------------------------------
		private struct TCANRxMaskMessage
		{
			/// <summary>
			/// Its three members match the three CANRxMaskMessageOffset members of TSaveData one
			/// for one.
			/// </summary>
			public ushort IDMask;
			public ushort UseIDType;
			public ushort IDExtended;
		}
		//------------------------------------------
		private struct TCANRxMessage
		{
			/// <summary>
			/// Embedded twice in TData, as CAN1Rx and CAN2Rx, each a separate value copy.
			/// </summary>
			public ushort 			Time;
			public ushort 			ID;
			public ushort 			Data;      // Указатель на байты данных в памяти
			public ushort 			DataLength;
			public ushort 			IDExtRTRType;
			public ushort 			TimeLength;
		}
		//--------------------------------------------
		private struct TCANRxToTx
		{
			/// <summary>
			/// Its three ushort members are matched by the three CANRxToTxMessageOffset members of
			/// TSaveData2, which are typed int rather than ushort.
			/// </summary>
			public ushort RxID;
			public ushort TxIDPos;
			public ushort RxTxBytePos;
		}
		//--------------------------------------------
		private struct TCANTxMessage
		{
			/// <summary>
			/// Ten ushort members. TSaveData and TSaveData3 each hold a matching CANTxMessageOffset
			/// member for all ten, in the same order.
			/// </summary>
			public ushort			ID;
			public ushort			Data0;
			public ushort			Data1;
			public ushort			Data2;
			public ushort			Data3;
			public ushort			Delay;
			public ushort			DataLength;
			public ushort			IDExtended;
			public ushort			IDNew;
			public ushort			LengthDelay;
		}
		//-------------------------------------
		private struct TData
		{
			/// <summary>
			/// CAN1RxStructure and CAN2RxStructure are plain ushort values kept next to the
			/// embedded CAN1Rx and CAN2Rx records.
			/// </summary>
			public ushort			CAN1RxStructure;
			public ushort			CAN2RxStructure;
			public TCANRxMessage	CAN1Rx;
			public TCANRxMessage	CAN2Rx;
			public ushort 			CANRxLength;
			/// <summary>
			/// This is the only array in TData, so it is null in a default TData and shared between
			/// copies.
			/// </summary>
			public ushort[]			CANTxCounter;
			public ushort			Miliseconds;
			public ushort 			RxFoundIDCount;
			public ushort 			AnalysisPeriod;
			public ushort 			Test;
			public ushort 			CountIDList1;
			public ushort 			CountIDList2;
			public ushort 			CountFullID;
			public ushort 			VerifyBaudCntr;
			public ushort 			Seconds;           // время после включения в секундах
			public ushort 			MessagesCntr;      // количество сообщений с момента включения
			public ushort 			ErrorMessagesCntr; // количество сообщений с ошибками с момента включения
			public ushort 			MessagesPerSec;    // количество сообщений в секунду, во встроенном ПО не обновл¤етс¤ остаётс¤ значение по умолчанию равное 0
			public ushort 			ErrorMessagesPerSec;// количество сообщений С ошибками в секунду, во встроенном ПО не обновл¤етс¤ остаётс¤ значение по умолчанию равное 0
			public ushort 			CANTxIDSweep;                // не используетс¤ с версии ПО 2.00
			public ushort 			CANTxTimeSweepCounter;       // не используетс¤ с версии ПО 2.00
			public ushort 			CANTxDataSweep;              // не используетс¤ с версии ПО 2.00
			public ushort			MissedMessages;              // не используетс¤ с версии ПО 2.00
			public ushort			MissedErrorMessages;         // не используетс¤ с версии ПО 2.00
			public ushort 			TraceTime;                   // не используетс¤ с версии ПО 2.00
			public ushort 			FastTraceTime;               // не используетс¤ с версии ПО 2.00
			public ushort 			FastTraceIDCount;            // не используетс¤ с версии ПО 2.00
			public ushort 			FastTraceLastID;             // не используетс¤ с версии ПО 2.00
			public ushort 			FastTraceLastData;           // не используетс¤ с версии ПО 2.00
			public ushort 			FastTraceLastDataCount;      // не используетс¤ с версии ПО 2.00
			public ushort 			FastTraceLastTimeDelay;      // не используетс¤ с версии ПО 2.00
			public ushort 			FastTraceLastTime;           // не используетс¤ с версии ПО 2.00
			public ushort 			FastTraceDataChangeMask;     // не используетс¤ с версии ПО 2.00
			public ushort 			FastTraceDelay;              // не используетс¤ с версии ПО 2.00
			public ushort 			ErrorArchiveCount;
			public ushort 			E1Delay;                     // задержка для мигани¤ светодиода E1 в мил. сек. во встроенном ПО не обновл¤етс¤, остаётс¤ значение по умолчанию равное 0
			public ushort 			E1Count;                     // счЄтчик мигани¤ для светодиода E1 во встроенном ПО не обновл¤етс¤, остаётс¤ значение по умолчанию равное 0
			public ushort 			E1DelayReady;                // задержка между миганием светодиода Е1 если он закончил мигать
			public ushort 			E1CountReady;                // счЄтчик мигани¤ для светодиода E1 в милисек., снимается если закончилось предыдущее мигание
			public ushort 			E2Count;            // не используетс¤ с версии ПО 2.00
			public ushort 			E2Delays;           // не используетс¤ с версии ПО 2.00
			public ushort 			E3Count;            // не используетс¤ с версии ПО 2.00
			public ushort 			E3Delays;           // не используетс¤ с версии ПО 2.00
			public ushort 			E4Delay;                     // не используетс¤ с версии ПО 2.00
			public ushort 			E4Count;                     // не используетс¤ с версии ПО 2.00
			public ushort 			E4DelayReady;                // не используетс¤ с версии ПО 2.00
			public ushort 			E4CountReady;                // не используетс¤ с версии ПО 2.00
		}
		//------------------------------------------------
		private struct TSaveData
		{
			/// <summary>
			/// CANTx, CANRxMask and CANRxFilter each follow the same group. It starts with a ushort
			/// array member, then int byte and word lengths for the array, then the element array
			/// itself. Next come a ushort byte length and an int word length per record, a ushort
			/// count, and finally one offset per record field.
			/// </summary>
			public ushort			CANTxArray;
			/// <summary>
			/// Whole-array lengths are int, while the per-record byte length and the count are
			/// ushort. A product of count and record length above 65535 therefore fits here. Cast
			/// back into a ushort it would keep only the low 16 bits, so 70000 would become 4464.
			/// </summary>
			public int				CANTxArrayBytesLength;
			public int				CANTxArrayWordsLength;
			public TCANTxMessage[]	CANTx;
			public ushort			CANTxMessageBytesLength;
			public int				CANTxMessageWordsLength;
			public ushort			CANTxCount;
			public ushort			CANTxMessageOffsetID;
			public ushort			CANTxMessageOffsetData0;
			public ushort			CANTxMessageOffsetData1;
			public ushort			CANTxMessageOffsetData2;
			public ushort			CANTxMessageOffsetData3;
			public ushort			CANTxMessageOffsetDelay;
			public ushort			CANTxMessageOffsetDataLength;
			public ushort			CANTxMessageOffsetIDExtended;
			public ushort			CANTxMessageOffsetIDNew;
			public ushort			CANTxMessageOffsetLengthDelay;
			public ushort			CANBaud;
			public ushort 			CANBaudLength;
			/// <summary>
			/// SaveDataFlags is followed by Pos members, and most of them repeat the names of Flag
			/// members further down, such as FlagForceCANTxPos and FlagForceCANTx. They are
			/// distinct fields, and nothing here links them.
			/// </summary>
			public ushort			SaveDataFlags;
			public ushort			LiveDataFlagPos;
			public ushort			SkipRTRFlagPos;
			public ushort			FlagForceCANTxPos;
			public ushort			FlagForceCANNormalPos;
			public ushort			FlagUseCAN2Pos;
			public ushort			FlagUseCAN1LoopBackPos;
			public ushort			FlagTimeAutoSendingPos;
			public ushort			FlagAutoLearningPos;
			public ushort			FlagValidIDReceivedCheckForTxNormalPos;
			public ushort			FlagLearnedTruckPos;
			public ushort			FlagUnknownTruckNotGeneratedPos;
			public ushort			LiveDataFlag;
			public ushort 			CANRxMaskArray;
			public int				CANRxMaskArrayBytesLength;
			public int				CANRxMaskArrayWordsLength;
			public TCANRxMaskMessage[]	CANRxMask;
			public ushort			CANRxMaskMessageBytesLength;
			public int				CANRxMaskMessageWordsLength;
			public ushort			CANRxMaskCount;
			public ushort			CANRxMaskMessageOffsetIDMask;
			public ushort			CANRxMaskMessageOffsetUseIDType;
			public ushort			CANRxMaskMessageOffsetIDExtended;
			public ushort			CANRxFilterArray;
			public int				CANRxFilterArrayBytesLength;
			public int				CANRxFilterArrayWordsLength;
			public TCANRxFilterMessage[] CANRxFilter;
			public ushort			CANRxFilterMessageBytesLength;
			public int				CANRxFilterMessageWordsLength;
			public ushort			CANRxFilterCount;
			public ushort			CANRxFilterMessageOffsetIDFilter;
			public ushort			CANRxFilterMessageOffsetMaskSelect;
			public ushort			CANRxFilterMessageOffsetIDExtended;
			public ushort			CANRxFilterMessageOffsetRXBuffer;
			public ushort			CANRxFilterMessageOffsetUseSpecRXBuffer;
			public ushort			SkipRTRAnalysis;
			public ushort			AnalysisDuration;
			public ushort			FlagForceCANTx;
			public ushort			FlagForceCANNormal;
			public ushort			FlagUseCAN2;
			public ushort			FlagUseCAN1LoopBack;
			public ushort			FlagTimeAutoSending;
			public ushort			FlagAutoLearning;
			public ushort			FlagValidIDReceivedCheckForTxNormal;
			public ushort			CANTxIDStart;
			public ushort			CANTxIDEnd;
			public ushort			CANTxIDDelay;
			public ushort			CANTxDataStart;
			public ushort			CANTxDataEnd;
			public ushort			CANAlgorithmCode;
			public ushort			DeviceCode;
			public ushort			Version;
			public ushort			DummyCheck;
			public ushort			AutoCode;
			public ushort			JumperPDAT;
			public ushort			Unused3;
			public ushort			Unused4;
		}
		//------------------------------------------------
		private struct TSaveData2
		{
			/// <summary>
			/// Unlike TSaveData, the element array comes first and all three offsets are int. The
			/// count and the per-record byte length remain ushort.
			/// </summary>
			public TCANRxToTx[]			CANRxToTx;
			public ushort				CANRxToTxArray;
			public int					CANRxToTxArrayBytesLength;
			public int					CANRxToTxArrayWordsLength;
			public ushort				CANRxToTxMessageBytesLength;
			public int					CANRxToTxMessageWordsLength;
			public ushort				CANRxToTxCount;
			public int					CANRxToTxMessageOffsetRxID;
			public int					CANRxToTxMessageOffsetTxIDPos;
			public int					CANRxToTxMessageOffsetRxTxBytePos;
		}
		//-------------------------------------------
		private struct TSaveData3
		{
			/// <summary>
			/// Repeats the CANTx group of TSaveData member for member, with the same names and
			/// types. The two are separate values, and changing one leaves the other as it was.
			/// </summary>
			public ushort			CANTxArray;
			public int				CANTxArrayBytesLength;
			public int				CANTxArrayWordsLength;
			public TCANTxMessage[]	CANTx;
			public ushort			CANTxMessageBytesLength;
			public int				CANTxMessageWordsLength;
			public ushort			CANTxCount;
			public ushort			CANTxMessageOffsetID;
			public ushort			CANTxMessageOffsetData0;
			public ushort			CANTxMessageOffsetData1;
			public ushort			CANTxMessageOffsetData2;
			public ushort			CANTxMessageOffsetData3;
			public ushort			CANTxMessageOffsetDelay;
			public ushort			CANTxMessageOffsetDataLength;
			public ushort			CANTxMessageOffsetIDExtended;
			public ushort			CANTxMessageOffsetIDNew;
			public ushort			CANTxMessageOffsetLengthDelay;
		}

		/// <summary>
		/// Thirty-one ushort members. The first ten, SendArray through A2, carry the same names in
		/// the same order as the start of TAVA_WorkQueue.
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
			public ushort FlagDebugBreakPos;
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
		/// Public, unlike the records above, so code outside the form can name it. OpenLoadDuty,
		/// WorkingDuty, LastWorkingDuty and ClockForce share names with members of TAVA_Data but
		/// are separate fields.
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
		/// Public like TAVA_WorkAnswer, with twenty ushort members. The first ten match TAVA_Data
		/// by name and order, followed by StartNonce through Dummy2.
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
			public ushort RefVoltage;
			public ushort RefTemperature;
			public ushort RefFanRPM;
			public ushort Dummy1;
			public ushort Dummy2;

		}

		#endregion
	}
}
