/*
 * Runs a foreground thread that owns one serial port. The thread writes commands handed over by
 * SendCommand and echoes each line it reads to the screen log, and also to that device's log file
 * when a serial number is set. Start records the port settings and launches ThreadProc, which
 * opens the port and then waits on three auto-reset events with a 100 ms limit. Callers pass text
 * through _outgoingCommand under a lock and then signal the command event, while Stop signals the
 * term event and joins. The port is read only when no event fires within the wait, so incoming
 * data is polled rather than event-driven.
 */
using log4net;
using PCAT.Logging;
using System;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;

namespace PCAT.IO
{
    public class AdvancedTabSerialThread : IDisposable
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Milliseconds that Stop waits for ThreadProc to end before aborting it. One idle pass can
        /// already spend a second inside a blocking read.
        /// </summary>
        private const int THREAD_JOIN_TIMEOUT = 10000;

        /// <summary>
        /// These are positions in _events. WaitAny returns the lowest signalled index, so
        /// termination wins over a pending command when both are set.
        /// </summary>
        private const int TERM_EVENT_INDEX = 0;
        private const int COMMAND_EVENT_INDEX = 1;
        private const int CHANGE_PORT_EVENT_INDEX = 2;

        private Thread _thread;
        private SerialPort _port;
        private string _command = string.Empty;
        private string _portName = string.Empty;
        private int _baudRate;
        /// <summary>
        /// A single-slot mailbox shared by SendCommand and the thread, guarded by
        /// _outgoingCommandLocker. A second SendCommand before the thread takes the first replaces
        /// it, so only the latest text is sent.
        /// </summary>
        private string _outgoingCommand = string.Empty;
        private readonly object _outgoingCommandLocker = new object();
         
        /// <summary>
        /// Each event is auto-reset, so one Set wakes one WaitAny and then clears itself. Setting
        /// the same event twice before it is consumed counts once.
        /// </summary>
        private EventWaitHandle[] _events = new EventWaitHandle[]
        {
            new AutoResetEvent(false),  // TERM
            new AutoResetEvent(false),  // COMMAND
            new AutoResetEvent(false)   // CHANGE PORTS
        };

        public bool Running { get; protected set; }
        private string _selectedSerialNumber = String.Empty;

        public AdvancedTabSerialThread()
        {
            this.Running = false;
        }

        /// <summary>
        /// Starts the serial thread
        /// </summary>
        /// <param name="baudRate">Serial port baud rate</param>
        public void Start(string portName, int baudRate, string selectedSerialNumber)
        {
            // A second Start while running only logs a warning, and the running thread keeps its
            // own port name, baud rate and serial number.
            if (this.Running)
            {
                _logger.WarnFormat("Thread '{0}' is already running", _thread.Name);
            }
            else
            {
                _portName = portName;
                _baudRate = baudRate;
                _selectedSerialNumber = selectedSerialNumber;

                _thread = new Thread(new ThreadStart(ThreadProc));
                // As a foreground thread, it keeps the process alive until ThreadProc returns.
                _thread.IsBackground = false;
                _thread.Name = "AdvancedTabSerialThread";
                _thread.Priority = ThreadPriority.BelowNormal;

                // Set before the thread runs, so a Stop straight after Start still ends it.
                this.Running = true;
                _thread.Start();
            }
        }

