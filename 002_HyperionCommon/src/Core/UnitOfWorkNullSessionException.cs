/*
 * Exception whose message is always the fixed text "Invalid session".
 */
using System;


namespace Hyperion.Common.Core
{
    public class UnitOfWorkNullSessionException : Exception
    {
        public UnitOfWorkNullSessionException() :
            base("Invalid session")
        {

        }
    }
}
