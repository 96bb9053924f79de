/*
 * Adds public voltage and clock limits per chip family, plus two status enums for the mining run
 * and for pool worker steps.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Diagnostics;


namespace HEXMiner
{
	public partial class HEXMinerMain : System.Windows.Forms.Form
	{
		#region Публичные константы
		/// <summary>
		/// These are static readonly decimal fields, so they are read at run time and 1.6 is held
		/// exactly.
		/// </summary>
		public static readonly decimal MAX_VOLTAGE_BITFURY = 1.0m;
		public static readonly decimal MAX_VOLTAGE_AVALON = 1.6m;
		public static readonly decimal MAX_CLOCK_BITFURY = 1000;
		public static readonly decimal MAX_CLOCK_AVALON = 1000;
		#endregion

		#region структуры данных

		public enum EMiningStatus : int
		{
			Idle,
			Start,
			Process,
			RequestStartWhenProcessing
		}

        /// <summary>
		/// Статус отправки данных в пул
		/// </summary>
		private enum EMiningWorkerStatus : int
		{
			/// <summary>
			/// No explicit values, so Exception is 0 and a default field of this type reads as
			/// Exception.
			/// </summary>
			Exception,
			NewData,
			SelectPool,
			RequestWorkUser,
			RequestWorkPass,
			RequestWorkPool,
			FoundShareInput,
			FoundShareNonce,
			FoundShareHash,
			FoundShareAccepted,
			FoundShareRejected,
			PrintCurrentData,
			PrintString
		}
		#endregion
	}
}
