/*
 * Reads and checks the header of a binary message, then chooses a command object by command id and
 * runs it. Header faults are added to Errors, and the result is then an unrecognised command built
 * from the stream alone. Warnings the command raises while it processes are passed on through this
 * class's own Warning event.
 */
using System;

using Hyperion.Common.Core;
using Hyperion.Common.Core.IO;

namespace Hyperion.Common.Messaging
{
		public class BinaryCommandProcessor
		{
				#region Protected Members

				// input message stream
				protected BinaryMessageStream _stream;
				 
				// final product
				private IncomingMessageHeader _header;
				#endregion

				#region Public Properties

				public IncomingMessageHeader Header
				{
						get { return _header; }
				}

				public ErrorInformationCollection Errors { get; protected set; }

				public Boolean HasErrors
				{
						get
						{
								return Errors.Count > 0;
						}
				}
				#endregion

				#region Event Handlers
				
				public event EventHandler<WarningEventArgs> Warning;

				protected virtual void OnWarning (Object sender, WarningEventArgs args)
				{
						if (Warning != null)
						{
								Warning (sender, args);
						}
				}
				#endregion
				
				/// <summary>
				/// The constructor only keeps the stream. Nothing is read until Process is called.
				/// </summary>
				public BinaryCommandProcessor(BinaryMessageStream incomingMessage)
				{
						_stream = incomingMessage;
						Errors = new ErrorInformationCollection();
				}

				#region Public Member Functions

				public IncomingBinaryCommand Process()
				{
						if (!ProcessMessageHeader())
						{
								return new BinaryUnrecognised(_stream);
						}

						IncomingBinaryCommand result = null;

						switch (_header.CommandId)
						{
						// Only this id has its own command type. Every other id becomes a
						// BinaryUnrecognised that carries the header.
						case 0x400:
								result = new BinaryReport (this._header, _stream);
								break;
						default:
								result = new BinaryUnrecognised (this._header, _stream);
								break;
						}

						// The handler is attached only for the duration of Process, so warnings
						// the command raises later are not passed on.
						result.Warning += WarningHandler;
						result.Process();
						result.Warning -= WarningHandler;

						return result;
				}

				private void WarningHandler (object sender, WarningEventArgs args)
				{
						OnWarning (sender, args);
				}
				#endregion
								
				#region Private Member Functions

				private bool ProcessMessageHeader()
				{
						// Rewinding first means the header is always read from the start of the
						// stream, whatever was read before.
						_stream.Rewind();

						try
						{
								_header = Memory.MemCopy<IncomingMessageHeader>(_stream);
						}
						catch (Exception ex)
						{
								Errors.Add("Failed to read header.", ex);
								return false;
						}

						// The checks run in order and the first failure returns, so each call adds
						// at most one header error.
						if (_header.Ident != "CSS+")
						{
								string error = string.Format("Unrecognised Ident=0x{0}", Conversion.BinaryDataToAscii(_header.IdentBytes));
								Errors.Add(error);
								return false;
						}

						if (_header.RouteCode == 0)
						{
								Errors.Add("Message contains invalid Route Code");
								return false;
						}

						if (_header.DeviceId == 0)
						{
								Errors.Add("Message contains an invalid Device ID");
								return false;
						}

						if (_header.CommandId == 0)
						{
								Errors.Add("Message constains an invalid Command ID");
								return false;
						}

						return true;
				}
				#endregion
		}
}
