/*
 * Plain data classes shaped for XmlSerializer. A root holds a version string, an array of Compiler
 * entries and a default compiler. Each Compiler carries a name attribute plus version, path and
 * description elements, and the default is identified only by name and version.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Configuration
{
    public class ConfigurationData
    {
        public String version { get; set; }

        /// <summary>
        /// Each array entry becomes an unqualified Compiler element, and IsNullable false means no
        /// xsi:nil element is written for a null entry.
        /// </summary>
        [XmlArrayItemAttribute("Compiler", typeof(Compiler), ElementName = "Compiler", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public Compiler[] Compilers { get; set; }

        public DefaultCompiler DefaultCompiler { get; set; }
    }

    [XmlType("Compiler")]
    public class Compiler
    {
        [XmlAttribute("name")]
        public String name { get; set; }

        public String Version { get; set; }

        public String Path { get; set; }

        public String Description { get; set; }
    }

    [XmlTypeAttribute("DefaultCompiler")]
    public class DefaultCompiler
    {
        public String Name { get; set; }

        public String Version { get; set; }
    }


}
