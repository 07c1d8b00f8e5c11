/*
 * Keeps the list of known compilers and an optional default compiler in memory, and moves them to
 * and from an XML config file under the common application data folder. LoadConfigFile first
 * checks the file against a schema read from resources. It then rebuilds the list from the
 * Compiler elements and takes the default from the DefaultCompiler element. SaveConfigFile writes
 * back only entries that have a name and a path to an existing directory. AddCompilerSet and
 * UpdateCompilerSet merge incoming entries into the list, and CheckDoubleOccurences reports the
 * first name and version pair that appears twice. The controller is a lazily created singleton
 * that a factory can replace and Reset can drop, while the file path is static.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Schema;


using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Exceptions;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Properties;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers
{
    /// <summary>
    /// This concrete controller handles all model updates the use case triggers.
    /// </summary>
    public class MainController: IMainController
    {
        //======================================================================================
        #region singleton
        
        /// <summary>
        /// A func, create a controller (for example for test purposes).
        /// </summary>
        public static Func<IMainController> CreateController;
        /// <summary>
        /// The singleton for the <see cref="MainController"/>-class.
        /// </summary>
        private static IMainController controller;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainController"/> class.
        /// </summary>
        private MainController()
        {
            // all things done in the property get methods
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IMainController Instance 
        { get
            { if (controller == null) {
                    // The factory is consulted only when no instance exists yet, so a factory set
                    // after Instance has been read takes effect only after Reset.
                    if (CreateController == null)
                    {
                        controller = new MainController();
                    }
                    else
                    {
                        controller = CreateController();
                    }
                }
                return controller;
            }
        }

        #endregion

         
        //======================================================================================
        // Data management

        /// <summary>
        /// The default compiler.
        /// </summary>
        private CompilerInformation defaultCompiler;

        /// <summary>
        /// The known compilers.
        /// </summary>
        private List<CompilerInformation> compilerInfos = new List<CompilerInformation>();

        /// <summary>
        /// Gets or sets the CompilerInformation
        /// </summary>
        /// <value>The compiler information.</value>
        public List<CompilerInformation> CompilerInformation
        {
            get
            {
                // The live list is returned, not a copy, so a caller that adds or removes entries
                // changes the controller's state directly.
                return compilerInfos;
            }
            set
            {
                // Assigning null empties the current list instead of storing null, so this setter
                // never leaves compilerInfos null, while a non-null list is kept by reference.
                if (value == null)
                {
                    compilerInfos.Clear();
                }
                else
                {
                    compilerInfos = value;
                }
                // The default is checked again against the new list, so a default whose name and
                // version no longer appear in it is dropped.
                CheckAndSetDefaultCompiler();
            }
        }

        /// <summary>
        /// Gets or sets the default compiler
        /// </summary>
        /// <value>The default compiler.</value>
        public CompilerInformation DefaultCompiler
        {
            get
            {
                return defaultCompiler;
            }
            set
            {
                // No membership check happens here; a default is checked against the list only
                // when CompilerInformation is assigned.
                defaultCompiler = value;
            }
        }

        /// <summary>
        /// checks and sets the default compiler
        /// </summary>
        /// <value>nothing.</value>
        private void CheckAndSetDefaultCompiler()
        {
            // With no default there is nothing to check, so a null default stays null.
            if (DefaultCompiler == null)
            {
                return;
            }

            foreach (CompilerInformation info in compilerInfos)
            {
                // Only name and version are compared and the path is ignored. For example, a
                // default MSVC 9.0 survives when the list has MSVC 9.0 under any path.
                if ((String.Equals(DefaultCompiler.Name, info.Name))
                    && (String.Equals(defaultCompiler.Version, info.Version)))
                {
                    return;
                }
            }
            // Reached only when no entry matched, so a default missing from the list is cleared.
            DefaultCompiler = null;
        }

        /// <summary>
        /// adds the compiler to the internal properties list.
        /// </summary>
        /// <param name="info">A valid (not null) compiler info object.</param>
        private void AddCompilerInformation(CompilerInformation info)
        {
            // No null or duplicate check is made, so the caller must pass a valid object.
            compilerInfos.Add(info);
        }

        //======================================================================================
        #region configFile

        /// <summary>
        /// Checks the xml document (schema).
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref=" System.EventArgs"/> instance containing the event data.</param>
        private static void SchemaValidationHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            // Warnings are ignored, and only errors open a dialog. The handler returns normally
            // either way, so validation errors do not stop LoadConfigFile from reading the
            // document.
            if (e.Severity != XmlSeverityType.Error)
            {
                return;
            }
            String message = Resources.ErrorMsgConfigFileValidating;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("\r\n==============================================================================\r\n{0}\r\n==============================================================================\r\n{1}\r\n",
                message, e.Message);
            message = sb.ToString();
            
            MessagesHandler.Instance.ShowError(Resources.CaptionLoadConfigFile, message);
       }

        #endregion
        //======================================================================================

        /// <summary>
        /// Resets the controller.
        /// This is menat for test purposes only. this way we can
        /// see to it tthat we always have a completely reset controller.
        /// </summary>
        public static void Reset()
        {
            // The next Instance access builds a fresh controller, through CreateController if one
            // is set. The static ConfigFilename is not touched by this call.
            controller = null;
        }

        //======================================================================================
        // ConfigFile

        /// <summary>Gets or sets the path to the config file.</summary>
        /// <value>
        /// The config filename.
        /// </value>
        public static String ConfigFilename
        {
            get
            {
                return configFilename;
            }
            set
            {
                // The value is static and shared by load, save and delete. SaveConfigFile still
                // creates only the directory built from commonAppData and configSubPath, so a
                // filename in another folder needs its directory to exist already.
                configFilename = value;
            }
        }

        //======================================================================================
        /// <summary>
        /// Loads the config file.
        /// </summary>
        /// <exception cref="CanNotLoadFileException">If the read operation has failed.</exception>
        public void LoadConfigFile()
        {
            // A missing file is not an error: the list and default are left as they were.
            if (!File.Exists(ConfigFilename)) {
                return;
            }
            try {
                XmlDocument doc = new XmlDocument();
                XmlSchema schema = new XmlSchema();
                
                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream);

                String xmlSchema = Resources.CompilerInstallationPathsSchema_1_0;
                writer.Write(xmlSchema);
                // Flushing pushes the schema text into the stream before it is rewound, otherwise
                // the reader would see no bytes.
                writer.Flush();

                // The stream is rewound to the start so that the reader parses the schema from its
                // first byte.
                stream.Seek(0, SeekOrigin.Begin);
                StreamReader reader = new StreamReader(stream);
                XmlReader schemaReader = XmlReader.Create(stream);
                // A null namespace makes the schema take its own targetNamespace.
                doc.Schemas.Add(null, schemaReader);


                // The schema is added before the file is loaded, so Validate below can check the
                // loaded document against doc.Schemas.
                doc.Load(ConfigFilename);
                ValidationEventHandler eventHandler = new ValidationEventHandler(MainController.SchemaValidationHandler);
                // Problems are reported through SchemaValidationHandler instead of being thrown.
                doc.Validate(eventHandler);
                

                XmlNode document = doc.DocumentElement;
                // With a wrong root element, the method shows an error and returns before the list
                // is cleared, so the previous entries stay.
                if (document.Name != rootElementName)
                {
                    String message = Resources.ErrorMsgConfigFileCorrupted;
                    MessagesHandler.Instance.ShowError(Resources.CaptionLoadConfigFile, message);
                    return;
                }
                // Only the list is cleared. The default is not reset, so it survives when the file
                // has no DefaultCompiler element.
                compilerInfos.Clear();

                foreach (XmlNode node in document.ChildNodes)
                {
                    // The name must be the first attribute. A Compiler element whose first
                    // attribute is something else is skipped entirely.
                    if (node.Name.Equals(nodeCompilerName)  &&  (node.Attributes.Count > 0 && node.Attributes[0].Name.Equals(attributeCompilerName) ) )
                    {
                        string name = node.Attributes[0].Value;
                        string version = null;
                        string path = null;
                        string description = null;

                        foreach(XmlNode subnode in node.ChildNodes)
                        {
                            // Unknown child elements are ignored, and an absent Version, Path or
                            // Description leaves that value null.
                            switch(subnode.Name)
                            {
                                case nodeVersionName:
                                    version = subnode.InnerText;
                                break;
                                case nodePathName:
                                    path = subnode.InnerText;
                                break;
                                case nodeDescriptionName:
                                    description = subnode.InnerText;
                                break;
                            }								
                        }
                        // Entries are added as read, without filtering duplicates;
                        // CheckDoubleOccurences is what detects them.
                        AddCompilerInformation(new CompilerInformation(name, version, path, description));
                        
                    }
                    else if(node.Name.Equals(nodeDefaultNodeName) ){
                        string name = null;
                        string version = null;
                       
                        foreach (XmlNode subnode in node.ChildNodes)
                        {
                            // If Name or Version occurs more than once, the last occurrence wins.
                            if (subnode.Name.Equals(nodeDefaultNameName))
                            {
                                name = subnode.InnerText;
                            } else if (subnode.Name.Equals(nodeDefaultVersionName)) {
                                version = subnode.InnerText;
                            }
                        }
                        // An empty or missing Name leaves the previous default in place. The
                        // lookup sees only the compilers read so far, so a DefaultCompiler element
                        // placed before the Compiler elements never matches and gets an empty
                        // path.
                        if (!String.IsNullOrEmpty(name))
                        {
                            // The default is the loaded compiler with the same name and version,
                            // so it has the path that SaveConfigFile checks before writing it; a
                            // default with no such compiler is stored with an empty path.
                            defaultCompiler = compilerInfos.Find(info => String.Equals(info.Name, name) && String.Equals(info.Version, version))
                                ?? new CompilerInformation(name, version, "", "");
                        }
                    }
                }
            } catch (Exception ex) {
                // Any failure, such as malformed XML or an I/O error, is wrapped with the original
                // as inner exception. A failure after the list was cleared leaves it partly
                // rebuilt.
                throw new CanNotLoadFileException(ex.Message, ex);
            }

        }
        //======================================================================================
        /// <summary>
        /// Saves the config file.
        /// </summary>
        /// <exception cref="CanNotSaveFileException">If the write operation has failed.</exception>
        public void SaveConfigFile()
        {    
            // create directory
            String path = Path.Combine(commonAppData, configSubPath);
            if (!Directory.Exists(path))
            {
                // Directory creation runs outside the try, so a failure here escapes as the raw
                // exception, not as CanNotSaveFileException.
                Directory.CreateDirectory(path);
            }

            
            // write file
            try {
                XmlDocument doc = new XmlDocument();
                XmlSchema schema = new XmlSchema();
                schema.Version = xmlSchemaVersion;
                schema.SourceUri  = xmlSchemaLocation;
                schema.TargetNamespace = XmlSchema.InstanceNamespace;

                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream);

                String xmlSchema = Resources.CompilerInstallationPathsSchema_1_0;
                writer.Write(xmlSchema);
                writer.Flush();

                stream.Seek(0, SeekOrigin.Begin);
                StreamReader reader = new StreamReader(stream);
                XmlReader schemaReader = XmlReader.Create(stream);
                doc.Schemas.Add(null, schemaReader);
                
                XmlDeclaration xmldecl;
                // The declaration is written with version 1.0, no encoding attribute and
                // standalone set to yes.
                xmldecl = doc.CreateXmlDeclaration(xmlVersionConfigFile, null, xmlStandalone);
                doc.AppendChild(xmldecl);

                XmlElement configNode = doc.CreateElement(rootElementName);
                
                doc.AppendChild(configNode);
                configNode.SetAttribute("xmlns:xsi",xmlSchemaNamespace);
                configNode.SetAttribute("version",xmlSchemaVersion);
                configNode.SetAttribute("schemaLocation",xmlSchemaLocation);

                foreach (CompilerInformation info in compilerInfos)
                {
                   // sanity check input to avoid problems in further work
                    DirectoryInfo dirInfo = null;
                    // Empty or whitespace paths get no DirectoryInfo. A path the constructor
                    // rejects throws, the exception is swallowed, and dirInfo stays null.
                    if(!string.IsNullOrWhiteSpace(info.Path)) {
                        try{
                            dirInfo = new DirectoryInfo(info.Path);
                        } catch(Exception){}
                    }
                    // Entries without a name, or whose directory does not exist on this machine,
                    // are dropped silently. For example, a compiler at C:\VS\VC that was later
                    // removed is not written, so it is gone after the next load.
                    if (!(String.IsNullOrEmpty(info.Name)) && (dirInfo != null) && (dirInfo.Exists))
                    {
                        string name = info.Name;
                        string version = info.Version;
                        string rootPath = info.Path;
                        string description = info.Description;
                        
                        XmlNode nodeCompiler = doc.CreateElement(nodeCompilerName);
                        XmlAttribute attrib = doc.CreateAttribute(attributeCompilerName);
                        attrib.Value = name;
                        nodeCompiler.Attributes.Append(attrib);
                        

                        // A null namespace URI gives an element in no namespace, the same as the
                        // CreateElement calls beside it.
                        XmlNode nodeVersion = doc.CreateNode(XmlNodeType.Element, nodeVersionName, null);
                        nodeVersion.InnerText = version;

                        XmlNode nodePath= doc.CreateElement(nodePathName);
                        nodePath.InnerText = rootPath;

                        XmlNode nodeDescription = doc.CreateElement(nodeDescriptionName);
                        nodeDescription.InnerText = description;

                        nodeCompiler.AppendChild(nodeVersion);
                        nodeCompiler.AppendChild(nodePath);
                        nodeCompiler.AppendChild(nodeDescription);

                        // Compiler elements go in before the DefaultCompiler element. At load,
                        // this lets the default's lookup find its compiler and take its path.
                        configNode.AppendChild(nodeCompiler);
                    }
                }                

                if (defaultCompiler != null) {
                    DirectoryInfo dirInfo = null;

                    try {
                        // A null or empty path makes the constructor throw, which is swallowed. A
                        // default loaded without a matching compiler therefore has an empty path
                        // and is not written.
                        dirInfo = new DirectoryInfo(defaultCompiler.Path);
                        } catch(Exception){}

                    if ((dirInfo != null) && (dirInfo.Exists))
                    {
                        string name = defaultCompiler.Name;
                        string version = defaultCompiler.Version;

                        // A default with the "not set" version is left out. A null Version throws
                        // here, and the catch below turns that into CanNotSaveFileException.
                        if (!version.Equals(notSettedVersion)) {
                            XmlNode defaultNode = doc.CreateElement(nodeDefaultNodeName);
                        
                            XmlNode nodeName = doc.CreateElement(nodeDefaultNameName);
                            nodeName.InnerText = name;

                            XmlNode nodeVersion = doc.CreateElement(nodeDefaultVersionName);
                            nodeVersion.InnerText = version;

                            defaultNode.AppendChild(nodeName);
                            defaultNode.AppendChild(nodeVersion);

                            configNode.AppendChild(defaultNode);
                        }
                    }
                }
                // The whole document replaces any existing file at ConfigFilename.
                doc.Save(ConfigFilename);
            } catch (Exception ex) {
                // Every failure inside the try, including a null Version above, surfaces as
                // CanNotSaveFileException with the original as inner exception.
                throw new CanNotSaveFileException(ex.Message, ex);
            }
        }


        /// <summary>
        /// Deletes the config file.
        /// </summary>
        /// <exception cref="CanNotDeleteFileException">If the Delete operation has failed.</exception>
        public void DeleteConfigFile()
        {
            try {
                // File.Delete does not throw when the file is already missing, so only real
                // failures such as access problems reach the catch.
                File.Delete(ConfigFilename);
            } catch(Exception e) {
                string message = Resources.ErrorMsgConfigFileDeleting;
                // The caller gets the resource message, not the original text, which is kept as
                // the inner exception.
                throw new CanNotDeleteFileException(message, e);
            }
        }

        /// <summary>
        /// Adds the compiler set.
        /// </summary>
        /// <param name="compilerSet">The compiler set.</param>
        public void AddCompilerSet(List<CompilerInformation> compilerSet)
        {
            bool matchfound;
            
            foreach (CompilerInformation newInfo in compilerSet)
            {
                matchfound = false;
                foreach (CompilerInformation realInfo in compilerInfos)
                {
                    // Name and version must match exactly, while paths are compared
                    // case-insensitively. Existing MSVC 9.0 at C:\VS makes a new MSVC 9.0 at c:\vs
                    // a match, but a new entry at D:\VS is added and creates a name and version
                    // duplicate. A null Path on either side throws.
                    if (String.Equals(realInfo.Name, newInfo.Name) 
                        && String.Equals(realInfo.Version, newInfo.Version)
                        && Object.Equals(realInfo.Path.ToUpperInvariant(), newInfo.Path.ToUpperInvariant()))
                    {
                        matchfound = true;
                        break;
                    }
                }
                if (!matchfound)
                {
                    // The inner loop reads compilerInfos afresh for each new entry, so duplicates
                    // inside compilerSet itself are also added only once.
                    compilerInfos.Add(newInfo);
                }
            }
        }

        /// <summary>
        /// Updates the compiler set.
        /// </summary>
        /// <param name="compilerSet">The compiler set.</param>
        public void UpdateCompilerSet(List<CompilerInformation> compilerSet)
        {
            bool somethingFound = true;
           
            foreach (CompilerInformation newInfo in compilerSet)
            {
                // somethingFound stays true until an existing entry matches, and true leads to
                // adding newInfo.
                somethingFound = true;
                foreach (CompilerInformation realInfo in compilerInfos)
                {
                    if ((String.Equals(realInfo.Name, newInfo.Name)) 
                        && (String.Equals(realInfo.Version, newInfo.Version)))
                    {
                        // Only the path is copied, and only into the first entry with the same
                        // name and version; that entry keeps its description.
                        realInfo.Path = newInfo.Path;
                        somethingFound = false;
                        break;
                    }
                }
                if (somethingFound)
                {
                    compilerInfos.Add(newInfo);
                }
            }
        }

        /// <summary>
        /// Checks if each element occurs only once.
        /// </summary>
        /// <returns></returns>
        public bool CheckDoubleOccurences()
        {            
            bool doubleItem = false;
            List<CompilerInformation> doubles = new List<CompilerInformation>();

            foreach (CompilerInformation realInfo in compilerInfos)
            {
                foreach (CompilerInformation otherInfo in compilerInfos)
                {
                    // Entries whose name and version are both empty are never compared, so several
                    // blank rows are not reported as duplicates.
                    if ((!string.IsNullOrEmpty(otherInfo.Name) || !string.IsNullOrEmpty(otherInfo.Version)))
                    {
                        // The reference check keeps an entry from matching itself, so only two
                        // distinct objects with equal name and version count.
                        if ((!doubles.Contains(otherInfo))
                            && ((object)realInfo != (object)otherInfo)
                            && (String.Equals(otherInfo.Name, realInfo.Name))
                            && (String.Equals(otherInfo.Version, realInfo.Version)))
                        {
                            doubleItem = true;
                            doubles.Add(otherInfo);
                            doubles.Add(realInfo);
                            String caption = Resources.CaptionValidateInput;
                            String message = Resources.ErrorMsgDoubleItemInTable;
                            message += "\nMultiple definition for: " + otherInfo.Name + " " + otherInfo.Version;
                            
                            MessagesHandler.Instance.ShowError(caption, message);
                            
                            // The method stops at the first duplicate, so at most one dialog is
                            // shown per call.
                            return doubleItem;
                        }
                    }
                }
            }
            // False when no duplicate exists, including when the list is empty.
            return doubleItem;
        }
        //======================================
        // Constants

        /// <summary>
        /// Entries in the ConfigFile.
        /// </summary>
        static String commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        static String configSubPath = @"torneTec/Common/Config";
        /// <summary>
        /// The default file sits in the same folder that SaveConfigFile creates from commonAppData
        /// and configSubPath.
        /// </summary>
        static String configFilename = Path.Combine(commonAppData, @"torneTec/Common/Config/CompilerInstallationPaths_1.0.xml");

        /// <summary>
        /// A default with this version is never written to the file.
        /// </summary>
        static String notSettedVersion = "not set";

        static String xmlVersionConfigFile = "1.0";
        static String xmlStandalone = "yes";

        static String xmlSchemaNamespace = "http://www.w3.org/2001/XMLSchema-instance";
        static String xmlSchemaVersion = "1.0";
        /// <summary>
        /// This value is only written into the root's schemaLocation attribute; loading validates
        /// against the schema held in resources.
        /// </summary>
        static String xmlSchemaLocation = "http://www.vendor.example/CIP_1.0_CompilerInstallationPathsSchema_1.0.xsd";

        /// <summary>
        /// Load and save share these names, so renaming one changes both the written format and
        /// what can be read back.
        /// </summary>
        static String rootElementName = "CompilerInstallationPaths";
        static String nodeCompilerName = "Compiler";
        static String attributeCompilerName = "name";
        /// <summary>
        /// These three are const because LoadConfigFile uses them as switch case labels, which must
        /// be constants.
        /// </summary>
        private const String nodeVersionName = "Version";
        private const String nodePathName = "Path";
        private const String nodeDescriptionName = "Description";

        static String nodeDefaultNodeName = "DefaultCompiler";
        /// <summary>
        /// The default's Version element has the same text as a compiler's, but it is read only
        /// inside DefaultCompiler.
        /// </summary>
        static String nodeDefaultNameName = "Name";
        static String nodeDefaultVersionName = "Version";

    }
}