        /// <summary>
        /// Thread procedure; waits for a signal and then processes the cmmand
        /// </summary>
        private void ThreadProc()
        {
            bool finished = false;

            // The port is created on the worker thread, so _port stays null until ThreadProc runs.
            // CRLF is the terminator for both WriteLine and ReadLine.
            _port = new SerialPort(_portName, _baudRate);
            _port.DtrEnable = true;
            _port.DataBits = 8;
            _port.NewLine = "\r\n";
            _port.Parity = Parity.None;
            _port.ReadTimeout = 1000;
            _port.WriteTimeout = 1000;
            _port.StopBits = StopBits.One;
            _port.Handshake = Handshake.None;
            _port.Encoding = Encoding.GetEncoding("Windows-1252");
            try
            {
                _port.Open();
            }
            catch (Exception ex)
            {
                // A missing or busy port ends the thread here; Start may be called again.
                _logger.Error("Failed to open the serial port in advanced tab thread", ex);
                // Cleared so that Stop and SendCommand treat the thread as not running.
                this.Running = false;
                return;
            }

            // Just to be sure...
            _port.DtrEnable = true;

            while (!finished)
            {
                // Returns the signalled index, or WaitHandle.WaitTimeout after 100 ms with nothing
                // signalled. Only the timeout branch reads the port.
                var eventIndex = WaitHandle.WaitAny(_events, 100);

                switch (eventIndex)
                {
                    case TERM_EVENT_INDEX:
                        this.Running = false;
                        finished = true;
                        break;
                    case COMMAND_EVENT_INDEX:
                        var commandText = string.Empty;

                        // The mailbox is taken and emptied under the lock SendCommand uses. A
                        // command set during the write signals again and is sent on the next pass.
                        lock (_outgoingCommandLocker)
                        {
                            commandText = _outgoingCommand;
                            _outgoingCommand = string.Empty;
                        }

                        if (!String.IsNullOrEmpty(commandText))
                        {
                            try
                            {
                                _port.WriteLine(commandText);
                            }
                            catch (Exception ex)
                            {
                                _logger.Error("Failed to write to serial port in advanced tab thread", ex);
                                // Leaves the switch, so a failed write is not echoed to the screen
                                // or device log.
                                break;
                            }
                            ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat,commandText);

                            if(!String.IsNullOrEmpty(_selectedSerialNumber))
                            {
                                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, String.Format(Strings.GeneralOutgoingMessageFormat , commandText));
                            }
                        }
                        break;
                    case CHANGE_PORT_EVENT_INDEX:
                        break;
                    // On an idle pass, lines are drained until ReadLine waits the full 1000 ms
                    // read timeout without a complete CRLF-terminated line, or until an empty line
                    // arrives.
                    case WaitHandle.WaitTimeout:
                        try
                        {
                            string response = string.Empty;

                            // A bare CRLF returns string.Empty and ends this pass early. Text that
                            // has no terminator yet stays in the port's buffer for a later pass.
                            while ((response = _port.ReadLine()) != string.Empty)
                            {
                                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response);

                                if (!String.IsNullOrEmpty(_selectedSerialNumber))
                                {
                                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, String.Format(Strings.GeneralIncomingMessageFormat , response));
                                }
                            }
                        }
                        catch (TimeoutException)
                        {
                            // Suppress the expected timeout exception from the buffer
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("Failed to read from serial port in advanced tab thread", ex);
                        }
                        break;
                }
            }

            // Pending bytes in both directions are dropped before closing. _port itself is
            // disposed later, by Dispose.
            _port.DiscardOutBuffer();
            _port.DiscardInBuffer();
            _port.Close();
        }

        /// <summary>
        /// Stops the serial thread
        /// </summary>
        public void Stop()
        {
            // Does nothing if the thread never started, or if it already ended after a failed
            // open.
            if (this.Running)
            {
                // End the thread
                _events[TERM_EVENT_INDEX].Set();

                // Wait for clean up
                if (!_thread.Join(THREAD_JOIN_TIMEOUT))
                {
                    _logger.Error("Forcing abort of the Advanced Tab's serial thread");
                    _thread.Abort();
                }
            }
        }

        /// <summary>
        /// Sends the specified command text out of the serial port
        /// </summary>
        /// <param name="commandText">Text to send out of the port</param>
        public void SendCommand(string commandText)
        {
            // Ignored when the thread is not running or the text is empty, so nothing is held back
            // for a later Start.
            if (this.Running && !string.IsNullOrEmpty(commandText))
            {
                lock (_outgoingCommandLocker)
                {
                    _outgoingCommand = commandText;

                    // Set only after _outgoingCommand is assigned, so the thread always finds the
                    // text in place when it sees the signal.
                    _events[COMMAND_EVENT_INDEX].Set();
                }
            }
        }

        public void SetPort(string portName)
        {
            if (_thread != null)
            {
                if (_port != null)
                {

                }
            }
        }

        /// <summary>
        /// Stops the thread first, so the port is already closed, then disposes the port and all
        /// three events.
        /// </summary>
        public void Dispose()
        {
            if (this.Running)
            {
                this.Stop();
            }

            if (_port != null)
            {
                _port.Dispose();
                _port = null;
            }

            foreach (var h in _events)
            {
                h.Dispose();
            }
        }
    }
}
