using System;
using System.Text;
using System.Windows.Forms;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers
{
    /// <summary>
    /// creates and shows messages of different kind to the user.
    /// </summary>
    public class MessagesHandler: IMessagesHandler
    {
        //======================================================================================
        #region singleton
        /// <summary>
        /// A func to create a handler (for example for test purposes).
        /// </summary>
        public static Func<IMessagesHandler> CreateMessageHandler;
        /// <summary>
        /// The singleton for the <see cref="MessagesHandler"/>-class.
        /// </summary>
        private static IMessagesHandler handler;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagesHandler"/> class.
        /// </summary>
        private MessagesHandler()
        {
            // all things done in the property get methods
        }
        
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
       public static IMessagesHandler Instance
       {
            get
            {
                // Same lazy factory pattern as the controllers: CreateMessageHandler must be set
                // before the first access to take effect.
                if (handler == null) {
                    if (CreateMessageHandler == null)
                    {
                        handler = new MessagesHandler();
                    }
                    else
                    {
                        handler = CreateMessageHandler();
                    }
                }
                return handler;
            }
       }

       #endregion
       //===========================================================================================

        /// <summary>
       /// Creates an error Message.
       /// </summary>
       /// <param name="message">The message.</param>
       /// <param name="exception">The exception.</param>
       /// <returns>Error Message as string</returns>
        private string exceptionToMessage(string message, Exception exception)
        {
            String msg = message;
            // An empty message is replaced by a generic text, so the result is never empty.
            if (string.IsNullOrEmpty(msg)) {
                msg = "An internal error has occured.";
            }

            if (exception == null) {
                return msg;
            }

            try {
                StringBuilder str;

                str = new StringBuilder();
                str.AppendFormat ("\r\n====================================================================\r\n" + 
                              "{0}\r\n====================================================================\r\n{1}\r\n" + 
                              "====================================================================\r\n{2}\r\n", 
                              msg, exception.Message, exception.StackTrace.ToString());
                // The local time is added after the stack trace so reports can be matched to when
                // they happened.
                str.AppendFormat("\r\n{0}\r\n", DateTime.Now.ToString());
                str.Append("\r\n\r\nPlease contact torneTec Offline Simulator support (support@vendor.example).");
                msg = str.ToString();
            } catch { if (string.IsNullOrEmpty(msg)) { return message; } return msg; }
            return msg;
        } 

        /// <summary>Shows the error message with the specified caption and message.</summary>
        /// <param name="caption">The caption.</param>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The caption, the <paramref name="message"/> or the exception is <c>null</c>.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// caption and message can not be empty.
        /// </exception>
        public void ShowError(string caption, string message, Exception exception)
        {
            // All three arguments are required; callers that have no exception must use the
            // two-argument overload.
            if (caption == null || message == null || exception == null)
            {
                throw new ArgumentNullException();
            }
            // Null was ruled out above, so this only catches empty strings.
            if (string.IsNullOrEmpty(caption) || string.IsNullOrEmpty(message))
            {
                throw new ArgumentException("MessageHandler:ShowError>caption and message can not be empty.");
            }

            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("\r\n========================================\r\n{0}\r\n========================================\r\n{1}\r\n",
                            message, 
                            exception.Message
                            );

            string x = sb.ToString();
            // The text also goes to the console so it is visible when the tool runs without
            // attention.
            MessageBox.Show(x, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            Console.WriteLine(x);
        }

        /// <summary>Shows the error message with the specified caption and message.</summary>
        /// <param name="caption">The caption.</param>
        /// <param name="message">The message.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The caption or the <paramref name="message"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// caption and message can not be empty.
        /// </exception>
        public void ShowError(string caption, string message)
        {
            if (caption == null || message == null)
            {
                throw new ArgumentNullException();
            }
            if (string.IsNullOrEmpty(caption) || string.IsNullOrEmpty(message))
            {
                throw new ArgumentException("MessageHandler:ShowError>caption and message can not be empty.");
            }
            string x = message; 
            MessageBox.Show(x, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            Console.WriteLine(x);
        }

        /// <summary>Shows an information dialog</summary>
        /// <param name="caption">The caption.</param>
        /// <param name="message">The message.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <paramref name="caption"/> or the <paramref name="message"/> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// caption and message can not be empty.
        /// </exception>
        public void ShowInfo(string caption, string message)
        {
            if (caption == null || message == null)
            {
                throw new ArgumentNullException();
            }
            if (string.IsNullOrEmpty(caption) || string.IsNullOrEmpty(message))
            {
                throw new ArgumentException("MessageHandler:ShowError>caption and message can not be empty.");
            }
            string x = message;
            MessageBox.Show(x, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            Console.WriteLine(message);
        }
    }
}
