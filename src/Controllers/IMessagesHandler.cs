/*
 * Contract for showing the user error and information messages with captions.
 */
using System;
namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers
{
    public interface IMessagesHandler
    {
        /// <summary>
        /// Passes the caught exception along with the message text.
        /// </summary>
        void ShowError(string caption, string message, System.Exception exception);
        void ShowError(string caption, string message);
        void ShowInfo(string caption, string message);
    }
}
