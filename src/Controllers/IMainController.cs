using System;
using System.Collections.Generic;
using System.Windows.Forms;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities;
namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers
{
    /// <summary>
    /// Controller for the compiler installation paths editor view
    /// </summary>
    public interface IMainController
    {
        #region Properties

        /// <summary>
        /// Gets or set a list off all known compiler.
        /// </summary>        
        List<CompilerInformation> CompilerInformation
        {
            // The list holds every known compiler and is the source that SaveConfigFile writes to
            // the XML file.
            get;
            set;
        }
        #endregion

        #region Public routines
        /// <summary>
        /// Adds a set of compiler informations.
        /// </summary>
        /// <param name="compilerSet">set of compiler informations.</param>
        /// <exception cref="ArgumentNullException">Parameter compilerSet must not be null.</exception>
        void AddCompilerSet(List<CompilerInformation> compilerSet);

        /// <summary>
        /// Adds or updates a set of compiler informations.
        /// </summary>
        /// <param name="compilerSet">set of compiler informations.</param>
        /// <exception cref="ArgumentNullException">Parameter compilerSet must not be null.</exception>
        void UpdateCompilerSet(List<CompilerInformation> compilerSet);
        #endregion

        /// <summary>
        /// Gets or sets the default compiler.
        /// </summary>
        CompilerInformation DefaultCompiler
        {
            // The default compiler is expected to be one of the entries in CompilerInformation.
            get;
            set;
        }

        /// <summary>
        /// Loads all known compiler.
        /// </summary>
        void LoadConfigFile();

        /// <summary>
        /// Saves all compiler information in <see cref="CompilerInformation" /> into xml file.
        /// </summary>      
        void SaveConfigFile();

        /// <summary>
        /// Deletes the config file. Some validation options have been changed and this data is no longer represented by the table's data.
        /// </summary>
        void DeleteConfigFile();

        /// <summary>
        /// Checks if there are double entries (one root path is assigned to one version twice or more)
        /// </summary>
        bool CheckDoubleOccurences();
    }
}
