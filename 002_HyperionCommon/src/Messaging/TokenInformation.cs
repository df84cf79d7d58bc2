namespace Hyperion.Common.Messaging {
    /// <summary>
    /// Utility class to consolidate the child item information for SMS message deserialization.
    /// </summary>
    public class TokenInformation {
        /// <summary>
        /// These are set only when GetTokenInformation finds a value character; otherwise they keep
        /// what they held before.
        /// </summary>
        protected bool _isArray;
        protected bool _isString;


        /// <summary>
        /// Gets or sets the token for this information.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Gets the combined token and value separator(=) for searching purposes.
        /// </summary>
        public string SearchString { get { return Token + '='; } }

        /// <summary>
        /// Gets the start index of the token string within a command stream.
        /// </summary>
        public int TokenStartIndex { get; protected set; }

        /// <summary>
        /// Gets the start index of where the value string starts.
        /// </summary>
        public int ValueStartIndex { get; protected set; }

        /// <summary>
        /// Gets or sets index of the start of the next token.
        /// </summary>
        public int NextTokenStartIndex { get; set; }

        /// <summary>
        /// Gets the calculated length of the token identifier plus "equal (=)" sign to search for within a command stream.
        /// </summary>
        public int Length { get { return ValueStartIndex - TokenStartIndex; } }

        /// <summary>
        /// Gets whether this token's value is an array.
        /// </summary>
        public bool IsArray { get { return _isArray; } }

        /// <summary>
        /// Gets whether this token's value is a string.
        /// </summary>
        public bool IsString { get { return _isString; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TokenInformation() {
            // -1 marks an index not found yet, which IsValid rejects.
            Token = "";
            TokenStartIndex = -1;
            ValueStartIndex = -1;
            NextTokenStartIndex = -1;
        }

        /// <summary>
        /// Constructor overload.
        /// </summary>
        /// <param name="token">The token to set.</param>
        public TokenInformation(string token) : this() {
            Token = token;
        }

        /// <summary>
        /// Constructor overload.
        /// </summary>
        /// <param name="token">The token to set.</param>
        /// <param name="tokenStartIndex">The token start index to set.</param>
        /// <param name="valueStartIndex">The value start index to set.</param>
        /// <remarks>
        /// This information is usually just used for logging purposes and should match the command text.
        /// </remarks>
        public TokenInformation(string token, int tokenStartIndex, int valueStartIndex) {
            // Does not chain to the default constructor, so NextTokenStartIndex stays 0 here.
            Token = token;
            TokenStartIndex = tokenStartIndex;
            ValueStartIndex = valueStartIndex;
        }

        /// <summary>
        /// Gets whether the token information is valid based on a simple check.
        /// </summary>
        public bool IsValid {
            get {
                // If the start token is invalid return false
                if (TokenStartIndex == -1) return false;
                // If the start value is invalid return false.
                if (ValueStartIndex == -1) return false;
                // If the start token is greater than the start value return false.
                if (TokenStartIndex >= ValueStartIndex) return false;

                return true;
            }
        }

        /// <summary>
        /// Gets this token's information from a commmand stream.
        /// </summary>
        /// <param name="commandText">The command text to search for this token's information.</param>
        /// <param name="contentStartIndex">The starting position to look for this token's information.</param>
        /// <returns>True if successful, false if not.</returns>
        public bool GetTokenInformation(string commandText, int contentStartIndex) {
            // For "A=1 B= \"x\"" and token "B": TokenStartIndex 4, '=' at 5, skipping '=' and the
            // space gives ValueStartIndex 7, IsString true, Length 3. The search matches Token +
            // '=' anywhere, so "B" also matches inside "AB=1".
            try {
                // Find initial token index.
                TokenStartIndex = commandText.IndexOf(SearchString, contentStartIndex);

                // Find token value index
                ValueStartIndex = commandText.IndexOf('=', TokenStartIndex);

                // Find start of value
                if (ValueStartIndex != -1) {
                    // Advance past equal(=)
                    while (commandText[ValueStartIndex] == '=' || commandText[ValueStartIndex] == ' ') {
                        // Skips every '=' and space, so in "B= =5" the value starts at the 5.
                        ValueStartIndex++;
                    }

                    // Ensure we didn't advance past the end of the value.
                    if (ValueStartIndex < commandText.Length) {
                        // Only the first value character decides the type: '"' marks a string, '{'
                        // an array.
                        _isString = commandText[ValueStartIndex] == '"';
                        _isArray = commandText[ValueStartIndex] == '{';
                    }
                }
            } catch {
                // Invalidate result if any exception occurs.
                TokenStartIndex = -1;
                // Reached when the token is absent (searching from -1 throws), when
                // contentStartIndex is out of range, or when the value is only '=' and spaces up
                // to the end of the text.
                ValueStartIndex = -1;
            }

            return IsValid;
        }

        /// <summary>
        /// Example output: "B = 4 -&gt; 7 :: -1 - STRING".
        /// </summary>
        public override string ToString() {
            return string.Format("{0} = {1} -> {2} :: {3}{4}{5}",
                                 Token,
                                 TokenStartIndex,
                                 ValueStartIndex,
                                 NextTokenStartIndex,
                                 IsString ? " - STRING" : "",
                                 IsArray ? " - ARRAY" : "");
        }
    }
}
