using System;
using System.Collections.Generic;

using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Properties;
using System.Collections.Specialized;
using Microsoft.Win32;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers
{
    /// <summary>
    /// Let search the user's computer for any compilers that he/ she may have installed.
    /// </summary>
    internal class AutodetectController : IAutodetectController
    {
        //======================================================================================
        #region singleton
        
        /// <summary>
        /// A func, create a controller (for example for test purposes).
        /// </summary>
        public static Func<IAutodetectController> CreateController;
        /// <summary>
        /// The singleton for the <see cref="AutodetectController"/>-class.
        /// </summary>
        private static IAutodetectController controller;

        /// <summary>
        /// The versions of the MS Compiler
        /// </summary>
        private static List<String> versionsMSVC;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutodetectController"/> class.
        /// </summary>
        private AutodetectController()
        {
            // all things done in the property get methods
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IAutodetectController Instance 
        {
            get
            {
                if (controller == null)
                {
                    // CreateController is only consulted on first access; once an instance exists,
                    // assigning it has no effect.
                    if (CreateController == null)
                    {
                        controller = new AutodetectController();
                    }
                    else
                    {
                        controller = CreateController();
                    }
                }
                return controller;
            }
        }
        //======================================================================================
        #endregion
        //======================================================================================

        // Constants
        const String MSVC = "MSVC";
       
        /// <summary>
        /// Gets the supported MSVC versions.
        /// </summary>
        /// <value>The supported MSVC versions.</value>
        public static IEnumerable<string> VersionsMSVC
        {
            get
            {
                // The list is built once per process and cached; later changes to the settings are
                // not picked up.
                if (versionsMSVC == null)
                {
                    versionsMSVC = new List<String>(); ;

                    // SupportedCompilers is read as pairs: an "MSVC" token is followed by the
                    // version it names, so the token after each MSVC is taken as a version.
                    StringEnumerator symbols = Settings.Default.SupportedCompilers.GetEnumerator();
                    while (symbols.MoveNext())
                    {
                        // A trailing MSVC with nothing after it makes MoveNext return false, and
                        // Current then throws.
                        if (symbols.Current == MSVC)
                        {
                            symbols.MoveNext();
                            versionsMSVC.Add(symbols.Current);
                        }

                    }
                }

                return versionsMSVC;
            }
        }


        /// <summary>
        /// Autodetects the installed compiler.
        /// </summary>
        /// <returns>a <see cref="List&lt;CompilerInformation&gt;"/> of the detected compilers</returns>
        public List<CompilerInformation> detectInstalledCompiler()
        {
            List<CompilerInformation> detectedCompilers = new List<CompilerInformation>();

            String prefix = "HKEY_LOCAL_MACHINE\\SOFTWARE\\";
            String prefix2 = prefix + "Microsoft\\VisualStudio\\";
            String suffix = "\\Setup\\VC";

            String path;
            String regKey;

            foreach (String version in VersionsMSVC)
            {
                // Example key:
                // HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\VisualStudio\<version>\Setup\VC, read for
                // its ProductDir value.
                regKey = (prefix2 + version + suffix);
                // Registry.GetValue returns null when the key or value is missing, so versions
                // that are not installed are skipped without an exception.
                path = Registry.GetValue(regKey, "ProductDir", null) as string;
                if (path != null)
                {
                    // Trailing backslashes are removed so the path matches what the user would
                    // enter, e.g. "C:\VS\VC\" becomes "C:\VS\VC".
                    detectedCompilers.Add(new CompilerInformation(MSVC, version, path.TrimEnd('\\'), ""));
                }
                
            }
            return detectedCompilers;
        }

    }
}
