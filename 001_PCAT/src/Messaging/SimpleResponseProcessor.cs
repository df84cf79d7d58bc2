/*
 * Parses a flat, comma-separated key=value response beginning with CSS, into a string dictionary
 * that the indexer reads by key. Each call to Process adds to the same dictionary without clearing
 * it, so keys from earlier responses remain and a repeated key takes the latest value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PCAT.Messaging
{
    public class SimpleResponseProcessorException : Exception
    {
        public SimpleResponseProcessorException(String message) : base(message) { }
        /// <summary>
        /// Builds the message with String.Format, so args must match the braces in format.
        /// </summary>
        public SimpleResponseProcessorException(String format, params Object[] args) : base(String.Format(format, args)) { }
    }
    public class SimpleResponseProcessor
    {
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected Dictionary<string, string> _parameters = new Dictionary<string, string>();

        public string this[string key]
        {
            get 
            {
                // A missing key throws instead of returning null, so callers must know the key is
                // present or catch the exception.
                if (_parameters.ContainsKey(key))
                {
                    return _parameters[key];
                }
                else throw new SimpleResponseProcessorException("The key '{0}' does not exist in the response's parameters", key);
            }
        }

        public void Process(string response)
        {
            // reject empty strings
            if (String.IsNullOrEmpty(response))
            {
                 throw new ArgumentException("Simple processor parameter is null/empty", response);
            }

            // Checked before trimming, so leading whitespace makes an otherwise valid response
            // fail here.
            if (!response.StartsWith("CSS,"))
            {
                throw new SimpleResponseProcessorException("Invalid response passed to response processor (no ident)");
            }

            // We don't support arrays
            if (response.Contains('{'))
            {
                throw new SimpleResponseProcessorException("Simple processor cannot handle array parameters");
            }

            // For example, "CSS,SN=123,FW=1.2\r\n" trims and splits into three pieces. "CSS" has
            // no '=' and is dropped, leaving SN=123 and FW=1.2.
            var parameters = response.Trim().Split(new char[] { ',' }).Where(x => x.Contains('='));       // split at occurances of ,

            // iterate over the parameters
            if (parameters.Any())
            {
                foreach (var pair in parameters)
                {
                    // A value that itself contains '=' splits into more than two parts, such as
                    // three for "K=a=b", and is skipped with a warning.
                    var current = pair.Split(new char[] { '=' });            // Split the KVP
                    
                    // if this was successful then we now have a 2 element array!
                    if (current.Count() == 2)
                    {
                        // Should always have a key
                        if (!String.IsNullOrEmpty(current[0]))  
                        {
                            _parameters[current[0]] = current[1];

                            if(String.IsNullOrEmpty(current[1]))
                            {
                                _logger.Warn("Empty value added to processor parameters");
                            }
                        }
                        else
                        {
                            _logger.Warn("Empty key found while processing response; not added to collection");
                        }
                    }
                    else
                    {
                        _logger.WarnFormat("Could not split key/value pair in response; pair={0}", pair);
                    }
                }
            }
        }
    }
}
