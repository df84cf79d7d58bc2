/*
 * Converts ExchangeStatusId to and from int. FromInt maps any number that is not a defined enum
 * value to Unknown instead of casting it directly.
 */
using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Extensions
{
    public static class ExchangeStatusIdExtensions
    {
        public static int ToInt(this ExchangeStatusId id)
        {
            return (int)id;
        }

        public static ExchangeStatusId FromInt(int value)
        {
            if (Enum.IsDefined(typeof(ExchangeStatusId), value))
            {
                return (ExchangeStatusId)value;
            }

            return ExchangeStatusId.Unknown;
        }
    }
}
