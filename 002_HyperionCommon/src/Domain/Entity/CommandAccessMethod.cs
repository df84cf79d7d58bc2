/*
 * Entity naming one method by which a command can be sent, keyed by a composite id of the command
 * and a method string. Three method strings are defined as constants, beside a maximum length of
 * 255. The id class stores an empty method string as null but reads it back as empty. It compares
 * ids by the command's Id and the method text, so two ids built from different Command objects
 * that share an Id are equal.
 */
using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// Defines a command access method for a command.
    /// </summary>
    public class CommandAccessMethod : EntityBase<CommandAccessMethodId>
    {
        public const int ACCESS_METHOD_MAX_LENGTH = 255;

        public const string SOFTWARE_SYSTEM = "GPRS";

        public const string SMS_MESSAGE = "SMS";

        public const string SERIAL_CONNECTION = "SERIAL";

        /// <summary>
        /// Initializes a new instance of the CommandAccessMethod class.
        /// </summary>
        public CommandAccessMethod()
        {
            Id = new CommandAccessMethodId();
        }

        public CommandAccessMethod(Command command, string method)
        {
            Id = new CommandAccessMethodId(command, method);
        }

        protected override void Validate()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            return Id.ToString();
        }
    }

    public class CommandAccessMethodId
    {
        private string _method;

        public Command Command { get; set; }

        /// <summary>
        /// Null and empty input both read back as empty, so Equals treats a null method and an
        /// empty one as the same method.
        /// </summary>
        public virtual string Method { get { return (_method != null) ? _method : ""; } set { _method = (string.IsNullOrEmpty(value) ? (null) : (value)); } }

        public CommandAccessMethodId()
        {
            Command = null;
            Method = "";
        }

        public CommandAccessMethodId(Command command, string method)
        {
            Command = command;
            Method = method;
        }

        public override string ToString()
        {
            return string.Format("{0}={1}", Command.Id, Method);
        }

        public override bool Equals(object obj)
        {
            // NOTE Each Command Access Method is uniquely identified by its command and method.

            if (obj == null)
            {
                return false;
            }

            if (!(obj is CommandAccessMethodId))
            {
                return false;
            }

            CommandAccessMethodId keyObject = obj as CommandAccessMethodId;

            if (keyObject == null)
            {
                return false;
            }

            // string.Compare with two arguments is culture-sensitive and case-sensitive. For
            // command Id 7, methods "SMS" and "SMS" match, while "SMS" and "sms" do not.
            return ((Command.Id == keyObject.Command.Id) && (string.Compare(Method, keyObject.Method) == 0));
        }

        public override int GetHashCode()
        {
            return (Command.GetHashCode()) ^ (Method.GetHashCode());
        }
    }
}
