/*
 * Sends log text to the one TextBox registered through SetScreenTarget. When called from another
 * thread, such as the serial thread, each update is moved onto the control's UI thread. Until a
 * target is set, every call only logs a warning. WriteLine adds a timestamp and a newline to each
 * message, while Processing and NewLine let a caller build a row of dots and then end the line.
 */
using System;
using System.Windows.Forms;
using PCAT.Core.Extensions;

namespace PCAT.Logging
{
    public static class ScreenLogger
    {
        private readonly static log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static and shared by all callers. SetScreenTarget replaces it, and setting it to null
        /// turns every write back into a warning.
        /// </summary>
        private static TextBox _screenTarget = null;

        public static void SetScreenTarget(TextBox control)
        {
            _screenTarget = control;
        }

        const string PROCESSING_CHARACTER = ".";


        // Thread safe screen updates require a delegate to ensure the code
        // to update on screen bits runs on the main thread and not a background thread
        private delegate void UpdateTargetDelegate(TextBox target, string message);

        #region Clear
        public static void Clear()
        {
            if (_screenTarget != null)
            {
                if (_screenTarget.InvokeRequired)
                {
                    // Invoke is synchronous, so the calling thread waits until the UI thread has
                    // run the update. The same holds for every Invoke below.
                    _screenTarget.Invoke(new Action<TextBox>((control) => { control.Clear(); }), _screenTarget);
                }
                else
                {
                    _screenTarget.Clear();
                }
            }
            else _logger.Warn("Screen target is not set");
        }
        #endregion Clear

        #region ScreenWriteLine
        public static void WriteLine(String message)
        {
            // The timestamp comes from ToLogString. For example, the message "OK" becomes the
            // timestamp, a space, OK and a newline.
            if (_screenTarget != null)
            {
                 // Format the string with the DateTime
                var line = String.Format(
                    "{0} {1}{2}", 
                    DateTime.Now.ToLogString(), 
                    message,
                    System.Environment.NewLine);

                if (_screenTarget.InvokeRequired)
                {
                    _screenTarget.Invoke(new UpdateTargetDelegate((c, m) =>
                    {
                        c.AppendText(m);
                    }), _screenTarget, line);
                }
                else
                {
                    _screenTarget.AppendText(line);
                }
            }
            else _logger.Warn("Screen target not set");
        }

        /// <summary>
        /// Wites a message formatted to the screen
        /// </summary>
        /// <param name="message"></param>
        public static void WriteLine(String format, params Object[] args)
        {
            String message = String.Empty;

            // Check the string is valid to pass to the function
            // as format strings with unmatched braces in will fail
            try
            {
                // Only braces in format are parsed, and braces inside args are copied unchanged.
                // If formatting fails, the message is dropped with just a warning.
                message = String.Format(format, args);
            }
            catch (Exception ex)
            {
                _logger.WarnFormat("Failed to format message in ScreenWriteLine: {0}", ex.Message);
                return;
            }

            WriteLine(message);
        }

        #endregion ScreenWriteLine

        #region ScreenProcessing /ScreenNewLine
        /// <summary>
        /// Appends one dot with no timestamp or newline, so repeated calls extend the current line
        /// as a progress marker.
        /// </summary>
        public static void Processing()
        {
            if (_screenTarget != null)
            {
                if (_screenTarget.InvokeRequired)
                {
                    _screenTarget.Invoke(new UpdateTargetDelegate((control, message) =>
                    {
                        control.AppendText(message);
                    }), _screenTarget, PROCESSING_CHARACTER);
                }
                else
                {
                    _screenTarget.AppendText(PROCESSING_CHARACTER);
                }
            }
            else _logger.Warn("Screen target not set");
        }

        /// <summary>
        /// Ends a line started by Processing. WriteLine adds no newline before its text, so without
        /// this the next message would follow the dots on the same line.
        /// </summary>
        public static void NewLine()
        {
            if (_screenTarget != null)
            {
                if (_screenTarget.InvokeRequired)
                {
                    _screenTarget.Invoke(new UpdateTargetDelegate((control, message) =>
                    {
                        control.AppendText(message);
                    }), _screenTarget, Environment.NewLine);
                }
                else
                {
                    _screenTarget.AppendText(Environment.NewLine);
                }
            }
            else _logger.Warn("Screen target not set");
        }
        #endregion ScreenProcessing /ScreenNewLine
    }
}
