namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3" +
            ".org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <stri" +
            "ng>MSVC</string>\r\n  <string>9.0</string>\r\n  <string>MSVC</string>\r\n  <string>10.0<" +
            "/string>\r\n  <string>GCC</string>\r\n  <string>3.4.5</string>\r\n  <string>GHS52</string" +
            ">\r\n  <string>5.2</string>\r\n  <string>GNU34</string>\r\n  <string>3.4</string>\r\n  <st" +
            "ring>Task25</string>\r\n  <string>2.5</string>\r\n  <string>Diab55</string>\r\n  <string" +
            ">5.5</string>\r\n  <string>Task35</string>\r\n  <string>3.5</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SupportedCompilers {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["SupportedCompilers"]));
            }
            set {
                this["SupportedCompilers"] = value;
            }
        }
    }
}
