using System;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor
{
    /// <summary>
    /// Filter for unhandled exceptions. Needs to be initialized to be active.
    /// </summary>
    public static class UnhandledExceptionFilter
    {
        /// <summary>Initializes the UnhandledExceptionFilter so that exceptions are not handled by it. The exception filter
        /// remains silent then.</summary>
        public static void Init()
        {
            // Unhandled exceptions on the UI thread are thrown instead of being shown in the
            // default Windows Forms dialog, so the caller's own handler is what reports them.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            // Mono ignores that mode and raises ThreadException instead; rethrowing there lets the
            // exception leave the message loop all the same.
            Application.ThreadException += new ThreadExceptionEventHandler(rethrowThreadException);
        }

        private static void rethrowThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ExceptionDispatchInfo.Capture(e.Exception).Throw();
        }

        /// <summary>Handles a global catch exception.
        /// Handles the passed exception by catching it and printing a little message box.
        /// </summary>
        /// <param name="globalCatchedException">exception that was not yet catched and will be handled by the UnhandledExceptionFilter</param>
        public static void ManageException(Exception globalCatchedException)
        {
            string text = "An internal error has occured.";
            string detailedInformation = text;
            // Everything that builds and shows the message is guarded by an empty catch, so a
            // failure while reporting cannot raise a second unhandled exception.
            try
            {
                // When the exception is null, only the short generic text is shown and written.
                if (globalCatchedException != null)
                {
                    StringBuilder description = new StringBuilder();
                    // The message is framed by separator lines, then the stack trace follows; a
                    // null StackTrace throws here and drops to the catch, leaving the generic
                    // text.
                    description.AppendFormat("\r\n" +
               "==============================================================================\r\n" +
               "{0}\r\n" +
               "==============================================================================\r\n" +
               "{1}\r\n", globalCatchedException.Message, globalCatchedException.StackTrace.ToString());
                    description.AppendFormat("\r\n{0}\n" +
               "Unhandled exception.\r\n", DateTime.Now.ToString());
                    detailedInformation = "Internal Error Occured.\r\n\r\nPlease contact torneTec Offline Simulator support (support@offline-simulator.example).";
                    description.Append(detailedInformation);
                    text = description.ToString();
                }

                MessageBox.Show(text, "Compiler installation paths editor", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

            }
            catch
            {
            }
            // Written to the console even when the message box could not be shown, so a run
            // without a GUI still reports the error.
            Console.WriteLine(text);
        }
    }
}
