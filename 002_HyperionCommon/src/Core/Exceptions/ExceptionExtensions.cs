/*
 * Extension methods that test an exception's type or search its InnerException chain. The chain
 * searches recurse one level per call until a match is found or InnerException is null.
 */
using System;

namespace Hyperion.Common.Core.Exceptions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// This looks only at the inner chain and never at the exception itself. For A wrapping B
        /// wrapping C, calling it on A checks B, then recurses and checks C.
        /// </summary>
        public static bool HasInnerExceptionOf<TException>(this Exception exception)
        {
            if (exception.InnerException != null)
            {
                if (exception.InnerException is TException)
                {
                    return true;
                }

                return HasInnerExceptionOf<TException>(exception.InnerException);
            }

            return false;
        }

        /// <summary>
        /// This is strictly a subclass test, so an exception whose type equals TException gives
        /// false here.
        /// </summary>
        public static bool IsSubclassOf<TException>(this Exception exception)
        {
            return exception.GetType().IsSubclassOf(typeof(TException));
        }

        public static bool IsOrIsSubclassOf<TException>(this Exception exception)
        {
            // The is test already matches derived types, so the IsSubclassOf fallback runs only
            // after that test has failed.
            if (exception is TException)
            {
                return true;
            }

            return IsSubclassOf<TException>(exception);
        }

        /// <summary>
        /// Attempts to locate the specified exception.
        /// </summary>
        /// <typeparam name="TException">Exception type to locate.</typeparam>
        /// <param name="exception">Exception to search.</param>
        /// <returns>TException instance or null reference.</returns>
        public static TException GetExceptionOf<TException>(this Exception exception) where TException : Exception
        {
            // The exception itself is checked before its inner chain, so the outermost match in
            // the chain is the one returned.
            if (exception is TException)
            {
                return (TException)exception;
            }

            if (exception.InnerException != null)
            {
                return GetExceptionOf<TException>(exception.InnerException);
            }

            return null;
        }
    }
}
