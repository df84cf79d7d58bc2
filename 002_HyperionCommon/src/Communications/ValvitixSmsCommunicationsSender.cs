using System;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Communications
{
    /// <summary>
    /// Implements the class of sending messages using Valvitix SMS transmitters
    /// </summary>
    public class ValvitixSmsCommunicationsSender : CommunicationsSenderBase, ISmsCommunicationsSender
    {
        // The stored procedure name and parameter used to get a GSM messaging access key - where the access key 
        // is granted for a single message transmission, only 
        private const string ACCESS_KEY_PROCEDURE_NAME = "spRegister_GetAccessKey";
        /// <summary>
        /// Name of the stored procedure's output parameter that carries the key.
        /// </summary>
        private const string ACCESS_KEY_PROCEDURE_PARAMETER_NAME = "Access";
        // Fixed length of the access key
        private const int ACCESS_KEY_LENGTH = 40;
        // The Valvitix Portia database setup on the SQL server
        private const string DATABASE_NAME = "PORTIA";
        
        // Connection to the messaging database
        private SqlConnection _connection = null;
        // The connection string to the database
        private string _connectionString = "";

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="connectionString"></param>
        public ValvitixSmsCommunicationsSender(string connectionString)
        {
            // One connection per sender, reused by every Send; it is opened for each message and
            // closed in Send's finally block.
            _connectionString = connectionString;
            _connection = new SqlConnection(connectionString);
        }

        /// <summary>
        /// Sends the specified SMS messages
        /// </summary>
        /// <param name="message"></param>
        public override void Send(PendingMessage message)
        {
            // Validate the message validity
            if (!ValidateMessage(message))
            {
                // Errors.Format() reports every error the instance holds, including those from
                // earlier sends.
                OnMessageFailed(message, Errors.Format());
                return;
            }

            // This outer handler also catches failures from Open and from GetAccessKey, so a
            // failed key fetch is reported as a database connection failure.
            try
            {
                // First - open the messaging database connection
                // Get a fresh access key for this message transmition attempt
                _connection.Open();

                // A new key is fetched on each Send while the connection is open, and is used for
                // this one request only.
                ValvitixSmsServiceUriBuilder uriBuilder = new ValvitixSmsServiceUriBuilder()
                {
                    AccessKey = GetAccessKey(),                 // Required
                    Binary = "0",                               // We stick with PDU mode
                    Database = DATABASE_NAME,                   // Binding to this database - default"PORTIA"
                    SimNumber = message.To,                     // Required - who is the message destination
                    Message = message.Content                   // Required - the actual message
                };

                // Create the web request to send the sms
                try
                {
                    // GetResponse throws WebException on a non-success HTTP status, and the catch
                    // below turns that into MessageFailed.
                    HttpWebRequest request = WebRequest.Create(uriBuilder.URI) as HttpWebRequest;
                    request.Method = "GET";

                    // Get the response now
                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {
                        // The response body is not read; reaching here without an exception counts
                        // as success.
                        response.Close();
                    }

                    // No exceptions - success!
                    OnMessageSent(message);
                }
                catch (Exception e)
                {
                    Errors.Add("Failed to send SMS message", e);
                    OnMessageFailed(message, e.Message);
                }
            }
            catch (Exception e)
            {
                Errors.Add("Failed to connect to messaging database", e);
                OnMessageFailed(message, "Failed to connect to messaging database");
            }
            finally
            {
                // Close the connection in any case
                if ((_connection != null) && ((_connection.State & ConnectionState.Open) != 0))
                    _connection.Close();
            }
        }

        /// <summary>
        /// Gets a fresh access key to be used for authentication purposes when using the 
        /// Valvitix SMS transmitters
        /// Throws an exception - so need to handle generically
        /// </summary>
        /// <returns></returns>
        private string GetAccessKey()
        {
            string key = "";

            // Requires _connection to be open already; Send opens it before building the request.
            using (SqlCommand cmd = _connection.CreateCommand())
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = ACCESS_KEY_PROCEDURE_NAME;

                // Size limits the output value to ACCESS_KEY_LENGTH characters.
                SqlParameter storedProcedureParameter = new SqlParameter()
                {
                    DbType = DbType.String,
                    Direction = ParameterDirection.Output,
                    Size = ACCESS_KEY_LENGTH,
                    ParameterName = ACCESS_KEY_PROCEDURE_PARAMETER_NAME
                };
                cmd.Parameters.Add(storedProcedureParameter);

                try
                {
                    cmd.ExecuteNonQuery();
                    // If the procedure leaves the output NULL, Value is DBNull and ToString()
                    // yields an empty key.
                    key = storedProcedureParameter.Value.ToString();
                }
                catch (Exception e)
                {
                    // Only the message text is kept; the inner exception and its stack trace are
                    // dropped.
                    throw new Exception(String.Format("Failed to get access key: {0}", e.Message));
                }
            }

            return key;
        }

        /// <summary>
        /// Gets the CommsType supported by this sender
        /// </summary>
        public override CommsType CommsType { get { return CommsType.Sms; } }

        /// <summary>
        /// Clean up...as best as we can in the allowed amount of time
        /// </summary>
        public override void Dispose()
        {
            // The field is set to null afterwards, so a second call does nothing. Send must not be
            // called after Dispose, since _connection is then null.
            if (_connection != null)
            {
                if ((_connection.State & ConnectionState.Open) != 0)
                    _connection.Close();

                _connection.Dispose();
                _connection = null;
            }
        }
    }
}
