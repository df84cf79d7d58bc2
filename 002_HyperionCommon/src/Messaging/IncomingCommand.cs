using System;
using System.Collections.Generic;
using System.Globalization;
using Hyperion.Common.Core;
using Hyperion.Common.Extensions;
using System.Linq;


namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// The incoming command class encapsulates commands that originate from
    /// a source external to the application and that are usually in the form
    /// of a text stream or binary data stream.
    /// 
    /// This class provides the base.
    /// </summary>
    public abstract class IncomingCommandBase    
    {
        #region ... Member Variables ...
        protected IncomingMessageHeader _header;
        #endregion ... Member Variables ...

        /// <summary>
        /// ReceivedAt is stamped in UTC at construction. The header is initialised here, before any
        /// derived constructor runs, so derived constructors can set fields on it such as
        /// CommandId.
        /// </summary>
        protected IncomingCommandBase()
        {
            Errors = new ErrorInformationCollection();
            ReceivedAt = DateTime.UtcNow;

            _header = new IncomingMessageHeader();
            _header.Initialise();
        }

        public abstract string ContentToString();
        public abstract void Process();

        /// <summary>
        /// A collection of error information captured during
        /// construction or through processing in the derived classes. This
        /// collection is populated through processing the message within
        /// the Process method.
        /// </summary>
        public ErrorInformationCollection Errors { get; set; }

        public Boolean HasErrors
        {
            get { return Errors.Count > 0; }
        }

        /// <summary>
        /// The original message might not be shortly date and time stamped, 
        /// or the message might not even contain the date and time it was 
        /// received, therefore stamp it as soon as the 
        /// object is creted.
        /// </summary>
        public DateTime ReceivedAt { get; set; }

        /// <summary>
        /// Accesses the command header.
        /// </summary>
        public IncomingMessageHeader Header
        {
            get { return _header; }
        }



        /// <summary>
        /// Event raised by sending warnings mostly in derived classes pertaining
        /// the processing the incoming command.
        /// </summary>
        public event EventHandler<WarningEventArgs> Warning;





        /// <summary>
        /// Invokes the Warning event handler
        /// </summary>
        /// <param name="message"></param>
        protected virtual void OnWarning(String message)
        {
            // The delegate is null when nothing has subscribed, so raising it without this check
            // would throw.
            if (Warning != null)
            {
                Warning(this, new WarningEventArgs(message));
            }
        }





        #region ... Static methods ...

        /// <summary>
        /// Case-insensitive prefix test. A null message throws NullReferenceException.
        /// </summary>
        public static bool IsTextMessage(string message)
        {
            return message.StartsWith("CSS,", StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsBase64DataMessage(string message)
        {
            return message.StartsWith("CSS+", StringComparison.InvariantCultureIgnoreCase);
        }
        #endregion ... Static methods ...

        /// <summary>
        /// These are type tests, so a subclass answers for its base: an IncomingInstallCommand
        /// reports IsText as true.
        /// </summary>
        public bool IsText
        {
            get { return this is IncomingTextCommand; }
        }

        public bool IsBinary
        {
            get { return this is IncomingBinaryCommand; }
        }

        public bool IsUnrecognised
        {
            get { return this is IncomingUnrecognisedCommand; }
        }

        public bool IsEmpty
        {
            get { return this is IncomingEmptyCommand; }
        }


        /// <summary>
        /// Return the index of the content for the incoming command.
        /// 
        /// If this command does not contain any content then it returns -1. E.g.
        ///     +++++++++++++CSS,1235(5), ,00;AT<EOL>
        /// 
        /// If this command contains content then it returns the starting offset 
        /// for the content within the overall message. E.g.
        ///     +++++++++++++CSS,1235(5), ,00;AT$FORMAT[1[8001]({"abc"}C)];<EOL>
        ///     _____________             ^
        ///     
        /// </summary>
        /// <returns></returns>
        public int GetTextCommandContentIndex()
        {
            // Content starts after the fourth comma. For example, in "CSS,01,42,1A,LAT=1" the
            // fourth comma is at index 12, so 13 is returned. With fewer than four commas the
            // result is -1.
            if(!IsText)
                return -1;

            int contentIndex = ContentToString().IndexOfNth(',', 4);
            if(contentIndex != -1)
                return contentIndex + 1;

            return contentIndex;
        }

        public int Id
        {
            get { return _header.CommandId; }
        }

        /// <summary>
        /// Only the "CSS," and "CSS+" prefixes are recognised. A null content string throws.
        /// </summary>
        public static bool IsRecognised(string content)
        {
            if (IsTextMessage(content))
                return true;

            if (IsBase64DataMessage(content))
                return true;

            return false;
        }
    }

    /****************************************************************************
     * Text based incoming commands
    ****************************************************************************/
    public class IncomingTextCommand : IncomingCommandBase
    {
        protected string _messageText = "";
        public string MessageText
        {
            get { return _messageText; }
            
            // Keeps MessageTextUpper in step with the text. Indexes found in the upper copy are
            // applied to _messageText, which relies on both strings having the same length. A null
            // value throws in ToUpper.
            protected set
            {
                _messageText = value;
                MessageTextUpper = value.ToUpper();
            }
        }

        public string MessageTextUpper
        {
            get; protected set;
        }

        /// <summary>
        /// Dictionary of parameters pertaining to the final command. Key is an
        /// (upper) string including the equal sign and value is the actual value.
        /// This is usually known as the TOKEN.
        /// E.g.
        ///     KEY       VALUE
        ///     STA=      1
        /// </summary>
        public IDictionary<string, ParameterDictionaryValue> Parameters { get; protected set; }

        /// <summary>
        /// Dictionary of known or supported tokens. There has to be at least 
        /// one known token for the command to find parameters. If there
        /// are no known tokens then all messages no matter how well formed are
        /// unable to be parsed.
        /// </summary>
        public IList<string> SupportedTokens { get; protected set; }


        public IncomingTextCommand()
        {
            MessageText = "";
            _header.CommandId = 0;
            Parameters = new Dictionary<string, ParameterDictionaryValue>();
            SupportedTokens = new List<string>();
        }

        /// <summary>
        /// The id is narrowed to short. The token list is stored by reference, so later changes to
        /// the caller's list are seen here.
        /// </summary>
        public IncomingTextCommand(int commandId, string message, IList<string> supportedTokens)
        {
            MessageText = message;
            _header.CommandId = (short)commandId;
            Parameters = new Dictionary<string, ParameterDictionaryValue>();
            SupportedTokens = supportedTokens;
        }

        /// <summary>
        /// Create an empty incoming command object.
        /// </summary>
        public static IncomingTextCommand EmptyCommand
        {
            // A new instance on every call, so callers can change it freely.
            get { return new IncomingTextCommand(0, "", new List<String>()); }
        }

        /// <summary>
        /// For this command return only the message text. This is the 
        /// main data content sent through the AVLS system.
        /// </summary>
        /// <returns></returns>
        public override string ContentToString()
        {
            return _messageText;
        }


        public override void Process()
        {
            // This check runs before Errors is cleared, so this error is added to any errors left
            // from an earlier Process call.
            if (String.IsNullOrEmpty(MessageTextUpper))
            {
                Errors.Add("Faield to process TEXT command. Message text is empty.");
                return;
            }

            // Clear any errors from previous processing
            Errors.Clear();

            // Clear data from previous processing
            Parameters.Clear();

            // Parse header and confirm information is valid.
            if (!ProcessHeader())
            {
                // Parameters has already been cleared, so a failed header never leaves values from
                // an earlier run.
                return;
            }

            // Now that the header has been processed we can now parse the parameters
            ProcessParameters();
        }

        protected void ProcessParameters()
        {
            TokenInformationCollection tokenInfoCollection = new TokenInformationCollection();
            tokenInfoCollection.CreateCollection(this);

            foreach (TokenInformation t in tokenInfoCollection)
            {
                // Each token goes into Parameters through Dictionary.Add. If the collection yields
                // the same token twice, Add throws ArgumentException instead of recording an
                // error.
                ExtractParameter(t);
            }
        }

        protected void ExtractParameter(TokenInformation tokenInfo)
        {
            if (!tokenInfo.IsValid)
                return;

            // Define scope interest
            int startCharIndex, endCharIndex;
            String cleanValue;

            // Array values run from ValueStartIndex to the first '}' after it, and the braces are
            // trimmed. For example, "{1,2,3}" is stored as "1,2,3" with the array flag set.
            if (tokenInfo.IsArray)
            {
                startCharIndex = tokenInfo.ValueStartIndex;
                endCharIndex = MessageTextUpper.IndexOf('}', startCharIndex);

                // Extract everything in the range as is
                // If the end index is -1 then the parameter is not well formed 
                // so return the empty array.
                cleanValue = "";
                // A missing '}', or one at the start position, gives an empty value.
                if (endCharIndex == -1 || endCharIndex <= startCharIndex)
                {
                    cleanValue = "{}";
                }
                else
                {
                    cleanValue = _messageText.Substring(startCharIndex, endCharIndex - startCharIndex);
                }
                cleanValue = cleanValue.TrimStart('{');
                cleanValue = cleanValue.TrimEnd('}');

                Parameters.Add(tokenInfo.Token,
                    new ParameterDictionaryValue(cleanValue, true));

                return;
            }

            if (tokenInfo.IsString)
            {
                startCharIndex = tokenInfo.ValueStartIndex;
                // The search starts one character past the opening quote so that quote is not
                // taken as the closing one. For example, "\"12.5\"" is stored as 12.5.
                endCharIndex = MessageTextUpper.IndexOf('"', startCharIndex + 1);

                cleanValue = "";
                // Without a closing quote, the value runs to the character before the next token,
                // which drops the separator, or to the end of the text.
                if (endCharIndex == -1) // case where the "<EOL> char has been eaten
                {
                    // If the next token index is known then the start must be before it
                    if (tokenInfo.NextTokenStartIndex != -1)
                    {
                        cleanValue = _messageText.Substring(startCharIndex, tokenInfo.NextTokenStartIndex - 1 - startCharIndex);
                    }
                    else
                    {
                        cleanValue = _messageText.Substring(startCharIndex, _messageText.Length - startCharIndex);
                    }
                }
                else if (tokenInfo.NextTokenStartIndex != -1 && endCharIndex >= tokenInfo.NextTokenStartIndex)
                {
                    cleanValue = _messageText.Substring(startCharIndex, tokenInfo.NextTokenStartIndex - 1 - startCharIndex);
                }
                else  // get everything in range.
                {
                    cleanValue = _messageText.Substring(startCharIndex, endCharIndex - startCharIndex);
                }
                cleanValue = cleanValue.TrimStart('"');
                cleanValue = cleanValue.TrimEnd('"');

                Parameters.Add(tokenInfo.Token,
                               new ParameterDictionaryValue(cleanValue, false));

                return;
            }

            // Plain values end at the next comma or at the end of the text. They are not trimmed,
            // so spaces are kept. For example, "STA=1,LAT=2" gives "1" for STA.
            startCharIndex = tokenInfo.ValueStartIndex;          
            endCharIndex = MessageTextUpper.IndexOf(',', startCharIndex);
            // Case where the message terminator <EOL> has been eaten
            if (endCharIndex == -1)
                endCharIndex = MessageTextUpper.Length;
            // The search used the upper copy, but the value is taken from the original text, so
            // its case is preserved.
            String value = _messageText.Substring(tokenInfo.ValueStartIndex, endCharIndex - startCharIndex);
            Parameters.Add(tokenInfo.Token,
                           new ParameterDictionaryValue(value, false));
        }

        /// <summary>
        /// Probe the supplied message for well known header items and
        /// extract them. If this method returns false then the message
        /// cannot be processed.
        /// </summary>
        /// <returns></returns>
        protected bool ProcessHeader()
        {
            // Confirm the identifier
            if (!MessageTextUpper.StartsWith("CSS,"))
            {
                Errors.Add(new ErrorInformation("Message identifier not found"));
                return false;
            }
            // Ident holds the first four characters, comma included, in their original case.
            _header.Ident = _messageText.Substring(0, 4);

            // Get Route code
            if ((_header.RouteCode = (short)GetRouteCodeFromHeader()) == 0)
                return false;

            // Zero from any header field means failure. The route code and device id getters
            // record their own errors. The device id is parsed as a long and narrowed to int, so a
            // value whose low 32 bits are zero is rejected.
            if ((_header.DeviceId = (int)GetDeviceIdFromHeader()) == 0)
                return false;

            // Get command ID
            if ((_header.CommandId = (short)GetCommandId(MessageTextUpper)) == 0)
            {
                // GetCommandId is static and records nothing, so the error is added here. A
                // command id of 0 cannot be told apart from a failure.
                Errors.Add("Failed to get command ID; Message is not well formated");
                return false;
            }

            return true;
        }

        protected long GetDeviceIdFromHeader()
        {
            long deviceId = 0L;
            // The device id is the third field, between the second and third commas, and is
            // decimal. For example, "CSS,01,42,1A" gives 42.
            int deviceIdStart = MessageTextUpper.IndexOfNth(',', 2);
            int deviceIdEnd = MessageTextUpper.IndexOfNth(',', 3);

            if (deviceIdStart == -1 || deviceIdEnd == -1)
            {
                Errors.Add(new ErrorInformation("Failed to get Device ID; message format is incorrect"));
                return 0L;
            }
            deviceIdStart++; // Skip the ','

            try
            {
                deviceId = Int64.Parse(MessageTextUpper.Substring(deviceIdStart, deviceIdEnd - deviceIdStart));
            }
            catch (Exception e)
            {
                Errors.Add(new ErrorInformation("Failed to get Device ID", e));
                deviceId = 0L;
            }

            return deviceId;
        }

        /// <summary>
        /// From a message extract the command identifier. 
        /// 
        /// The Format is <Msg>,<RouteCode>,<DevID>,<CmdID> followed by optional content.
        /// 
        /// Find the 3rd instance of ',' and take the fourth entry in hex string format which
        /// is the command ID.
        /// Return 0 if incorrect format.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static int GetCommandId(string content)
        {
            // The command id is the fourth field and is hex. Without a fourth comma it runs to the
            // end of the text. For example, "CSS,01,42,1A" gives 0x1A = 26. An empty or non-hex
            // field, or a missing third comma, gives 0.
            int commandId = 0;
            String upperContent = content.ToUpper();

            int idStart = upperContent.IndexOfNth(',', 3);
            int idEnd = upperContent.IndexOfNth(',', 4);
            if (idEnd == -1) 
                idEnd = upperContent.Length;

            if (idStart == -1)
                return 0;

            idStart++; // Skip the ','
            int idLen = idEnd - idStart;

            try
            {
                // HexNumber accepts no "0x" prefix and no sign. Eight-digit values with the top
                // bit set come out negative, for example "FFFFFFFF" gives -1.
                commandId = Int32.Parse(upperContent.Substring(idStart, idLen), NumberStyles.HexNumber);
            }
            catch
            {
                commandId = 0;
            }

            return commandId;
        }

        protected int GetRouteCodeFromHeader()
        {
            int routeCode = 0;

            // The route code is the second field and is hex. For example, "CSS,01,..." gives 1. A
            // route code of 0 is treated as a failure by ProcessHeader.
            int routeCodeStart = MessageTextUpper.IndexOfNth(',', 1);
            int routeCodeEnd = MessageTextUpper.IndexOfNth(',', 2);

            // Confirm the format
            if (routeCodeStart == -1 || routeCodeEnd == -1)
            {
                Errors.Add(new ErrorInformation("Failed to get Route Code; message format is incorrect"));
                return 0;
            }
            routeCodeStart++; // Skip the ','
            int routeCodeLen = routeCodeEnd - routeCodeStart;

            try
            {
                routeCode = Int32.Parse(MessageTextUpper.Substring(routeCodeStart, routeCodeLen), NumberStyles.HexNumber);
            }
            catch (Exception e)
            {
                Errors.Add(new ErrorInformation("Failed to get Route Code", e));
                routeCode = 0;
            }

            return routeCode;
        }


        /// <summary>
        /// When presented with a command that contains content, flag whether
        /// the content part is a block of quoted text <"> or an array structure
        /// <{>. This will later hint at automatically adjusting the content type
        /// </summary>
        /// <param name="contentStartIndex"></param>
        /// <returns></returns>
        protected Boolean MessageContainsEnclosedValues(int contentStartIndex)
        {
            // Returns true if '{' or '"' appears anywhere at or after the index, not only at the
            // start of the content.
            if (contentStartIndex < 0 || String.IsNullOrEmpty(MessageTextUpper))
            {
                return false;
            }

            // For one struct value look for an <{> sequence. If found it is assumed that
            // the message is built using a #define structured block.

            int structValueIndex = MessageTextUpper.IndexOf('{', contentStartIndex);
            if(structValueIndex == -1)
            {
                structValueIndex = MessageTextUpper.IndexOf('"', contentStartIndex);
            }

            if (structValueIndex != -1)
            {
                return true;
            }

            return false;
        }





        /// <summary>
        /// From a message extract the device iD. 
        /// 
        /// The Format is <Msg>,<RouteCode>,<DevID>,<CmdID> followed by optional content.
        /// 
        /// Find the 2nd and 3rd instance of ',' and take the 3rd entry as the number.
        /// Return 0 if incorrect format.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static Int64 GetDeviceIdFromHeader(string content)
        {
            // Static form that records no errors; any failure gives 0.
            Int64 deviceId = 0;
            String upperContent = content.ToUpper();

            int idStart = upperContent.IndexOfNth(',', 2);
            int idEnd = upperContent.IndexOfNth(',', 3);
            if (idStart == -1 || idEnd == -1)
            {
                return 0;
            }
            idStart++; // Skip the ','

            try
            {
                deviceId = Int64.Parse(upperContent.Substring(idStart, idEnd - idStart));
            }
            catch
            {
                deviceId = 0;
            }

            return deviceId;
        }
    }


    /// <summary>
    /// Install command: id 1, with position, unique id, sensors and supported commands taken from
    /// five tokens.
    /// </summary>
    public class IncomingInstallCommand : IncomingTextCommand
    {
        public GpsPosition Position { get; set; }
        public IList<int> SensorIds { get; set; }
        public IList<int> CommandIds { get; set; }
        public int UniqueId { get; set; }

        private const string LATITUDE_TOKEN = "LAT";
        private const string LONGITUDE_TOKEN = "LONG";
        private const string UNIQUE_ID_TOKEN = "UID";
        private const string IO_TOKEN = "IO";
        private const string COMMANDS_TOKEN = "CMDS";


        /// <summary>
        /// Builds a new list on each call, so every instance gets its own SupportedTokens list.
        /// </summary>
        private static IList<string> KnownTokens
        {
            get
            {
                return new List<string>
                               {
                                    LATITUDE_TOKEN,
                                    LONGITUDE_TOKEN,
                                    UNIQUE_ID_TOKEN,
                                    IO_TOKEN,
                                    COMMANDS_TOKEN
                               };
            }
        }


        /// <summary>
        /// Id 1 is only the starting value; ProcessHeader overwrites it with the id in the message.
        /// </summary>
        public IncomingInstallCommand(String message)
            : base(1, message, KnownTokens)
        {
            Position = new GpsPosition(0.0f, 0.0f);
            SensorIds = new List<int>();
            CommandIds = new List<int>();
            UniqueId = 0;
        }


        public override void Process()
        {
            // Errors and Parameters are not cleared here, so each instance is meant to be
            // processed once.
            if (String.IsNullOrEmpty(_messageText))
            {
                Errors.Add("Faield to process INSTALL command; message text is empty");
                return;
            }

            if (!ProcessHeader())
            {
                return;
            }

            ProcessParameters();


            // Get the device's Latitude and Longitude
            if (Parameters.ContainsKey(LATITUDE_TOKEN) && Parameters.ContainsKey(LONGITUDE_TOKEN))
            {
                // Both coordinates are required and are parsed as floats in the invariant culture.
                try
                {
                    Position.Latitude = float.Parse(Parameters[LATITUDE_TOKEN].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                    Position.Longitude = float.Parse(Parameters[LONGITUDE_TOKEN].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    Errors.Add("Failed to get device's GPS position from message", e);
                    // Reset also undoes values set earlier in this call, such as a latitude parsed
                    // before the longitude failed.
                    Reset();
                    return;
                }
            }
            else
            {
                Errors.Add("Installation message does not contain full GPS information");
                Reset();
                return;
            }

            // Get the device's unique ID.
            if (Parameters.ContainsKey(UNIQUE_ID_TOKEN))
            {
                try
                {
                    UniqueId = int.Parse(Parameters[UNIQUE_ID_TOKEN].Value, NumberStyles.Integer);
                }
                catch (Exception e)
                {
                    Errors.Add("Failed to get device's unique identifierfffrom message", e);
                    Reset();
                    return;
                }
            }
            else
            {
                Errors.Add("Installation message does not contain unique identifier");
                Reset();
                return;
            }



            // Get the digital sensor I/Os that are available
            if (Parameters.ContainsKey(IO_TOKEN) && Parameters[IO_TOKEN].IsArray)
            {
                try
                {
                    IList<String> sensors = Parameters[IO_TOKEN].Split();
                    foreach (string s in sensors)
                    {
                        SensorIds.Add(int.Parse(s, NumberStyles.Integer));
                    }
                }
                catch (Exception e)
                {
                    Errors.Add("Failed to get sensor ID from installation message", e);
                }
            }


            // Get the device's known commands
            if (Parameters.ContainsKey(COMMANDS_TOKEN))
            {
                try
                {
                    IList<String> commands = Parameters[COMMANDS_TOKEN].Split();
                    foreach (string s in commands)
                    {
                        CommandIds.Add(int.Parse(s, NumberStyles.HexNumber));
                    }
                }
                catch (Exception e)
                {
                    Errors.Add("Failed to get command ID from installation message", e);
                }
            }
        }

        /// <summary>
        /// Only the install fields return to their constructor defaults; Errors and Parameters are
        /// kept.
        /// </summary>
        protected void Reset()
        {
            Position.Latitude = 0.0f;
            Position.Longitude = 0.0f;
            SensorIds.Clear();
            CommandIds.Clear();
            UniqueId = 0;
        }
    }
}
