/*
 * Gathers ErrorInformation entries in a CollectionBase list. Its Add overloads take a ready entry,
 * a message, a message with an exception, a format string with arguments, or another collection's
 * entries. The collection then reports the errors as one line each or as a count.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace Hyperion.Common.Core
{
    public class ErrorInformationCollection : CollectionBase, IEnumerable<ErrorInformation>
    {
        public void Add(ErrorInformation item)
        {
            this.List.Add(item);
        }

        public void Add(String message)
        {
            this.List.Add(new ErrorInformation(message));
        }

        public void Add(String message, Exception exception)
        {
            this.List.Add(new ErrorInformation(message, exception));
        }

        /// <summary>
        /// Adds each entry of errors in order, adding the same references rather than copies.
        /// </summary>
        public void Add(ErrorInformationCollection errors)
        {
            foreach (ErrorInformation error in errors)
            {
                this.List.Add(error);
            }
        }

        /// <summary>
        /// A call with one String and one Exception binds to the Exception overload above, not to
        /// this one, because the non-params form wins overload resolution.
        /// </summary>
        public void Add(String format, params Object[] args)
        {
            String message = String.Format(format, args);
            this.Add(message);
        }

        /// <summary>
        /// Lets callers foreach over typed ErrorInformation elements instead of the untyped
        /// CollectionBase enumerator.
        /// </summary>
        public IEnumerator<ErrorInformation> GetEnumerator()
        {
            foreach (ErrorInformation item in this.List)
            {
                yield return item;
            }

            yield break;
        }

        public String Format()
        {
            StringBuilder result = new StringBuilder();

            foreach (ErrorInformation error in this.List)
            {
                result.AppendLine(error.ToString());
            }

            return result.ToString();
        }

        public override String ToString()
        {
            return String.Format("Count={0}", this.List.Count);
        }

        public Boolean HasErrors
        {
            get
            {
                return this.List.Count > 0;
            }
        }
    }
}
