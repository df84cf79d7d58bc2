using System.ComponentModel;


namespace Hyperion.Common.Core
{
    /// <summary>
    /// Unknown is 0, the value of an unset field, so a threshold with no type set reads as Unknown
    /// rather than Upper.
    /// </summary>
    public enum AlertThresholdType
    {
        Unknown  =  0, 
        Upper    =  1,
        Lower    =  2
    }

    
    /// <summary>
    /// CRC-8 Polynominal specification
    /// </summary>
    public enum CRC8_POLY
    {
        /// <summary>
        /// Each value is an 8-bit generator polynomial. Its x^8 term does not fit in a byte and is
        /// implied.
        /// </summary>
        CRC8 = 0xD5,
        CRC8_CCITT = 0x07,
        CRC8_DALLAS_MAXIM = 0x31,
        CRC8_SAE_J1850 = 0x1D,
        CRC_8_WCDMA = 0x9B
    }


    /// <summary>
    /// Per the descriptions, only OK lets the command be sent, and Error blocks it because of its
    /// parameters.
    /// </summary>
    public enum CommandStatusId
    {
        [Description("Unknown")] 
        Unknown = 0,
        
        [Description("The command is OK to send")] 
        OK = 1,

        [Description("There is a problem with the command's parameters; the command cannot be sent")] 
        Error = 2
    }


    public enum CommsType
    {
        /// <summary>
        /// Descriptions are upper-case tokens, so a lookup by Description needs "SMS" while
        /// Enum.Parse by name needs "Sms".
        /// </summary>
        [Description("UNKNOWN")] Unknown = 0,
        [Description("HTTP")] Http = 1,
        [Description("SMS")] Sms = 2,
        [Description("EMAIL")] Email = 3
    };


    public enum DatabaseType
    {
        [Description("Unknown")] Unknown = 0,
        [Description("SQL Server 2005")] SqlServer2005 = 1,
        [Description("SQL Server 2008")] SqlServer2008 = 2,
        [Description("Oracle9")] Oracle9 = 3,
        [Description("Oracle10")] Oracle10 = 4,
        [Description("MySQL")] MySql = 5,
        [Description("SQL Server Compact Edition V3.5")] SqlServerCe35 = 6, 
        [Description("SQL Server Compact Edition V4.0")] SqlServerCe40 = 7 
    }


    /// <summary>
    /// 1 to 3 mean device and database agree, 4 and 5 mean a change is in flight, and higher values
    /// are failures.
    /// </summary>
    public enum ExchangeStatusId
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [Description("Unknown")] Unknown = 0,

        /// <summary>
        /// Device and database are synchronised
        /// </summary>
        [Description("Device and database are synchronised")] Current = 1,

        /// <summary>
        /// Device and database are synchronised but setting is invalid
        /// </summary>
        [Description("Device and database are synchronised but setting is invalid")] CurrentInvalid = 2,

        /// <summary>
        /// Device and database are synchronised but setting was not validated
        /// </summary>
        [Description("Device and database are synchronised but setting was not validated")] CurrentNotValidated = 3,
        
        /// <summary>
        /// Value has changed. Message to device is pending.
        /// </summary>
        [Description("Value has changed. Message to device is pending")] ChangePending = 4,

        /// <summary>
        /// Message sent to device. The application is awaiting a response
        /// </summary>
        [Description("Message sent to device. System awaiting response")] ResponsePending = 5,

        /// <summary>
        /// Failed to send messsage to device. Retry limit exceeded.
        /// </summary>
        [Description("Failed to send message to device. Retry limit exceeded")] RetryLimitExceeded = 6,

        /// <summary>
        /// REgister number exceeds the maximum that can be handled by a command
        /// </summary>
        [Description("Required parameters exceed maximum command length")] RequiredParametersExceedLength = 7,

        /// <summary>
        /// Parameter value exceeds the maximum that the device can handle
        /// </summary>
        [Description("The parameter's value is too long to be processed by a device")] ParameterValueTooLong = 8,

