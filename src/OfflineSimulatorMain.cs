/*
 * Starts the editor. It fixes the thread culture, loads the configuration file (retrying or
 * deleting it on failure) and parses the command line into compiler entries. When that parsing
 * yields any entries, they replace the loaded set through UpdateCompilerSet, and the first one
 * becomes the default compiler. MainForm is then run against the controller state prepared here.
 * Any exception escaping these steps is passed to UnhandledExceptionFilter.ManageException.
 */
namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers;
    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities;
    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Exceptions;
    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Forms;
    using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Properties;

    /// <summary>
    /// Startclass
    /// </summary>
    public static class OfflineSimulatorMain
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        [LoaderOptimization(LoaderOptimization.MultiDomainHost)]
        private static void Main(string[] args)
        {
            // use the settings of the US culture, to get decimal representation as 2.843
            // instead of (native) 2,843 which some other cultures use
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            // Declared outside the try block and assigned only after the configuration and the
            // command line have been applied.
            MainForm mainForm = null;
            try
            {
                UnhandledExceptionFilter.Init();
                Application.EnableVisualStyles();

                Application.SetCompatibleTextRenderingDefault(false);

                // The load repeats while breakLoop stays true, until a load succeeds or the user
                // picks Cancel. Only CanNotLoadFileException is handled here; any other exception
                // goes to the outer catch.
                bool breakLoop = true;

                while (breakLoop)
                {
                    try
                    {
                        MainController.Instance.LoadConfigFile();
                        breakLoop = false;
                    }
                    catch (CanNotLoadFileException ex)
                    {
                        // Retry tries the load again. Cancel deletes the config file and continues
                        // with whatever state the controller has after the failed load.
                        string errorMsg = "Problem: " + ex.Message + "\"Cancel\" will delete old Config File.";
                        string caption = Properties.Resources.CaptionLoadConfigFile;
                        DialogResult result = MessageBox.Show(errorMsg, caption, MessageBoxButtons.RetryCancel);

                        if (result == DialogResult.Cancel)
                        {
                            MainController.Instance.DeleteConfigFile();
                            breakLoop = false;
                        }
                    }
                }

                // Command-line entries are applied after the file load, so UpdateCompilerSet works
                // on the loaded set. A null or empty result leaves the loaded configuration and
                // its default untouched.
                List<CompilerInformation> UserDefinedCompilers = checkCommandLine(args);

                if (UserDefinedCompilers != null && UserDefinedCompilers.Count > 0)
                {
                    MainController.Instance.UpdateCompilerSet(UserDefinedCompilers);
                    MainController.Instance.DefaultCompiler = UserDefinedCompilers[0];
                }

                // The form is created and run on this STA thread, which is named before the
                // message loop starts.
                System.Threading.Thread.CurrentThread.Name = "MainFormThread";
                mainForm = new MainForm();
                Application.Run(mainForm);
                // Runs only after the form has closed and Application.Run has returned.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                UnhandledExceptionFilter.ManageException(ex);
            }
        }

        /// <summary>
        /// Decides whether to run with commandline parameters, set by user or with autodetected paramters
        /// If a user sets a parameter, the autodetection will not be active
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns></returns>
        private static List<CompilerInformation> checkCommandLine(string[] args)
        {
            // With no arguments this returns null, which Main treats the same as an empty list.
            if (args.Length == 0)
            {
                return null;
            }

            try
            {
                List<CompilerInformation> compilerSets = new List<CompilerInformation>();

                for (int i = 0; i < args.Length; i++)
                {
                    // Help is shown, but parsing continues with the remaining arguments; it does
                    // not end the program.
                    if (args[i].StartsWith("--help") || args[i].StartsWith("/?"))
                    {
                        printHelpMessage();
                    }
                    else if (args[i].StartsWith("--autodetect"))
                    {
                        List<CompilerInformation> compilerInformations = AutodetectController.Instance.detectInstalledCompiler();
                        if (compilerInformations.Count > 0)
                        {
                            compilerSets.AddRange(compilerInformations);
                        }
                    }
                    else
                    {
                        // The argument is split on both '-' and '=', and parts 4, 6 and 8 become
                        // name, version and path. For example, --x-name=GCC-ver=3.4.5-path=C:\gcc
                        // splits into "", "", x, name, GCC, ver, 3.4.5, path, C:\gcc, giving GCC,
                        // 3.4.5 and C:\gcc. A '-' or '=' inside a value adds parts and shifts
                        // these positions.
                        string[] arguments =
                            args[i].Split(new char[] { '-', '=' });

                        // Fewer than 9 parts cannot supply index 8, so the error is shown and the
                        // loop stops; entries parsed from earlier arguments are still returned.
                        if (arguments.Length < 9)
                        {
                            string caption = Properties.Resources.CaptionParseCommandLineArguments;
                            string errorMsg = Resources.ErrorMsgCommandLineArgs;
                            MessagesHandler.Instance.ShowError(caption, errorMsg);
                            break;
                        }

                        // Entries from the command line get an empty description.
                        compilerSets.Add(new CompilerInformation(arguments[4], arguments[6], arguments[8], ""));
                    }
                }

                return compilerSets;
            }
            catch (Exception ex)
            {
                string caption = Properties.Resources.CaptionParseCommandLineArguments;
                string errorMsg = Resources.ErrorMsgCommandLineArgs;
                // Any exception during parsing, including one from autodetection, discards all
                // gathered entries and returns null.
                MessagesHandler.Instance.ShowError(caption, errorMsg, ex);
            }

            return null;
        }

        private static void printHelpMessage()
        {
            string caption = Properties.Resources.CaptionParseCommandLineArguments;
            string helpText = Resources.ConsoleHelpText;
            // The help text goes both to the console and to an information dialog.
            Console.WriteLine(helpText);
            MessagesHandler.Instance.ShowInfo(caption, helpText);
        }
    }
}
