using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers;
using Xunit;

// The controllers and the message handler are process-wide singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Tests
{
    /// <summary>Records what the program asks to show instead of opening message boxes.</summary>
    public class RecordingMessagesHandler : IMessagesHandler
    {
        public readonly List<string> Captions = new List<string>();
        public readonly List<string> Messages = new List<string>();

        public void ShowError(string caption, string message, Exception exception)
        {
            this.ShowError(caption, message + "\n" + exception.Message);
        }

        public void ShowError(string caption, string message)
        {
            this.Captions.Add(caption);
            this.Messages.Add(message);
        }

        public void ShowInfo(string caption, string message)
        {
            this.ShowError(caption, message);
        }
    }

    /// <summary>
    /// Each test gets a fresh controller, a config file in its own temp folder and an empty
    /// recording of shown messages.
    /// </summary>
    public abstract class EditorTestBase : IDisposable
    {
        protected static readonly RecordingMessagesHandler Shown = new RecordingMessagesHandler();
        protected readonly string Folder;

        static EditorTestBase()
        {
            MessagesHandler.CreateMessageHandler = () => Shown;
        }

        protected EditorTestBase()
        {
            this.Folder = Path.Combine(Path.GetTempPath(), "cipe-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Folder);
            MainController.ConfigFilename = Path.Combine(this.Folder, "CompilerInstallationPaths_1.0.xml");
            MainController.Reset();
            Shown.Captions.Clear();
            Shown.Messages.Clear();
        }

        /// <summary>Creates a folder under the test folder, so that its path exists.</summary>
        protected string ExistingFolder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(this.Folder, name)).FullName;
        }

        /// <summary>
        /// Runs the action while Mono's registry holds the ProductDir value that Autodetect reads
        /// for the given MSVC version, and removes the value afterwards.
        /// </summary>
        protected static void WithProductDir(string version, string productDir, Action action)
        {
            string key = @"SOFTWARE\Microsoft\VisualStudio\" + version + @"\Setup\VC";
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + key, "ProductDir", productDir);
            try
            {
                action();
            }
            finally
            {
                using (RegistryKey vc = Registry.LocalMachine.OpenSubKey(key, true))
                {
                    vc.DeleteValue("ProductDir");
                }
            }
        }

        protected static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public void Dispose()
        {
            MainController.Reset();
            Directory.Delete(this.Folder, true);
        }
    }
}
