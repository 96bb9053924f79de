/*
 * Talks to a mining pool with JSON-RPC "getwork" calls sent as HTTP POST with basic credentials.
 * It turns the hex "data", "midstate" and "target" fields of a reply into byte buffers or Work
 * objects, with a different layout for each device family, and submits shares through the same
 * method with a single parameter. Each parse overwrites the shared Json, Data, MidState and
 * Difficulty fields, so they always describe the latest reply. Messages collect in DebugInfo only
 * while FlagUseDebugInfo is set, and GetDebugInfo drains them. Url, User and Password must be set,
 * normally by the string constructor, before any request.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace HEXMiner
{
    class Pool
    {
        /// <summary>
        /// Url is the target of every POST in InvokeMethod. Only the string constructor sets it, so
        /// after the parameterless constructor it stays null until assigned.
        /// </summary>
        public Uri Url;
        public string User;
        public string Password;

        /// <summary>
        /// When true, InvokeMethod still sends the request but replaces whatever came back, even a
        /// good reply, with DBG_REPLY.
        /// </summary>
        public bool FLAG_USE_DEBUG_REPLY = false;

        public const string DBG_REPLY0 = "{\n\"error\": null,\n\"id\": 0,\n\"result\": {\n\"data\": \"00000002905977e676d8ab0a6d032494b2ec1c6564b7749474ce54180000003c00000000575e99b413dcb7339253a638a9a0c3106cbf992f367058dd161164f16c5dd00e51af05b81a0161640d56b3ea000000800000000000000000000000000000000000000000000000000000000000000000000000000000000080020000\",\n\"hash1\": \"00000000000000000000000000000000000000000000000000000000000000000000008000000000000000000000000000000000000000000000000000010000\",\n\"midstate\": \"8c2c9fe22f5f382f2084b13b2c0a08a2dfea325a573968ebb3c99d76b90cafa4\",\n\"target\": \"ffffffffffffffffffffffffffffffffffffffffffffffffffffffff00000000\"\n}\n}";

        /// <summary>
        /// Canned reply that InvokeMethod returns while FLAG_USE_DEBUG_REPLY is set. Being an
        /// instance field, it can be replaced per pool at run time.
        /// </summary>
        public string DBG_REPLY = "{\n\"error\": null,\n\"id\": 0,\n\"result\": {\n\"data\": \"00000002905977e676d8ab0a6d032494b2ec1c6564b7749474ce54180000003c00000000575e99b413dcb7339253a638a9a0c3106cbf992f367058dd161164f16c5dd00e51af05b81a0161640d56b3ea000000800000000000000000000000000000000000000000000000000000000000000000000000000000000080020000\",\n\"hash1\": \"00000000000000000000000000000000000000000000000000000000000000000000008000000000000000000000000000000000000000000000000000010000\",\n\"midstate\": \"8c2c9fe22f5f382f2084b13b2c0a08a2dfea325a573968ebb3c99d76b90cafa4\",\n\"target\": \"ffffffffffffffffffffffffffffffffffffffffffffffffffffffff00000000\"\n}\n}";

        // debug info

        public string[] DebugInfo = new string[0];
        /// <summary>
        /// Last raw reply text, written by InvokeMethod and again by ParseData.
        /// </summary>
        public string Json = "";
        /// <summary>
        /// Data holds the "data" hex exactly as received, before any padding removal or endian
        /// flip.
        /// </summary>
        public string Data = "";
        public string MidState = "";
        /// <summary>
        /// Holds the raw target hex. Inside the parse methods a local Byte named Difficulty shadows
        /// it, which is why they write this.Difficulty.
        /// </summary>
        public string Difficulty = "";
        /// <summary>
        /// Only SendShare changes this, and only when a share is declined.
        /// </summary>
        public string LastServerError = "No Errors";

        // flags

        public bool FlagUseDebugInfo = false;
        

        // ASIC only
        public string SendShareRequestString = "";
        /// <summary>
        /// Both share methods store their last request parameter and the pool's reply here.
        /// </summary>
        public string SendShareAnswerString = "";


        // Constructors
        public Pool()
        {

        }

        public Pool(string UserPassPool)
        {
          
            var splitPass = UserPassPool.IndexOf(char.Parse("`"));
            var splitPool = UserPassPool.IndexOf(char.Parse("`"),splitPass +1 );

            var sUser = UserPassPool.Substring(0, splitPass);
            var sPass = UserPassPool.Substring(splitPass+1,(splitPool-(splitPass+1)));
            var sPool = UserPassPool.Substring(splitPool+1);

            Url = new Uri(sPool);
            User = sUser;
            Password = sPass;
        }
        // debug info and getters

        private void AddDebugInfo(string message)
        {
            // Each message gets the local time as a prefix, and the array is reallocated one slot
            // larger for every entry.
            if (FlagUseDebugInfo == true)
            {
                Array.Resize(ref this.DebugInfo, this.DebugInfo.Length + 1);
                DebugInfo[DebugInfo.Length - 1] = System.DateTime.Now.ToString() + " | " + message;
            }
        }

        /// <summary>
        /// Returns a copy and then empties the buffer, so each message is handed out once.
        /// </summary>
        public string[] GetDebugInfo()
        {
            string[] temp = (string[])this.DebugInfo.Clone();
            Array.Resize(ref this.DebugInfo, 0);

            return temp;
        }

        // main
        private string InvokeMethod(string method, string paramString = null)
        {
            // Builds the body by string concatenation. With paramString null, "getwork" becomes
            // {"id": 0, "method": "getwork", "params": []}. A non-null value is placed between
            // quotes as-is, so it must not contain quote characters.
            HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(this.Url);
            Request.Credentials = new NetworkCredential(this.User, this.Password);
            Request.ContentType = "application/json-rpc";
            Request.Method = "POST";

            var strparms = (paramString != null) ? "\"" + paramString + "\"" : "";

            string Data = "{\"id\": 0, \"method\": \"" + method + "\", \"params\": [" + strparms + "]}";
            byte[] DataBytes = Encoding.UTF8.GetBytes(Data);

            Request.ContentLength = DataBytes.Length;
            // Sending happens outside the try, so a failure while writing the request reaches the
            // caller. Only the response stage is caught.
            using (Stream RequestStream = Request.GetRequestStream())
                RequestStream.Write(DataBytes, 0, DataBytes.Length);

            string replyString = "";

            try
            {

                // GetResponse throws a WebException for HTTP error statuses too, so any such
                // failure leaves replyString empty. Later regex parsing of "" then fails.
                using (WebResponse Response = Request.GetResponse())
                    using (Stream ResponseStream = Response.GetResponseStream())
                        using (StreamReader Reader = new StreamReader(ResponseStream))
                            replyString = Reader.ReadToEnd();
            }
            catch
            {
                // if it fails just pass and return an empty answer
            }

            // if debug reply flag is set use a test reply
            if (FLAG_USE_DEBUG_REPLY == true)
            {
                replyString = this.DBG_REPLY;
            }
            
            // save reply for info
            Json = replyString;

            return replyString;
        }

        // GPU Standard
        public Work GetWork(bool silent = false)
        {
            // Throws when the reply has no "data" field, including the empty reply left by a
            // failed request.
            return new Work(ParseData(InvokeMethod("getwork")));
        }

        /// <summary>
        /// The regexes require exactly one space after each colon, so a compactly serialized reply
        /// is not matched and ParseData throws. The data hex goes through Utils.RemovePadding160
        /// and then Utils.EndianFlip32BitChunks. One difficulty byte taken from the target is
        /// appended, or 0x00 if there is no target.
        /// </summary>
        private byte[] ParseData(string json)
        {
            // save for debug info
            Json = json;
            AddDebugInfo(json);
            
            var data = Regex.Match(json, "\"data\": \"([A-Fa-f0-9]+)");
            if (data.Success)
            {
                AddDebugInfo(data.Groups[1].Value);
                Data = data.Groups[1].Value;
                var workString = Utils.RemovePadding160(data.Groups[1].Value);
                workString = Utils.EndianFlip32BitChunks(workString);
                Byte Difficulty;
                var target = Regex.Match(json, "\"target\": \"([A-Fa-f0-9]+)");
                if (target.Success)
                {
                    Difficulty = Utils.GetDifficultyFromHEXString(target.Groups[1].Value);
                    this.Difficulty = target.Groups[1].Value;
                    AddDebugInfo("diff | " + target.Groups[1].Value);
                }
                else Difficulty = 0x00;

                // The "x2" format always yields two lowercase hex digits, e.g. 0x1f becomes "1f"
                // and 0 becomes "00".
                workString += Difficulty.ToString("x2");

                return Utils.ToBytes(workString);
            }

            throw new Exception("Didn't find valid 'data' in Server Response");
        }

        // Icarus Full Buffer
        public Work GetWorkForIcarus(bool silent = false)
        {
            // Same request as GetWork, but the Work is built from the longer Icarus buffer plus
            // the extra argument 64.
            return new Work(ParseDataForIcarus(InvokeMethod("getwork")), 64);
        }

        /// <summary>
        /// Produces the flipped work string, then the difficulty byte, then cut24. cut24 is
        /// computed from the original data string, not the flipped one.
        /// </summary>
        public byte[] ParseDataForIcarus(string json)
        {
            var data = Regex.Match(json, "\"data\": \"([A-Fa-f0-9]+)");
            if (data.Success)
            {
                AddDebugInfo("data | " + data.Groups[1].Value);
                Data = data.Groups[1].Value;
                var workString = Utils.RemovePadding160(data.Groups[1].Value);
                workString = Utils.EndianFlip32BitChunks(workString);
               
                // prepadded 40 bytes of data for icarus
                var cut24 = Utils.RemoveLeading128Padding24(data.Groups[1].Value);
                var midstate = Regex.Match(json, "\"midstate\": \"([A-Fa-f0-9]+)");
                if (midstate.Success)
                {
                    MidState = midstate.Groups[1].Value;
                    AddDebugInfo("mids | " + midstate.Groups[1].Value);
                    // These two prepends give midstate, then forty '0' hex characters, then the
                    // cut data, and the whole is flipped in 32-bit chunks. Without a midstate
                    // field, cut24 is appended unflipped.
                    cut24 = "0000000000000000000000000000000000000000" + cut24;
                    cut24 = midstate.Groups[1].Value + cut24;
                    cut24 = Utils.EndianFlip32BitChunks(cut24);
                }
                
                Byte Difficulty;
                var target = Regex.Match(json, "\"target\": \"([A-Fa-f0-9]+)");
                if (target.Success)
                {
                    this.Difficulty = target.Groups[1].Value;
                    AddDebugInfo("diff | " + target.Groups[1].Value);
                    Difficulty = Utils.GetDifficultyFromHEXString(target.Groups[1].Value);
                }
                else Difficulty = 0x00;

                workString += Difficulty.ToString("x2");

                // add stuff from cut 24 after diff
                workString += cut24;  
                
                return Utils.ToBytes(workString);
            }

            throw new Exception("Didn't find valid 'data' in Server Response");

        }

        // ASIC send only
        public byte[] ParseDataForASIC(string json,out string midstate, out string merkle)
        {
            var data = Regex.Match(json, "\"data\": \"([A-Fa-f0-9]+)");
            if (data.Success)
            {
                AddDebugInfo("data | " + data.Groups[1].Value);
                Data = data.Groups[1].Value;
                var workString = Utils.RemovePadding160(data.Groups[1].Value);
                // prepadded 40 bytes of data for icarus

                merkle = workString.Substring(128);
                workString = Utils.EndianFlip32BitChunks(workString);

                midstate = "";
                var cut24 = Utils.RemoveLeading128Padding24(data.Groups[1].Value);

                var midstate2 = Regex.Match(json, "\"midstate\": \"([A-Fa-f0-9]+)");
                if (midstate2.Success)
                {
                    MidState = midstate2.Groups[1].Value;
                    midstate = MidState;
                    AddDebugInfo("mids | " + midstate2.Groups[1].Value);
                    cut24 = "0000000000000000000000000000000000000000" + cut24;
                    cut24 = midstate2.Groups[1].Value + cut24;
                    cut24 = Utils.EndianFlip32BitChunks(cut24);
                }
                
                Byte Difficulty;
                var target = Regex.Match(json, "\"target\": \"([A-Fa-f0-9]+)");
                if (target.Success)
                {
                    this.Difficulty = target.Groups[1].Value;
                    AddDebugInfo("diff | " + target.Groups[1].Value);
                    Difficulty = Utils.GetDifficultyFromHEXString(target.Groups[1].Value);
                }
                else Difficulty = 0x00;

                workString += Difficulty.ToString("x2");

                // add stuff from cut 24 after diff
                workString += cut24;
                
                 return Utils.ToBytes(workString);
            }

            throw new Exception("Didn't find valid 'data' in Server Response");

        }

        #region ICARUS-MIDSTATE
        // Icarus Full Buffer
        public Work GetWorkForIcarusMidstate(bool silent = false)
        {
            // Builds the Work from the stored raw Data (not the flipped string), MidState, and the
            // difficulty from the target hex. If the reply lacks midstate or target, those fields
            // keep values from an earlier reply, or "" on the first call.
            if(ParseDataForIcarusMidstate(InvokeMethod("getwork")) == true)
            {
                return new Work(Utils.ToBytes(Data), Utils.ToBytes(MidState),Utils.GetDifficultyFromHEXString(Difficulty));
            }

            throw new Exception("Didn't find valid 'data' in Server Response");
        }

        /// <summary>
        /// Returns true whenever "data" matched. The flipped workString here only feeds the debug
        /// log.
        /// </summary>
        private bool ParseDataForIcarusMidstate(string json)
        {
            bool found = false;

            var data = Regex.Match(json, "\"data\": \"([A-Fa-f0-9]+)");
            if (data.Success)
            {
                AddDebugInfo("data | " + data.Groups[1].Value);
                Data = data.Groups[1].Value;
                var workString = Utils.RemovePadding160(data.Groups[1].Value);
                workString = Utils.EndianFlip32BitChunks(workString);
                AddDebugInfo("data-32BitChunks | " + workString);
                
                var midstate = Regex.Match(json, "\"midstate\": \"([A-Fa-f0-9]+)");
                if (midstate.Success)
                {
                    MidState = midstate.Groups[1].Value;
                    AddDebugInfo("mids | " + midstate.Groups[1].Value);
                }

                var target = Regex.Match(json, "\"target\": \"([A-Fa-f0-9]+)");
                if (target.Success)
                {
                    Difficulty = target.Groups[1].Value;
                    AddDebugInfo("diff | " + target.Groups[1].Value);
                }
                
                found = true;

            }

            return found;
        }
        #endregion

        // share method for CPU/GPU
        public bool SendShare(byte[] share)
        {
            

            // The share bytes become hex, are flipped in 32-bit chunks, padded by
            // Utils.AddPadding, and then sent as the single getwork parameter.
            var workString = Utils.EndianFlip32BitChunks(Utils.ToString(share));
            
            // for debug
            var built = Utils.AddPadding(workString);
            SendShareRequestString = built;
            var response = InvokeMethod("getwork", built);
            SendShareAnswerString = response;
            // Success needs the literal "result": true with one space. An empty reply from a
            // failed request counts as declined.
            var success = Regex.Match(response, "\"result\": true");
            if (!success.Success)
            {
                // Plain assignment, so each declined share replaces the previous error text before
                // details are appended.
                LastServerError = "Declined Share! | " + System.DateTime.Now.ToString() + " ";
                var message = Regex.Match(response, "\"message\": ([a-zA-Z0-9]+), ");
                if (message.Success)
                {
                    LastServerError += "| Server Message | " + message.Groups[1].Value;
                    AddDebugInfo("Declined Share! | Server Message | " + message.Groups[1].Value);
                }
                // Both patterns capture only one unquoted alphanumeric token. For example,
                // {"result": false, "error": null} appends "| Server Error | null".
                var error = Regex.Match(response, "\"error\": ([a-zA-Z0-9]+)}");
                if (error.Success)
                {
                    LastServerError += "| Server Error | " + error.Groups[1].Value;
                    AddDebugInfo("Declined Share! | Server Error | " + error.Groups[1].Value);
                }
                
            }
            
            return success.Success;
        }

        // share method for ASICS
        public bool SendShareReadyToSend(byte[] share)
        {


            // No endian flip or padding is applied here, so the caller must pass bytes already in
            // their final submitted form. A declined share is not recorded in LastServerError.
            var built = Utils.ToString(share);
            SendShareRequestString = built;
            var response = InvokeMethod("getwork", built);
            SendShareAnswerString = response;
            var success = Regex.Match(response, "\"result\": true");
            return success.Success;
        }


    }
}
