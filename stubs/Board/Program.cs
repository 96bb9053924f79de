// Stand-in, not part of HEX Miner: it takes the place of a board's controller on a serial line,
// which can't be had here. It makes a pty pair, links the program's end at the path it is given
// (such as /dev/ttyUSB0, which the port lists show, or COM12 in the program's working directory)
// and speaks the framed memory protocol of MCU.cs and HEXMinerMain.Receive.cs over a 64 KiB memory:
// 'R' reads words, 'W' writes them, 'B' sets or clears one bit; each answer is a frame of the same
// kind, and a frame with a bad checksum is dropped. It hashes the work it is given for real, from
// the midstate, and reports the nonces whose double SHA-256 ends in two zero bytes (the target of
// the pool stand-in): queued Avalon work (the record at 0x4000), direct Avalon work (the data
// block at 0x6400), or, with --icarus, Icarus 64-byte jobs.
// Start: mono board.exe <link path> [--icarus]    (the program itself runs with libptyshim.so)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Stubs
{
    static class Board
    {
        const int DeviceCode = 0x13EE, Version = 0x13F2;
        const int AnswerBlock = 0x3000, StatusWord = 0x3004, AnswerVoltage = 0x3006, ChipPosition = 0x3008, Serial = 0x300C, Duty = 0x3010;
        const int Queue = 0x4000, QueueMerkle = 0x4008, QueueMidState = 0x4028, QueueStartNonce = 0x404C, QueueId = 0x4050, QueueStatus = 0x4051, QueueChips = 0x4054, QueueVoltage = 0x4056;
        const int Data = 0x6400, DataMerkle = 0x6408, DataMidState = 0x6428, DataNonces = 0x644C, DataFlags = 0x648E, DataLastNonce = 0x6494, SendWorkBit = 1;
        const int BuckLastVoltage = 0x6800, BuckRefVoltage = 0x6802;
        const int QueueRoom = 2;
        /// <summary>
        /// Nonces scanned for each job, spread over its chips: about four shares at the pool's target.
        /// </summary>
        const uint RangePerJob = 1 << 18;

        static readonly byte[] Memory = new byte[65536];
        static readonly object Lock = new object();
        static readonly List<Job> Waiting = new List<Job>();
        static readonly BlockingCollection<byte[]> Outgoing = new BlockingCollection<byte[]>(256);
        static volatile int Generation;
        static int Master;
        static int BadFrames;

        class Job
        {
            public uint[] MidState, Tail;
            public uint Start;
            public int Chips;
            public byte Id;
            public string Kind;
        }

        static void Main(string[] args)
        {
            string link = args[0];
            bool icarus = args.Contains("--icarus");
            OpenPty(link);
            Array.Copy(BitConverter.GetBytes(('C' << 24) + ('A' << 16) + ('N' << 8) + 'U'), 0, Memory, DeviceCode, 4);
            Array.Copy(BitConverter.GetBytes(0x01000003), 0, Memory, Version, 4);
            Array.Copy(BitConverter.GetBytes((uint)link.GetHashCode()), 0, Memory, Serial, 4);
            ushort[] duty = { 300, 320, 310, 0 };
            for (int i = 0; i < 4; i++) Array.Copy(BitConverter.GetBytes(duty[i]), 0, Memory, Duty + 2 * i, 2);
            StoreVoltage(1489);
            Console.WriteLine("board stand-in on " + link + (icarus ? " (Icarus jobs)" : " (framed memory protocol)"));

            new Thread(Writer) { IsBackground = true }.Start();
            new Thread(Miner) { IsBackground = true }.Start();
            List<byte> input = new List<byte>();
            byte[] buffer = new byte[4096];
            while (true)
            {
                int count = (int)read(Master, buffer, (IntPtr)buffer.Length);
                if (count <= 0) { Thread.Sleep(50); continue; }
                input.AddRange(buffer.Take(count));
                if (icarus)
                {
                    while (input.Count >= 64)
                    {
                        IcarusJob(input.Take(64).ToArray());
                        input.RemoveRange(0, 64);
                    }
                }
                else
                {
                    while (Frame(input)) { }
                }
            }
        }

        /// <summary>
        /// Handles the first whole frame in input, skipping bytes before its 'S'. False when no
        /// whole frame is there yet.
        /// </summary>
        static bool Frame(List<byte> input)
        {
            int skip = input.IndexOf((byte)'S');
            if (skip < 0) { input.Clear(); return false; }
            input.RemoveRange(0, skip);
            if (input.Count < 5) return false;
            char command = (char)input[2];
            int length = command == 'W' ? 6 + 2 * input[1] : command == 'R' || command == 'B' ? 8 : 0;
            if (length == 0) { input.RemoveAt(0); return true; }
            if (input.Count < length) return false;
            byte sum = 0;
            for (int i = 0; i < length - 1; i++) sum += input[i];
            if (sum != input[length - 1])
            {
                Console.WriteLine("bad checksum, frame dropped (" + ++BadFrames + ")");
                input.RemoveAt(0);
                return true;
            }
            byte[] frame = input.Take(length).ToArray();
            input.RemoveRange(0, length);
            int address = frame[3] | frame[4] << 8;
            if (command == 'R') Send('R', address, frame[5] | frame[6] << 8);
            else if (command == 'B') SetBit(address, frame[5], frame[6] != 0);
            else Write(address, frame.Skip(5).Take(2 * frame[1]).ToArray());
            return true;
        }

        static void SetBit(int address, int position, bool set)
        {
            ushort word = BitConverter.ToUInt16(Memory, address);
            word = set ? (ushort)(word | 1 << position) : (ushort)(word & ~(1 << position));
            Array.Copy(BitConverter.GetBytes(word), 0, Memory, address, 2);
            Send('W', address, 1);
        }

        static void Write(int address, byte[] data)
        {
            Array.Copy(data, 0, Memory, address, Math.Min(data.Length, Memory.Length - address));
            int end = address + data.Length;
            if (address <= BuckRefVoltage && end >= BuckRefVoltage + 2)
            {
                StoreVoltage(BitConverter.ToUInt16(Memory, BuckRefVoltage));
                Console.WriteLine("voltage code " + BitConverter.ToUInt16(Memory, BuckRefVoltage));
            }
            if (address <= QueueStatus && end > QueueStatus) QueueRecord();
            if (address <= DataFlags && end >= DataFlags + 2 && (BitConverter.ToUInt16(Memory, DataFlags) & 1 << SendWorkBit) != 0)
                Start(new Job { MidState = Words(DataMidState, 8), Tail = Words(DataMerkle, 3), Start = BitConverter.ToUInt32(Memory, DataNonces), Chips = 1, Kind = "direct" });
            if (address == StatusWord && data.Length == 2)
            {
                // The program asks for the work status this way: it gets the status word back.
                lock (Lock) Memory[StatusWord + 1] = (byte)(Waiting.Count < QueueRoom ? 0 : 2);
                Send('R', StatusWord, 1);
            }
            else Send('W', address, data.Length / 2);
        }

        static void QueueRecord()
        {
            byte status = Memory[QueueStatus];
            if (status == 4 || status == 5)
            {
                lock (Lock) { Waiting.Clear(); Generation++; }
                Console.WriteLine(status == 4 ? "queue: stop" : "queue: new block, queue emptied");
            }
            if (status != 1 && status != 5) return;
            StoreVoltage(BitConverter.ToUInt16(Memory, QueueVoltage));
            Job job = new Job { MidState = Words(QueueMidState, 8), Tail = Words(QueueMerkle, 3), Start = BitConverter.ToUInt32(Memory, QueueStartNonce),
                Chips = Math.Max(1, (int)BitConverter.ToUInt16(Memory, QueueChips)), Id = Memory[QueueId], Kind = "queued" };
            lock (Lock) { Waiting.Add(job); Monitor.PulseAll(Lock); }
        }

        /// <summary>
        /// An Icarus job: the midstate reversed, 20 bytes, then header bytes 64..75 reversed.
        /// </summary>
        static void IcarusJob(byte[] job)
        {
            byte[] midstate = job.Take(32).Reverse().ToArray();
            byte[] tail = job.Skip(52).Reverse().ToArray();
            Start(new Job
            {
                MidState = Enumerable.Range(0, 8).Select(i => BitConverter.ToUInt32(midstate, 4 * i)).ToArray(),
                Tail = Enumerable.Range(0, 3).Select(i => BitConverter.ToUInt32(tail, 4 * i)).ToArray(),
                Start = 0, Chips = 1, Kind = "icarus"
            });
        }

        /// <summary>
        /// Direct and Icarus work replaces the job being hashed.
        /// </summary>
        static void Start(Job job)
        {
            lock (Lock) { Waiting.Clear(); Waiting.Add(job); Generation++; Monitor.PulseAll(Lock); }
        }

        static void StoreVoltage(ushort code)
        {
            Array.Copy(BitConverter.GetBytes(code), 0, Memory, BuckRefVoltage, 2);
            Array.Copy(BitConverter.GetBytes(code), 0, Memory, BuckLastVoltage, 2);
            Array.Copy(BitConverter.GetBytes(code), 0, Memory, AnswerVoltage, 2);
        }

        static void Miner()
        {
            while (true)
            {
                Job job;
                int generation;
                lock (Lock)
                {
                    while (Waiting.Count == 0) Monitor.Wait(Lock);
                    job = Waiting[0];
                    Waiting.RemoveAt(0);
                    generation = Generation;
                }
                uint chipStep = (uint)(0x100000000L / job.Chips);
                uint perChip = RangePerJob / (uint)job.Chips;
                for (int chip = 0; chip < job.Chips && generation == Generation; chip++)
                {
                    for (uint k = 0; k < perChip && generation == Generation; k++)
                    {
                        uint nonce = job.Start + (uint)chip * chipStep + k;
                        byte[] hash = Sha256Block.DoubleHash(job.MidState, job.Tail, nonce);
                        if (hash[31] == 0 && hash[30] == 0) Found(job, nonce, chip);
                    }
                }
            }
        }

        static void Found(Job job, uint nonce, int chip)
        {
            Console.WriteLine(job.Kind + " job " + job.Id + ": nonce " + nonce.ToString("x8") + " on chip " + chip);
            if (job.Kind == "icarus")
            {
                Outgoing.TryAdd(BitConverter.GetBytes(nonce).Reverse().ToArray());
            }
            else if (job.Kind == "direct")
            {
                Array.Copy(BitConverter.GetBytes(nonce), 0, Memory, DataLastNonce, 4);
                Send('R', DataLastNonce, 2);
            }
            else
            {
                lock (Lock)
                {
                    Array.Copy(BitConverter.GetBytes(nonce), 0, Memory, AnswerBlock, 4);
                    Memory[AnswerBlock + 4] = job.Id;
                    Memory[AnswerBlock + 5] = (byte)(Waiting.Count < QueueRoom ? 0 : 2);
                    Memory[ChipPosition] = (byte)chip;
                    Send('R', AnswerBlock, 12);
                }
            }
        }

        /// <summary>
        /// An answer frame: 'S', words, command, address low and high, the words from memory, and
        /// the byte sum of all that.
        /// </summary>
        static void Send(char command, int address, int words)
        {
            byte[] frame = new byte[6 + 2 * words];
            frame[0] = (byte)'S';
            frame[1] = (byte)words;
            frame[2] = (byte)command;
            frame[3] = (byte)address;
            frame[4] = (byte)(address >> 8);
            Array.Copy(Memory, address, frame, 5, Math.Min(2 * words, Memory.Length - address));
            for (int i = 0; i < frame.Length - 1; i++) frame[frame.Length - 1] += frame[i];
            // An answer that can't be sent because the program isn't reading is dropped.
            Outgoing.TryAdd(frame);
        }

        static void Writer()
        {
            foreach (byte[] bytes in Outgoing.GetConsumingEnumerable())
                write(Master, bytes, (IntPtr)bytes.Length);
        }

        static uint[] Words(int address, int count)
        {
            return Enumerable.Range(0, count).Select(i => BitConverter.ToUInt32(Memory, address + 4 * i)).ToArray();
        }

        /// <summary>
        /// Opens a pty pair, sets it raw and links its far end at link. The board keeps that end
        /// open itself, so the pty stays whole while the program closes and opens its port.
        /// </summary>
        static void OpenPty(string link)
        {
            Master = posix_openpt(O_RDWR | O_NOCTTY);
            if (Master < 0 || grantpt(Master) != 0 || unlockpt(Master) != 0) throw new IOException("no pty: errno " + Marshal.GetLastWin32Error());
            string slave = Marshal.PtrToStringAnsi(ptsname(Master));
            int slaveFd = open(slave, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(slaveFd, termios);
            cfmakeraw(termios);
            tcsetattr(slaveFd, 0, termios);
            unlink(link);
            if (symlink(slave, link) != 0) throw new IOException("can't link " + link + ": errno " + Marshal.GetLastWin32Error());
        }

        const int O_RDWR = 2, O_NOCTTY = 0x100;
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int tcsetattr(int fd, int actions, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);
        [DllImport("libc", SetLastError = true)] static extern int unlink(string path);
    }
}
