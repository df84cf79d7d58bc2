/*
 * Converts UserActionId to and from its integer value. FromInt maps any number that is not defined
 * in the enum to UserActionId.Unknown, so it never returns an undefined enum value.
 */
using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Extensions
{
    public static class UserActionIdExtensions
    {
        public static int ToInt(this UserActionId id)
        {
            return (int) id;
        }

        /// <summary>
        /// A plain static method rather than an extension, so it is called as
        /// UserActionIdExtensions.FromInt(n).
        /// </summary>
        public static UserActionId FromInt(int value)
        {
            if (Enum.IsDefined(typeof (UserActionId), value))
                return (UserActionId) value;
            return UserActionId.Unknown;
        }
    }
}