        /// <summary>
        /// Parameter is not valid for the command class
        /// </summary>
        [Description("This parameter is not valid. It does not provide a valid Parameter Offset ID")] InvalidArrayOffsetParameter = 9,
    }


    /// <summary>
    /// Initial values for CRC-CCITT initialisation
    /// </summary>
    public enum InitialCrcValue
    {
        /// <summary>
        /// Starting register for a 16-bit CRC-CCITT. All three values fit in 16 bits even though
        /// the enum is int.
        /// </summary>
        Zeros = 0x0000,
        NonZero1 = 0xFFFF,
        NonZero2 = 0x1D0F
    }


    /// <summary>
    /// Unknown is 0 so an unset lifestyle is not taken for Transient. These are this library's own
    /// values, not Castle Windsor types.
    /// </summary>
    public enum IocLifestyle
    {
        /// <summary>
        /// Unknown life style
        /// </summary>
        Unknown = 0,

        /// <summary>
        ///Components using the same context are not reused. A new component is created for each request.
        /// </summary>
        Transient = 1,

        /// <summary>
        /// Components using the same context are reused.
        /// </summary>
        Singleton = 2,

        /// <summary>
        /// Components using the same context are reused within the same thread.
        /// </summary>
        PerThread = 3,

        /// <summary>
        /// Components using the same context are reused if they fall within the same ASP.NET HTTP request. If the context is used outside of ASP.NET then a new component is created for each request.
        /// </summary>
        PerWebRequest = 4,
        
        /// <summary>
        /// Instances are borrowed from a fixed-sized pool. Note that when using the Pooled lifestyle, you want your components to be transient, and not have the component itself resolve components with lifestyle PerWebRequest, becaues this will lead to spurious behaviours.
        /// </summary>
        Pooled = 5,

        /// <summary>
        /// Instance lifetime is managed by Castle Windsor.
        /// </summary>
        Custom = 6
    }


    public enum MembershipProviders
    {
        [Description("Unknown")]
        Unknown = 0,
        
        [Description("Microsoft SQL Server")]
        SqlServer = 1,

        [Description("Oracle")]
        Oracle = 2,

        [Description("My SQL")]
        MySql = 3
    }


    /// <summary>
    /// Values 0 to 4 match ReceivedMessageType member for member. Sent = 5 exists only here, so a
    /// cast between the two holds only below 5.
    /// </summary>
    public enum MessageStoreMessageType
    {
        [Description("Unknown")] 
        Unknown = 0,

        [Description("Processed Messages")] 
        Processed = 1,

        [Description("Unprocessed Messages")] 
        Unprocessed = 2,

        [Description("Inactive Messages")] 
        Inactive = 3,

        [Description("Invalid Messages")] 
        Invalid = 4,

        [Description("Sent Messages")] 
        Sent = 5
    };


    public enum MessageType
    {
        /// <summary>
        /// EncodedData is described as "EDATA", so its name and its description differ.
        /// </summary>
        [Description("UNKNOWN")] Unknown = 0,
        [Description("TEXT")] Text = 1,
        [Description("DATA")] Data = 2,
        [Description("EDATA")] EncodedData = 3
    };


    public enum OrmFramework
    {
        [Description("Unknown ORM framework")]
        Unknown = 0,
        
        [Description("NHibernate")] 
        NHibernate = 1
    }


    /// <summary>
    /// 1 to 3 are valid readings, and 2 and 3 also raise an alert. 4 to 7 are invalid, with 6 and 7
    /// for readings outside the sensor range.
    /// </summary>
    public enum ReadingStatusCode
    {
        [Description("Unknown")] 
        Unknown = 0,

        [Description("OK")]
        Valid = 1,

        [Description("Alert - Over Upper Limit")]
        ValidAlarmHigh = 2,

        [Description("Alert - Under Lower Limit")]
        ValidAlarmLow = 3,

        [Description("Invalid")]
        Invalid = 4,

        [Description("Invalid CRC")]
        InvalidCrc = 5,

        [Description("Invalid - Over Sensor Range")]
        InvalidSensorOver = 6,

        [Description("Invalid - Under Sensor Range")]
        InvalidSensorUnder = 7
    }


    public enum ReceivedMessageType
    {
        [Description("Unknown")]
        Unknown = 0,

        [Description("Processed Messages")] 
        Processed = 1,

        [Description("Unprocessed Messages")] 
        Unprocessed = 2,

        [Description("Inactive Messages")] 
        Inactive = 3,

        [Description("Invalid Messages")] 
        Invalid = 4
    };


    /// <summary>
    /// Each alert stage has its follow-up at the next value: Alert 2 then 3, AlertClear 4 then 5.
    /// </summary>
    public enum ReportTypeId
    {
        Unknown = 0,
        Report = 1,
        Alert = 2,
        AlertFollowUp = 3,
        AlertClear = 4,
        AlertClearFollowUp = 5
    };


    /// <summary>
    /// Sms Provider Identifier
    /// </summary>
    public enum SmsProviderId : uint
    {
        /// <summary>
        /// The underlying type is uint, so converting from int needs an explicit cast and negative
        /// identifiers have no meaning.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// WorldText Ltd - www.worldtext.co.uk
        /// </summary>
        WorldText = 1,

        Valvitix = 2
    }


    public enum SortOrder
    {
        [Description("Unknown")] Unknown = 0,
        [Description("Ascending")] Ascending = 1,
        [Description("Descending")] Descending = 2
    }


    /// <summary>
    /// Dictates what kind of activity has occurred in the user action log
    /// </summary>
    public enum UserActionId
    {
        Unknown = 0,
        ImportSystemSchema = 1,
        DeleteSystemSchema = 2,
        SuccessfulLogin = 3,
        FailedLogin = 4,
        Logout = 5,
        UnauthorisedUserAccess = 6,
        UserCreated = 7,
        UserDeleted = 8,
        UserRolesModified = 9,
        LogCleared = 10
    }
}
