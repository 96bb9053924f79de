using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace HEXMiner.Tests
{
    /// <summary>
    /// A pty pair made by socat: the form opens Name, the test plays the board on the other end.
    /// </summary>
    sealed class Wire : IDisposable
    {
        public readonly string Name;
        readonly Process socat;
        readonly SerialPort port;
        readonly List<byte> received = new List<byte>();

        public Wire(string name)
        {
            Name = name;
            File.Delete(name);
            File.Delete(name + ".board");
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + name + " pty,raw,echo=0,link=" + name + ".board");
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!File.Exists(name + ".board") && DateTime.Now < end) Thread.Sleep(50);
            port = new SerialPort(name + ".board", 115200);
            port.Open();
        }

        /// <summary>
        /// A frame: the bytes, then their byte sum.
        /// </summary>
        public static byte[] Frame(params int[] bytes)
        {
            return bytes.Select(b => (byte)b).Concat(new[] { (byte)bytes.Sum() }).ToArray();
        }

        public void Send(byte[] frame) => port.Write(frame, 0, frame.Length);

        /// <summary>
        /// The bytes the form has sent so far.
        /// </summary>
        public List<byte> Received()
        {
            while (port.BytesToRead > 0) received.Add((byte)port.ReadByte());
            return received;
        }

        /// <summary>
        /// The first run of count bytes that the form sent starting with start, or null.
        /// </summary>
        public byte[] Find(byte[] start, int count)
        {
            List<byte> bytes = Received();
            count = Math.Max(count, start.Length);
            for (int i = 0; i + count <= bytes.Count; i++)
                if (bytes.Skip(i).Take(start.Length).SequenceEqual(start)) return bytes.Skip(i).Take(count).ToArray();
            return null;
        }

        public void Dispose()
        {
            port.Close();
            try { socat.Kill(); socat.WaitForExit(); } catch (InvalidOperationException) { }
        }
    }
}
