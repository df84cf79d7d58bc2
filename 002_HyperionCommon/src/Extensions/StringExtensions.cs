using System;
using System.Linq;

namespace Hyperion.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Attempts to locate the nth instance of a specified character in a string.
        /// </summary>
        /// <param name="strInput">Input string.</param>
        /// <param name="character">Character to locate.</param>
        /// <param name="nth">Instance of character to locate.</param>
        /// <returns>Index of the nth character or -1 otherwise.</returns>
        public static int IndexOfNth(this string strInput, char character, int nth)
        {
            if (string.IsNullOrEmpty(strInput))
            {
                return -1;
            }

            // nth is 1-based, so 1 finds the first occurrence and zero or negative returns -1.
            if (nth < 1)
            {
                return -1;
            }

            // Fewer than nth occurrences returns -1, so the loop below always stops on the nth
            // hit. For example, "a,b,c" with ',' and nth 2 gives 3.
            if (strInput.Count(c => c == character) < nth)
            {
                return -1;
            }

            int index = -1;
            int counter = 0;

            for (int i = 0; i < strInput.Length; i++)
            {
                if (strInput[i] == character)
                {
                    index = i;
                    counter++;

                    if (counter == nth)
                    {
                        break;
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Attempts to locate the first space.
        /// </summary>
        /// <param name="strInput">Input string.</param>
        /// <returns>Index of the first space or -1 otherwise.</returns>
        public static int IndexOfFirstSpace(this string strInput)
        {
            if (string.IsNullOrEmpty(strInput))
            {
                return -1;
            }

            // Only the plain space character matches; tabs and other whitespace do not.
            return strInput.IndexOf(' ');
        }
    }
}
