/*
 * Declares the contract for detecting which supported compilers are installed, returning one
 * CompilerInformation entry per compiler found.
 */
using System.Collections.Generic;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities;
namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers
{
    internal interface IAutodetectController
    {
        /// <summary>
        /// Detects all installed supported compilers.
        /// </summary>
        List<CompilerInformation> detectInstalledCompiler();
    }
}
