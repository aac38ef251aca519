using System;
using Norrevik.DocumentDeployer.Core;
using System.Windows.Forms;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// Logging destination stub for the UI tool.
    /// </summary>
    internal class UILoggingDestination : ILoggingDestination
    {
        // 800,000 characters.  This is pretty far past the use case of 500,000.
        private const int c_maxLength = 800000;

        #region Privates
        /// <summary>
        /// All access to the box goes through these members. Appends coming from other threads are
        /// marshalled to the UI thread by LogLineInternal.
        /// </summary>
        TextBox _loggingBox;
        bool active;
        #endregion Privates

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="loggingBox">The control into which logging messages are to be placed.</param>
        public UILoggingDestination(TextBox loggingBox)
        {
            _loggingBox = loggingBox;
            this.active = true;
        }
        #endregion Construction

        // Just declare my delegates.
        private delegate void LogLineDelegate(string line);
        private delegate int LogLineGetLength();

        /// <summary>
        /// Logs a line.
        /// </summary>
        /// <param name="line">The entry to log.</param>
        /// <remarks>
        /// <para>
        /// Implements the public interface that Deployer uses to log.
        /// </para>
        /// <para>
        /// <b>Wait:</b> No protection for the chance that logging is occurring from a background thread?
        /// <br/><i>No.</i>
        /// </para>
        /// </remarks>
        public void LogLine(string line)
        {
            if (this.active)
            {
                // The length is checked before the append, so the text can run past 800,000 by up
                // to the size of one line, plus the warning line.
                if (GetLength() < c_maxLength)
                {
                    LogLineInternal(line);
                }
                else
                {
                    LogLineInternal(
                        String.Format("Warning: This log box has reached its limit of {0} characters.  No more output will be displayed.", c_maxLength));
                    // Once this is false it is never set back to true, so all later lines are
                    // dropped for the life of this object.
                    this.active = false;
                }
            }
        }

        /// <summary>
        /// Gets the length of the control's text.
        /// </summary>
        /// <returns>The number of characters in the control's text.</returns>
        private int GetLength()
        {
            if (_loggingBox.InvokeRequired)
            {
                return (int)_loggingBox.Invoke(new LogLineGetLength(GetLength));
            }
            return _loggingBox.Text.Length;
        }

        /// <summary>
        /// Logs a line.
        /// </summary>
        /// <param name="line">A string to log.</param>
        /// <remarks>
        /// Handles cross-thread exceptions.
        /// </remarks>
        private void LogLineInternal(string line)
        {
            // If we need to add a line from a background thread, since we're asking that this tool be pure .NET 2.0,
            // we can't use SynchronizationContext, and have to settle for this Thread-agnostic solution.
            if (_loggingBox.InvokeRequired)
            {
                // BeginInvoke queues the call and returns straight away, so lines logged from
                // another thread show up later but keep their order. The method calls itself again
                // on the UI thread, where InvokeRequired is false.
                _loggingBox.BeginInvoke(new LogLineDelegate(LogLineInternal), line);
                return;
            }
            // AppendText adds no newline, so each line must already end with one if entries are to
            // appear on separate lines.
            _loggingBox.AppendText(line);
        }
    }
}
