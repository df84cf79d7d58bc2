/*
 * Shared literal values used across the program: text forms of booleans, port limits, localhost
 * names, time unit counts, length limits and fixed timestamps.
 */
using System;

namespace Hyperion.Common.Core
{
		public static class Constants
		{
				/// <summary>
				/// Database flags use "0" and "1". The Boolean.FalseString and Boolean.TrueString
				/// values below are the text "False" and "True" instead.
				/// </summary>
				public const string DB_STRING_FALSE	= "0";
				public const string DB_STRING_TRUE	= "1";
				public static readonly string STRING_BOOLEAN_FALSE	= Boolean.FalseString;
				public static readonly string STRING_BOOLEAN_TRUE		= Boolean.TrueString;

				public const string STRING_ZERO	    = "0";
				public const string STRING_ONE	    = "1";
				public const string STRING_EMPTY	= "";
				public const string STRING_UNKNOWN 	= "UNKNOWN";

				public const int MIN_PORT	= 0;
				public const int MAX_PORT	= 65535;
				/// <summary>
				/// This value lies outside the MIN_PORT..MAX_PORT range, so it can never be a real
				/// port number.
				/// </summary>
				public const int INVALID_PORT	= -1;

				public const string IPV6_LOCALHOST	= "::1";
				public const string IPV4_LOCALHOST	= "127.0.0.1";
				public const string LOCALHOST		= "LOCALHOST";

				public const int HOURS_IN_DAY	= 24;
				public const int SECONDS_IN_HOUR = 60 * 60;
				/// <summary>
				/// Evaluates to 1440, which is 24 hours times 60 minutes.
				/// </summary>
				public const int MINUTES_IN_DAY	= HOURS_IN_DAY * 60;

				public const string DEVICE_AGENT = "TITANIA";

				public const string SUPPORT_EMAIL_ADDRESS = "support@vendor.example";

				public const int MILLISECONDS_IN_MINUTE = 60 * 1000;

				public const int USERNAME_MAX_LENGTH = 256;

				public const int DEFAULT_RETRY_COUNT	= 3;

				public static int IP_ADDRESS_MAX_LENGTH = 64;

				/// <summary>
				/// This is parsed once, during static initialization, and the resulting DateTime
				/// has DateTimeKind.Unspecified.
				/// </summary>
				public static readonly DateTime SENTINAL_TIMESTAMP	= DateTime.Parse("01 JAN 2000 00:00:00");

				public static readonly DateTime UNIX_ZERO_TIMESTAMP = DateTime.Parse("01 JAN 1970 00:00:00");
		}
}
