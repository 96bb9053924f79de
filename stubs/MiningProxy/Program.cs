// Stand-in, not part of HEX Miner: it takes the place of mining_proxy.exe, the Stratum converter
// that HEX Miner starts from its own folder, and of the pool behind it, neither of which can be had
// here. It has no upstream: it serves getwork (JSON-RPC over HTTP) on localhost:8332, makes its own
// work (a previous-block hash fixed for the run, a fresh random merkle root for each work) and
// checks each submitted share for real: the work must be one it served, not accepted before, and
// its double SHA-256 at or below the target. Start: mono mining_proxy.exe [-o host -p port]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs
{
    static class Program
    {
        const int KeptWorks = 4096;
        /// <summary>
        /// Little-endian: a hash read as a little-endian number is at or below this when its two
        /// top bytes are zero, about one hash in 65536.
        /// </summary>
        const string Target = "ffffffffffffffffffffffffffffffffffffffffffffffffffffffffffff0000";
        const string Hash1 = "00000000000000000000000000000000000000000000000000000000000000000000008000000000000000000000000000000000000000000000000000010000";
        const string HeaderPadding = "000000800000000000000000000000000000000000000000000000000000000000000000000000000000000080020000";

        static readonly RandomNumberGenerator Random = RandomNumberGenerator.Create();
        static readonly byte[] PreviousBlock = RandomBytes(32);
        static readonly Dictionary<string, byte[]> Served = new Dictionary<string, byte[]>();
        static readonly Queue<string> ServedOrder = new Queue<string>();
        static readonly HashSet<string> Accepted = new HashSet<string>();

        static void Main(string[] args)
        {
            string host = "", port = "";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "-o") host = args[i + 1];
                if (args[i] == "-p") port = args[i + 1];
            }
            Console.WriteLine("mining_proxy stand-in: asked for " + (host == "" ? "no pool" : host + ":" + port)
                + "; no upstream here, serving work of its own on http://localhost:8332/");

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:8332/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string request = new StreamReader(context.Request.InputStream).ReadToEnd();
                string reply = Answer(request);
                byte[] body = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static string Answer(string request)
        {
            string id = Regex.Match(request, "\"id\": *([0-9]+)").Groups[1].Value;
            if (id == "") id = "0";
            if (!Regex.IsMatch(request, "\"method\": *\"getwork\""))
                return Reply(id, "null", "\"unknown method\"");
            Match share = Regex.Match(request, "\"params\": *\\[ *\"([0-9A-Fa-f]*)\"");
            if (!share.Success)
            {
                string work = NewWork(), midstate = MidState(work);
                Console.WriteLine("getwork: served " + work.Substring(0, 160) + " midstate " + midstate);
                return Reply(id, "{\"data\": \"" + work + "\", \"hash1\": \"" + Hash1 + "\", \"midstate\": \""
                    + midstate + "\", \"target\": \"" + Target + "\"}", "null");
            }
            string why = Check(share.Groups[1].Value);
            Console.WriteLine("share " + share.Groups[1].Value.Substring(0, Math.Min(160, share.Groups[1].Value.Length))
                + ": " + (why ?? "accepted"));
            return why == null ? Reply(id, "true", "null") : Reply(id, "false", "\"" + why + "\"");
        }

        static string Reply(string id, string result, string error)
        {
            return "{\"error\": " + error + ", \"id\": " + id + ", \"result\": " + result + "}";
        }

        /// <summary>
        /// A 128-byte getwork data: the header with each 32-bit word turned round, then the
        /// SHA-256 padding of 80 bytes in the same order.
        /// </summary>
        static string NewWork()
        {
            byte[] header = new byte[80];
            BitConverter.GetBytes(2u).CopyTo(header, 0);
            PreviousBlock.CopyTo(header, 4);
            RandomBytes(32).CopyTo(header, 36);
            BitConverter.GetBytes((uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).CopyTo(header, 68);
            BitConverter.GetBytes(0x1d00ffffu).CopyTo(header, 72);
            string data = Hex(Flip(header));
            string key = data.Substring(0, 152);
            Served[key] = header;
            ServedOrder.Enqueue(key);
            if (ServedOrder.Count > KeptWorks) Served.Remove(ServedOrder.Dequeue());
            return data + HeaderPadding;
        }

        /// <summary>
        /// The SHA-256 state after the header's first 64 bytes, each word written little-endian.
        /// </summary>
        static string MidState(string data)
        {
            byte[] block = Bytes(data.Substring(0, 128));
            uint[] words = new uint[16];
            for (int i = 0; i < 16; i++) words[i] = BitConverter.ToUInt32(block, 4 * i);
            return string.Concat(Sha256Block.Compress(Sha256Block.Initial, words).Select(w => Hex(BitConverter.GetBytes(w))));
        }

        /// <summary>
        /// Null when the share is good, else why it is declined.
        /// </summary>
        static string Check(string data)
        {
            if (data.Length < 160) return "short data";
            string key = data.Substring(0, 152).ToLowerInvariant();
            if (!Served.ContainsKey(key)) return "unknown work";
            byte[] header = Flip(Bytes(data.Substring(0, 160)));
            string headerHex = Hex(header);
            if (Accepted.Contains(headerHex)) return "duplicate";
            SHA256 sha = SHA256.Create();
            byte[] hash = sha.ComputeHash(sha.ComputeHash(header));
            byte[] target = Bytes(Target);
            for (int i = 31; i >= 0; i--)
            {
                if (hash[i] < target[i]) break;
                if (hash[i] > target[i]) return "above target";
            }
            Accepted.Add(headerHex);
            return null;
        }

        static byte[] Flip(byte[] bytes)
        {
            byte[] flipped = (byte[])bytes.Clone();
            for (int i = 0; i + 4 <= flipped.Length; i += 4) Array.Reverse(flipped, i, 4);
            return flipped;
        }

        static byte[] RandomBytes(int count)
        {
            byte[] bytes = new byte[count];
            Random.GetBytes(bytes);
            return bytes;
        }

        static string Hex(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("x2")));

        static byte[] Bytes(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
    }
}
