/*
 * Holds one compiler entry: name, version, installation path and description, as plain settable
 * properties.
 */
using System;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities
{
    public class CompilerInformation
    {
        public CompilerInformation()
        {

        }

        public CompilerInformation(string name, string version, string path, string description)
        {
            this.Name = name;
            this.Version = version;
            this.Path = path;
            this.Description = description;
        }

        public string DisplayName
        {
            // Joins name and version, e.g. Name "A" and Version "1" give "A (1)"; a null part is
            // concatenated as empty, so two nulls give " ()".
            get { return this.Name + " (" + this.Version + ")"; }
        }

        public string Name { get; set; }

        public string Version { get; set; }

        public string Path { get; set; }

        public string Description { get; set; }
    }
}
