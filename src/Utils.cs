using System;
using System.Text;

namespace HEXMiner
{
    /// <summary>
    /// Hex and word-order helpers shared by Work, Pool, Icarus and the form. Getwork data keeps
    /// each 32-bit word of the header byte-swapped, so most callers flip 4-byte chunks.
    /// </summary>
    static class Utils
    {
        public static byte[] ToBytes(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        public static string ToString(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                hex.Append(b.ToString("x2"));
            return hex.ToString();
        }

        public static string ToString(uint value)
        {
            return value.ToString("x8");
        }

        public static byte[] EndianFlip32BitChunks(byte[] input)
        {
            byte[] output = (byte[])input.Clone();
            for (int i = 0; i + 4 <= output.Length; i += 4)
                Array.Reverse(output, i, 4);
            return output;
        }

        public static string EndianFlip32BitChunks(string hex)
        {
            return ToString(EndianFlip32BitChunks(ToBytes(hex)));
        }

        public static string ReverseBytes(string hex)
        {
            byte[] bytes = ToBytes(hex);
            Array.Reverse(bytes);
            return ToString(bytes);
        }

        public static uint[] ConvertByteTo32BitArray(byte[] input)
        {
            uint[] output = new uint[input.Length / 4];
            for (int i = 0; i < output.Length; i++)
                output[i] = BitConverter.ToUInt32(input, i * 4);
            return output;
        }

        public static uint[] ConvertByteTo32BitArrayBytesInWordReversed(byte[] input)
        {
            return ConvertByteTo32BitArray(EndianFlip32BitChunks(input));
        }

        public static byte[] Convert32BitToByteArray(uint[] input)
        {
            byte[] output = new byte[input.Length * 4];
            for (int i = 0; i < input.Length; i++)
                BitConverter.GetBytes(input[i]).CopyTo(output, i * 4);
            return output;
        }

        public static byte[] Convert32BitToByteArrayBytesInWordReversed(uint[] input)
        {
            return EndianFlip32BitChunks(Convert32BitToByteArray(input));
        }

        /// <summary>
        /// The 80-byte header of a 128-byte getwork data, as hex.
        /// </summary>
        public static string RemovePadding160(string hex)
        {
            return hex.Substring(0, 160);
        }

        /// <summary>
        /// Appends the SHA-256 padding of an 80-byte header, in getwork word order.
        /// </summary>
        public static string AddPadding(string hex)
        {
            return hex + "000000800000000000000000000000000000000000000000000000000000000000000000000000000000000080020000";
        }

        /// <summary>
        /// Data bytes 64..75 as hex: the merkle tail, time and bits of the second block.
        /// </summary>
        public static string RemoveLeading128Padding24(string hex)
        {
            return hex.Substring(128, 24);
        }

        /// <summary>
        /// The count of whole zero bytes at the end of the target hex.
        /// </summary>
        public static byte GetDifficultyFromHEXString(string target)
        {
            byte zeroBytes = 0;
            for (int i = target.Length - 2; i >= 0 && target.Substring(i, 2) == "00"; i -= 2)
                zeroBytes++;
            return zeroBytes;
        }
    }
}
