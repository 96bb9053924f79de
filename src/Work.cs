/*
 * Holds one unit of hashing work. It keeps an input buffer whose nonce field is rewritten and
 * double-SHA-256 hashed until the hash ends in at least _difficulty zero bytes. The constructors
 * split the raw input into Data, a working copy Current and a difficulty value. The third
 * constructor also builds 32-bit word arrays, a midstate over the first 64 bytes, a 64-byte
 * DataIcarus job and the PreCalc words. FindShare and FindShareForIcarus hash all of Current
 * through Sha256, while FindShareFromMidState starts the compression from MidState32 so only the
 * second block is hashed per nonce. The search methods write into shared fields (Current,
 * Data32Second512, MidState3 and the hash arrays), so calls on one instance overwrite each other's
 * working state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace HEXMiner
{
    class Work
    {
        /// <summary>
        /// Created by every constructor and reused by Sha256 for each hash while UseHashLibrary is
        /// true.
        /// </summary>
        private SHA256Managed _hasher;
        private long _ticks;
        /// <summary>
        /// Byte index in Current where FindShare and FindShareForIcarus write the nonce; only the
        /// first two constructors set it, so it stays 0 after the midstate constructor.
        /// </summary>
        private long _nonceOffset;
        public bool UseHashLibrary = true;
        /// <summary>
        /// 64 bytes, either copied from the tail of the input (second constructor) or built by
        /// GenerateDataIcarus (third constructor).
        /// </summary>
        public byte[] DataIcarus;
        public byte[] Data;
        /// <summary>
        /// Working copy whose nonce bytes are overwritten during a search; after a hit it holds the
        /// matching nonce.
        /// </summary>
        public byte[] Current;
        public byte[] MidState;

        /// <summary>
        /// Filled by CalculateSHA256OnePass with the working state just before round 3, and
        /// overwritten on every call.
        /// </summary>
        public uint[] MidState3 = new uint[8];

        /// <summary>
        /// Required count of trailing zero bytes in the hash; for example 4 means bytes 28 to 31 of
        /// the result must all be zero.
        /// </summary>
        public int _difficulty;
        /// <summary>
        /// Zero-byte count from the most recent FindShareFromMidState attempt, hit or miss.
        /// </summary>
        public int LastZeroBytes = 0;
        public uint[] MidState32;
        public uint[] Data32First512;
        public uint[] Data32Second512;
        /// <summary>
        /// Six words from CalculateAsicPreCalc: the new a values after rounds 0 to 2, then the new
        /// e values.
        /// </summary>
        public uint[] PreCalc;
        private uint[] FirstHash32;
        private byte[] FirstHash;
        private uint[] InputSecondHash32;
        private uint[] SecondHash32;
        public byte[] SecondHash;
        public uint[] GoldenNonces = new uint[0];
        public string[] DebugInfo = new string[0];

        /// <summary>
        /// SHA-256 initial hash values; only read or cloned here, never changed in place.
        /// </summary>
        private uint[] H = new uint[8] { 0x6a09e667, 0xbb67ae85, 0x3c6ef372, 0xa54ff53a, 0x510e527f, 0x9b05688c, 0x1f83d9ab, 0x5be0cd19 };
        /// <summary>
        /// SHA-256 round constants, indexed by the round number 0 to 63.
        /// </summary>
        private uint[] K =
        {
            0x428a2f98, 0x71374491, 0xb5c0fbcf, 0xe9b5dba5, 0x3956c25b, 0x59f111f1, 0x923f82a4, 0xab1c5ed5,
            0xd807aa98, 0x12835b01, 0x243185be, 0x550c7dc3, 0x72be5d74, 0x80deb1fe, 0x9bdc06a7, 0xc19bf174,
            0xe49b69c1, 0xefbe4786, 0x0fc19dc6, 0x240ca1cc, 0x2de92c6f, 0x4a7484aa, 0x5cb0a9dc, 0x76f988da,
            0x983e5152, 0xa831c66d, 0xb00327c8, 0xbf597fc7, 0xc6e00bf3, 0xd5a79147, 0x06ca6351, 0x14292967,
            0x27b70a85, 0x2e1b2138, 0x4d2c6dfc, 0x53380d13, 0x650a7354, 0x766a0abb, 0x81c2c92e, 0x92722c85,
            0xa2bfe8a1, 0xa81a664b, 0xc24b8b70, 0xc76c51a3, 0xd192e819, 0xd6990624, 0xf40e3585, 0x106aa070,
            0x19a4c116, 0x1e376c08, 0x2748774c, 0x34b0bcb5, 0x391c0cb3, 0x4ed8aa4a, 0x5b9cca4f, 0x682e6ff3,
            0x748f82ee, 0x78a5636f, 0x84c87814, 0x8cc70208, 0x90befffa, 0xa4506ceb, 0xbef9a3f7, 0xc67178f2
        };

        /// <summary>
        /// Input is the payload followed by one difficulty byte. Example: an 81-byte input gives an
        /// 80-byte Data, a nonce offset of 76 and a difficulty taken from byte 80. An empty input
        /// throws when the array is sized.
        /// </summary>
        public Work(byte[] data)
        {
            Data = new byte[data.Length - 1];
            Array.Copy(data, Data, data.Length - 1);
            Current = (byte[])Data.Clone();
            _nonceOffset = Data.Length - 4;
            _ticks = DateTime.Now.Ticks;
            _hasher = new SHA256Managed();
            _difficulty = data[data.Length - 1];
        }

        /// <summary>
        /// Input is the payload, one difficulty byte, then icarusDataLength extra bytes. Example:
        /// 145 bytes with icarusDataLength 64 gives an 80-byte Data, a nonce offset of 145-1-4-64 =
        /// 76, the difficulty from index 80 and DataIcarus from bytes 81 to 144.
        /// </summary>
        public Work(byte[] data, int icarusDataLength)
        {
            Data = new byte[data.Length - 1 - icarusDataLength];
            Array.Copy(data, Data, data.Length - 1 - icarusDataLength);
            Current = (byte[])Data.Clone();
            _nonceOffset = data.Length - 1 - 4 - icarusDataLength;
            _ticks = DateTime.Now.Ticks;
            _hasher = new SHA256Managed();
            _difficulty = data[data.Length - 1 - icarusDataLength];

            DataIcarus = new byte[icarusDataLength];
            Array.Copy(data, data.Length - icarusDataLength, DataIcarus, 0, icarusDataLength);
        }

        /// <summary>
        /// dataJson needs at least 128 bytes, since SetData32Arrays reads bytes 0 to 127. Current
        /// receives the first 80 bytes of Utils.EndianFlip32BitChunks(dataJson), and _nonceOffset
        /// is left at 0.
        /// </summary>
        public Work(byte[] dataJson, byte[] midstate, byte difficulty)
        {
            Data = (byte[])dataJson.Clone();
            Current = new byte[80];
            Array.Copy(Utils.EndianFlip32BitChunks(dataJson), Current, 80);
            MidState = (byte[])midstate.Clone();
            _ticks = DateTime.Now.Ticks;
            _hasher = new SHA256Managed();

            // An empty midstate is computed here: one compression of the first 64 data bytes
            // starting from H.
            if (MidState.Length == 0)
            {
                SetData32Arrays(Data);
                MidState32 = CalculateMidState(Data32First512);
                MidState = Utils.Convert32BitToByteArray(MidState32);
            }
            else
            {
                SetData32Arrays(Data);
                // A supplied midstate is used as given; nothing checks that it matches the first
                // 64 bytes of Data.
                MidState32 = Utils.ConvertByteTo32BitArray(MidState);
            }

            // The job is built with start nonce 0.
            DataIcarus = GenerateDataIcarus(MidState, dataJson, 0);
            _difficulty = difficulty;

            // Rounds 0 to 2 read only words 0 to 2 of the second block, so later nonce writes into
            // word 3 leave PreCalc valid.
            PreCalc = CalculateAsicPreCalc(MidState32, Data32Second512);
        }


        /// <summary>
        /// Builds a 64-byte layout. Bytes 0 to 31 hold the midstate reversed as a whole, bytes 32
        /// to 47 stay zero, bytes 48 to 51 hold startNonce in BitConverter order, and bytes 52 to
        /// 63 hold data bytes 64 to 75 reversed.
        /// </summary>
        private byte[] GenerateDataIcarus(byte[] midstate, byte[] data, uint startNonce)
        {
            byte[] dataI = new byte[64];
            Array.Copy(midstate, dataI, 32);
            Array.Reverse(dataI, 0, 32);
            Array.Copy(BitConverter.GetBytes(startNonce), 0, dataI, dataI.Length - 16, 4);
            Array.Copy(data, 64, dataI, dataI.Length - 12, 12);
            Array.Reverse(dataI, dataI.Length - 12, 12);
            return dataI;
        }

        /// <summary>
        /// BitConverter reads each word in machine byte order. Bytes 0 to 63 fill Data32First512
        /// and bytes 64 to 127 fill Data32Second512, so word 3 of the second block covers bytes 76
        /// to 79.
        /// </summary>
        public void SetData32Arrays(byte[] data)
        {
            int count = 0;
            int j = 0;
            Data32First512 = new uint[16];
            Data32Second512 = new uint[16];
            for (; j < 64; j += 4)
                Data32First512[count++] = BitConverter.ToUInt32(data, j);
            count = 0;
            for (; j < 128; j += 4)
                Data32Second512[count++] = BitConverter.ToUInt32(data, j);
        }


        #region SHA256
        /// <summary>
        /// Runs one SHA-256 compression of a 16-word block on abcdefgh in place. input serves as a
        /// rolling 16-word message schedule and is overwritten, so callers pass a copy when they
        /// need the block again. Instead of shifting the eight working variables each round, the
        /// code rotates which slot plays each role.
        /// </summary>
        internal void CalculateSHA256OnePass(ref uint[] abcdefgh, uint[] input)
        {
            // Starting state kept for the final feed-forward addition.
            uint[] abcdefgh2 = (uint[])abcdefgh.Clone();

            for (int i = 0; i < 64; i++)
            {
                if (i >= 16)
                {
                    // Slot i&15 holds W[i-16] and is replaced by W[i]. Example: at i=16 the
                    // indices are i16=0, i15=1, i7=9 and i2=14.
                    int i16 = i & 15;
                    int i15 = i - 15 & 15;
                    int i7 = i - 7 & 15;
                    int i2 = i - 2 & 15;
                    uint temp1 = input[i16] + input[i7];
                    uint temp2 = input[i2];
                    temp1 += (RotateRight32(temp2, 17) ^ RotateRight32(temp2, 19) ^ (temp2 >> 10));
                    temp2 = input[i15];
                    temp1 += (RotateRight32(temp2, 7) ^ RotateRight32(temp2, 18) ^ (temp2 >> 3));
                    input[i16] = temp1;
                }
                // At round i the role a sits in slot (-i)&7. Example: at i=1, a is slot 7, the
                // slot that round 0 wrote as h, and h is slot 6.
                int a = -i & 7;
                int b = (-i + 1) & 7;
                int c = (-i + 2) & 7;
                int d = (-i + 3) & 7;
                int e = (-i + 4) & 7;
                int f = (-i + 5) & 7;
                int g = (-i + 6) & 7;
                int h = (-i + 7) & 7;

                uint t1 = abcdefgh[h];
                t1 += RotateRight32(abcdefgh[e], 6) ^ RotateRight32(abcdefgh[e], 11) ^ RotateRight32(abcdefgh[e], 25);
                t1 += abcdefgh[g] ^ (abcdefgh[e] & (abcdefgh[g] ^ abcdefgh[f]));
                t1 += K[i];
                t1 += input[i & 15];
                uint t2 = RotateRight32(abcdefgh[a], 2) ^ RotateRight32(abcdefgh[a], 13) ^ RotateRight32(abcdefgh[a], 22);
                t2 += (abcdefgh[b] & abcdefgh[c]) | (abcdefgh[a] & (abcdefgh[b] | abcdefgh[c]));

                // Captures the state before round 3 updates it, with roles h down to a stored in
                // MidState3[0] to MidState3[7].
                if (i == 3)
                {
                    MidState3[0] = abcdefgh[h];
                    MidState3[1] = abcdefgh[g];
                    MidState3[2] = abcdefgh[f];
                    MidState3[3] = abcdefgh[e];
                    MidState3[4] = abcdefgh[d];
                    MidState3[5] = abcdefgh[c];
                    MidState3[6] = abcdefgh[b];
                    MidState3[7] = abcdefgh[a];
                }

                // Writing the h slot creates the new a, and adding t1 to the d slot creates the
                // new e; every other role moves just by the slot shift of the next round.
                abcdefgh[h] = t1 + t2;
                abcdefgh[d] = abcdefgh[d] + t1;
            }

            // After 64 rounds, a multiple of 8, every role is back in its original slot, so the
            // feed-forward can add slot by slot.
            for (int i = 0; i < 8; i++)
            {
                abcdefgh[i] += abcdefgh2[i];
            }
        }

        /// <summary>
        /// Runs only the first three rounds on a copy of abcdefgh, with no schedule expansion, so
        /// it reads input[0] to input[2] only. output[i] records the new a and output[i+3] the new
        /// e after round i.
        /// </summary>
        public uint[] CalculateAsicPreCalc(uint[] abcdefgh, uint[] input)
        {
            uint[] output = new uint[6];
            uint t1, t2;
            uint[] abcdefgh3 = (uint[])abcdefgh.Clone();

            for (int i = 0; i < 3; i++)
            {
                int a = -i & 7;
                int b = (-i + 1) & 7;
                int c = (-i + 2) & 7;
                int d = (-i + 3) & 7;
                int e = (-i + 4) & 7;
                int f = (-i + 5) & 7;
                int g = (-i + 6) & 7;
                int h = (-i + 7) & 7;

                t1 = abcdefgh3[h];
                t1 += RotateRight32(abcdefgh3[e], 6) ^ RotateRight32(abcdefgh3[e], 11) ^ RotateRight32(abcdefgh3[e], 25);
                t1 += abcdefgh3[g] ^ (abcdefgh3[e] & (abcdefgh3[g] ^ abcdefgh3[f]));
                t1 += K[i];
                t1 += input[i & 15];
                t2 = RotateRight32(abcdefgh3[a], 2) ^ RotateRight32(abcdefgh3[a], 13) ^ RotateRight32(abcdefgh3[a], 22);
                t2 += (abcdefgh3[b] & abcdefgh3[c]) | (abcdefgh3[a] & (abcdefgh3[b] | abcdefgh3[c]));
                abcdefgh3[h] = t1 + t2;
                abcdefgh3[d] = abcdefgh3[d] + t1;
                output[i] = abcdefgh3[h];
                output[i + 3] = abcdefgh3[d];
            }
            return output;
        }


        /// <summary>
        /// Compresses one block starting from H; input is overwritten by the schedule.
        /// </summary>
        public uint[] CalculateMidState(uint[] input)
        {
            uint[] abcdefgh = (uint[])H.Clone();
            CalculateSHA256OnePass(ref abcdefgh, input);
            return abcdefgh;
        }

        /// <summary>
        /// Works on copies, so MidState32 and the passed block stay unchanged and Data32Second512
        /// can be reused for the next nonce. MidState32 is only set by the third constructor.
        /// </summary>
        public uint[] CalculateSHA256FromMidState(uint[] input)
        {
            uint[] abcdefgh2 = (uint[])MidState32.Clone();
            uint[] input2 = (uint[])input.Clone();
            CalculateSHA256OnePass(ref abcdefgh2, input2);
            return abcdefgh2;
        }

        /// <summary>
        /// Tries batchSize consecutive nonces. On a hit it returns true with nonce and Current left
        /// at the matching value; otherwise nonce has advanced by batchSize.
        /// </summary>
        internal bool FindShare(ref uint nonce, uint batchSize)
        {
            for (; batchSize > 0; batchSize--)
            {
                // The nonce is written in BitConverter's machine byte order.
                BitConverter.GetBytes(nonce).CopyTo(Current, _nonceOffset);
                byte[] result = Sha256(Sha256(Current));
                // Counts zero bytes from the end, checking only bytes 31 down to 28, so z is at
                // most 4. Example: bytes 31 and 30 zero and byte 29 equal to 0x5A gives z=2.
                int z = 0;
                for (int i = 31; i >= 28; i--, z++)
                    if (result[i] > 0)
                        break;
                if (z >= _difficulty)
                    return true;
                nonce++;
            }
            return false;
        }

        /// <summary>
        /// Builds the second block for hashing a 32-byte digest: 0x80000000 is the padding bit
        /// right after the 256 message bits, and word 15 holds the 256-bit length.
        /// </summary>
        public uint[] AddPadding256BitForHash(uint[] input)
        {
            uint[] output = new uint[16];
            Array.Copy(input, output, 8);
            output[8] = 0x80000000;
            output[15] = 256;
            return output;
        }

        /// <summary>
        /// Word 3 of the second block receives the nonce. With flipNonce it is byte-swapped first,
        /// so 0x01020304 is stored as 0x04030201.
        /// </summary>
        internal bool FindShareFromMidState(ref uint nonce, uint batchSize, bool flipNonce)
        {
            for (; batchSize > 0; batchSize--)
            {
                if (flipNonce)
                {
                    var nonceBytes = BitConverter.GetBytes(nonce);
                    Array.Reverse(nonceBytes);
                    uint newNonce = BitConverter.ToUInt32(nonceBytes, 0);
                    Data32Second512[3] = newNonce;
                }
                else
                {
                    Data32Second512[3] = nonce;
                }
                // Words 4 to 15 come from data bytes 80 to 127, so those bytes must already hold
                // the padding for an 80-byte message for this to be a real first hash.
                FirstHash32 = CalculateSHA256FromMidState(Data32Second512);
                InputSecondHash32 = AddPadding256BitForHash(FirstHash32);
                // The second hash is a single compression from H over the padded first hash.
                SecondHash32 = CalculateMidState(InputSecondHash32);
                SecondHash = Utils.Convert32BitToByteArrayBytesInWordReversed(SecondHash32);

                int z = 0;
                // All 32 bytes are checked here, so z can reach 32.
                for (int i = 31; i >= 0; i--, z++)
                    if (SecondHash[i] > 0)
                        break;
                LastZeroBytes = z;
                if (z >= _difficulty)
                {
                    //Get golden nonce
                    if (flipNonce)
                    {
                        // On a hit, the nonce is written into Current and Data in opposite byte
                        // orders. Example with flipNonce and nonce 0x01020304: Current[76..79]
                        // becomes 04 03 02 01 and Data[76..79] becomes 01 02 03 04. Without
                        // flipNonce the two orders swap.
                        Current[79] = (byte)(nonce >> 24);
                        Current[78] = (byte)(nonce >> 16);
                        Current[77] = (byte)(nonce >> 8);
                        Current[76] = (byte)(nonce >> 0);

                        Data[76] = (byte)(nonce >> 24);
                        Data[77] = (byte)(nonce >> 16);
                        Data[78] = (byte)(nonce >> 8);
                        Data[79] = (byte)(nonce >> 0);
                    }
                    else
                    {
                        Current[76] = (byte)(nonce >> 24);
                        Current[77] = (byte)(nonce >> 16);
                        Current[78] = (byte)(nonce >> 8);
                        Current[79] = (byte)(nonce >> 0);

                        Data[79] = (byte)(nonce >> 24);
                        Data[78] = (byte)(nonce >> 16);
                        Data[77] = (byte)(nonce >> 8);
                        Data[76] = (byte)(nonce >> 0);
                    }
                    return true;
                }
                nonce++;
            }
            return false;
        }


        private void AddDebugInfo(string message)
        {
        }

        /// <summary>
        /// Returns a snapshot of the messages and empties DebugInfo, so each message is returned
        /// once.
        /// </summary>
        public string[] GetDebugInfo()
        {
            string[] output = (string[])DebugInfo.Clone();
            Array.Resize(ref DebugInfo, 0);
            return output;
        }

        /// <summary>
        /// Runs the same test as FindShare, but nonce is passed by value, so the matching nonce is
        /// left only in Current's nonce bytes.
        /// </summary>
        internal bool FindShareForIcarus(uint nonce, uint batchSize)
        {
            for (; batchSize > 0; batchSize--)
            {
                BitConverter.GetBytes(nonce).CopyTo(Current, _nonceOffset);
                byte[] result = Sha256(Sha256(Current));
                int z = 0;
                for (int i = 31; i >= 28; i--, z++)
                    if (result[i] > 0)
                        break;
                if (z >= _difficulty)
                    return true;
                nonce++;
            }
            return false;
        }

        /// <summary>
        /// Both paths return a 32-byte digest in big-endian byte order.
        /// </summary>
        public byte[] Sha256(byte[] input)
        {
            byte[] result;
            if (UseHashLibrary)
            {
                result = _hasher.ComputeHash(input, 0, input.Length);
            }
            else
            {
                result = ManualCalculateSHA256ByteArray(input);
            }
            return result;
        }

        /// <summary>
        /// Double SHA-256 of Current, using whatever nonce it holds at the time of the call.
        /// </summary>
        public byte[] Hash => Sha256(Sha256(Current));

        /// <summary>
        /// Ticks (100 ns units) elapsed since the constructor ran.
        /// </summary>
        public long Age => DateTime.Now.Ticks - _ticks;

        public uint RotateRight32(uint data, byte bits)
        {
            return data >> bits | (data << (32 - bits));
        }
        #endregion


        #region CryptoCurrencies
        /// <summary>
        /// Processes input in 16-word blocks, so its length must be a multiple of 16. A single
        /// block starts from H; a longer input chains each block's result through current. The
        /// schedule overwrites input.
        /// </summary>
        private uint[] ManualCalculateSHA256(uint[] input)
        {
            uint[] result = new uint[8];
            int i;
            bool hashing = false;
            uint a, b, c, d, e, f, g, h, t1, t2;
            uint[] current = new uint[8];
            if (input.Length > 16)
            {
                Array.Copy(H, current, 8);
                hashing = true;
            }
            int count = 0;
            while (count < input.Length)
            {
                if (!hashing)
                {
                    a = H[0];
                    b = H[1];
                    c = H[2];
                    d = H[3];
                    e = H[4];
                    f = H[5];
                    g = H[6];
                    h = H[7];
                }
                else
                {
                    a = current[0];
                    b = current[1];
                    c = current[2];
                    d = current[3];
                    e = current[4];
                    f = current[5];
                    g = current[6];
                    h = current[7];
                }
                for (i = 0; i < 64; i++)
                {
                    // Offsets relative to i: (i+9)&15 is W[i-7], (i+1)&15 is W[i-15] and (i+14)&15
                    // is W[i-2].
                    if (i >= 16)
                        input[count + (i & 15)] = (input[count + (i & 15)] + input[count + ((i + 9) & 15)]) + (RotateRight32(input[count + ((i + 1) & 15)], 7) ^ RotateRight32(input[count + ((i + 1) & 15)], 18) ^ input[count + ((i + 1) & 15)] >> 3) + (RotateRight32(input[count + ((i + 14) & 15)], 17) ^ RotateRight32(input[count + ((i + 14) & 15)], 19) ^ input[count + ((i + 14) & 15)] >> 10);
                    t1 = h + (RotateRight32(e, 6) ^ RotateRight32(e, 11) ^ RotateRight32(e, 25)) + (g ^ (e & (g ^ f))) + K[i] + input[count + (i & 15)];

                    t2 = (RotateRight32(a, 2) ^ RotateRight32(a, 13) ^ RotateRight32(a, 22)) + ((b & c) | (a & (b | c)));
                    h = g;
                    g = f;
                    f = e;
                    e = d + t1;
                    d = c;
                    c = b;
                    b = a;
                    a = t1 + t2;
                }
                count += 16;
                // In the single-block path, H is added directly as the feed-forward.
                if (!hashing)
                {
                    result[0] = H[0] + a;
                    result[1] = H[1] + b;
                    result[2] = H[2] + c;
                    result[3] = H[3] + d;
                    result[4] = H[4] + e;
                    result[5] = H[5] + f;
                    result[6] = H[6] + g;
                    result[7] = H[7] + h;
                }
                else
                {
                    result[0] = current[0] += a;
                    result[1] = current[1] += b;
                    result[2] = current[2] += c;
                    result[3] = current[3] += d;
                    result[4] = current[4] += e;
                    result[5] = current[5] += f;
                    result[6] = current[6] += g;
                    result[7] = current[7] += h;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds one byte for the 0x80 marker plus 64 length bits and rounds up to 64-byte blocks.
        /// Example: an 80-byte input gives 640+72 = 712 bits, so 712/512 = 1 and the output is 128
        /// bytes; a 32-byte input gives 328 bits and a 64-byte output.
        /// </summary>
        private byte[] AddPadding448Mod512(byte[] input)
        {
            int numberOfDataBlocks;
            int inputWithPaddingAndLenght = input.Length * 8 + 64 + 8;
            if (inputWithPaddingAndLenght % 512 == 0)
            {
                numberOfDataBlocks = (inputWithPaddingAndLenght / 512) - 1;
            }
            else
            {
                numberOfDataBlocks = (inputWithPaddingAndLenght / 512);
            }
            int array512Length = (64) * (numberOfDataBlocks + 1);
            byte[] output = new byte[array512Length];

            Array.Copy(input, output, input.Length);

            output[input.Length] = 0x80;

            // Only the last two bytes hold the bit length: the low byte is (Length*8) cast to byte
            // and the high byte is Length/32. Example: 80 bytes gives 0x02, 0x80, which is 640
            // bits; 32 bytes gives 0x01, 0x00, which is 256 bits.
            output[array512Length - 1] = ((byte)(input.Length * 8));
            if (input.Length >= 32)
            {
                output[array512Length - 2] = ((byte)(input.Length / 32));
            }

            return output;
        }

        ///take a byte array, load it into 64 byte blocks, produce a sha256 value from it, return as byte array
        private byte[] ManualCalculateSHA256ByteArray(byte[] input)
        {
            byte[] output;
            uint[] result;
            uint[] input32Bit;
            byte[] input_with_pad = AddPadding448Mod512(input);

            // Packs the bytes into big-endian words, unlike the machine-order reads in
            // SetData32Arrays.
            input32Bit = new uint[input_with_pad.Length / 4];
            for (int i = 0; i < input_with_pad.Length; i += 4)
            {
                input32Bit[i / 4] =
                    ((uint)input_with_pad[i] << 24) +
                    ((uint)input_with_pad[i + 1] << 16) +
                    ((uint)input_with_pad[i + 2] << 8) +
                    input_with_pad[i + 3];
            }

            result = ManualCalculateSHA256(input32Bit);
            //don't forget to reverse this into a BIG ENDIAN byte array
            output = new byte[result.Length * 4];
            // Each result word is emitted most significant byte first.
            for (int i = 0; i < result.Length; i++)
            {
                output[4 * i] = (byte)(result[i] >> 24);
                output[4 * i + 1] = (byte)(result[i] >> 16);
                output[4 * i + 2] = (byte)(result[i] >> 8);
                output[4 * i + 3] = (byte)result[i];
            }
            return output;
        }
        #endregion
    }
}
