using System;
using Hyperion.Common.Core;
using Hyperion.Common.Domain;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// Application Data entity object. This contains application wide 
    /// settings. There will always be one application data object in 
    /// the database.
    /// </summary>
    public class ApplicationData : EntityBase<byte>
    {
        public const byte DEFAULT_KEY_VALUE = 1;

        public static int DEFAULT_SERVICE_WATCHDOG_INTERVAL = 60000;

        public ApplicationData()
        {
            Id = 0;
            // Starts at the shared sentinel timestamp instead of a real time.
            ServiceWatchdog = Constants.SENTINAL_TIMESTAMP;
            // Offset defaults to zero.
            Timezone = new TimeSpan(0);
            AlertEmailMessage = "";
        }

        #region ... Abstract Methods ...

        /// <summary>
        /// Checks nothing, so IsValid is always true for this entity.
        /// </summary>
        protected override void Validate()
        {
        }

        #endregion


        private string _alertEmailMessage;
        public const int ALERT_EMAIL_MESSAGE_MAX_LENGTH = 4096;

        /// <summary>
        /// Indicate the last time the service worker was active, running ok
        /// and connected to message queues.
        /// </summary>
        public virtual DateTime ServiceWatchdog { get; set; }

        /// <summary>
        /// Returns the application's time zone offset.
        /// </summary>
        public virtual TimeSpan Timezone { get; set; }

        /// <summary>
        /// The intended message sent when the service watchdog fails to update
        /// indicating the the service worker has seized up.
        /// </summary>
        public virtual string AlertEmailMessage
        {
            get
            {
                return _alertEmailMessage != null ? _alertEmailMessage : "";
            }

            set
            {
                // Empty input is stored as null, and the getter turns null back into an empty
                // string, so callers never see null.
                _alertEmailMessage = string.IsNullOrEmpty(value) ? null : value;
            }
        }
    }
}
