/*
 * An error record for a Dmp, with a firmware version, an error code, a timestamp and a child list
 * of modem errors. Validate checks the two strings against their 256-character limits.
 */
using System;
using System.Collections.Generic;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
		public class DmpError : EntityBase<Guid>
		{
				public const int FIRMWARE_VERSION_LENGTH = 256;

				public const int ERROR_CODE_LENGTH = 256;

				private string _firmwareVersion;

				private string _errorCode;
				
				public virtual DateTime Timestamp { get; set; }

				public virtual string FirmwareVersion
				{
						// Empty values are stored as null and read back as "", so callers never
						// get null from these properties.
						get { return _firmwareVersion ?? ""; }
						set { _firmwareVersion = string.IsNullOrEmpty(value) ? null : value; }
				}

				public virtual string ErrorCode
				{
						get { return _errorCode ?? ""; }
						set { _errorCode = string.IsNullOrEmpty(value) ? null : value; }
				}

				public virtual Dmp Dmp { get; set; }


				public virtual IList<DmpModemError> ModemErrors { get; set; }

				public DmpError()
				{
						Timestamp		= Constants.SENTINAL_TIMESTAMP;
						FirmwareVersion = "";
						ErrorCode		= "";
						Dmp				= null;
						ModemErrors = new List<DmpModemError>();
				}

				/// <summary>
				/// The child's DmpError back-reference is set here, so both sides of the
				/// association point at each other.
				/// </summary>
				public virtual void AddModemError(string errorType, string value)
				{
						ModemErrors.Add(new DmpModemError { ErrorType = errorType, Value = value, DmpError = this });
				}

				protected override void Validate()
				{
						// Rules are cleared before checking, so each call reports only what is
						// wrong now.
						ClearBrokenRules();

						// A firmware version of 257 characters breaks this rule. One of exactly
						// 256 characters passes.
						if (FirmwareVersion.Length > FIRMWARE_VERSION_LENGTH)
						{
								AddBrokenRule("FirmwareVersion", string.Format("FirmwareVersion is too long (max. {0})", FIRMWARE_VERSION_LENGTH));
						}

						if (ErrorCode.Length > ERROR_CODE_LENGTH)
						{
								AddBrokenRule("ErrorCode", string.Format("ErrorCode is too long (max. {0})", ERROR_CODE_LENGTH));
						}
				}
						
		}
}
