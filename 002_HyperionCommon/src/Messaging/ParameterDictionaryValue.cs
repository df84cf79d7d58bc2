/*
 * Wraps a parameter's text value, flagged as either a single value or a comma-separated array that
 * Split breaks into items.
 */
using System;
using System.Collections.Generic;

namespace Hyperion.Common.Messaging
{
    public class ParameterDictionaryValue
    {
        private static readonly char[] ARRAY_SPLIT_CHARACTER_ARRAY = new[] { ',' };

        public String Value { get; set; }
        public Boolean IsArray { get; protected set; }

        public ParameterDictionaryValue(String value, Boolean isArray)
        {
            this.Value = value;
            this.IsArray = isArray;
        }

        public override String ToString()
        {
            // Doubled braces are literal, so an array value "1,2" prints as ARRAY={1,2}.
            if (this.IsArray)
                return String.Format("ARRAY={{{0}}}", this.Value);
            else
                return this.Value;
        }

        /// <summary>
        /// Throws for non-array values. Empty segments are dropped, so "a,,b," yields "a" and "b",
        /// while whitespace around items is kept.
        /// </summary>
        public IList<String> Split()
        {
            if (this.IsArray == false)
                throw new InvalidOperationException("Cannot split a single value");

            IList<String> items = new List<String>();
            String[] values = this.Value.Split(ARRAY_SPLIT_CHARACTER_ARRAY, StringSplitOptions.RemoveEmptyEntries);
            if (values != null)
            {
                foreach (String value in values)
                {
                    items.Add(value);
                }
            }

            return items;
        }
    }
}
