namespace com.torratia.filetransfer.custom {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class FileTransferSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static FileTransferSettings defaultInstance = ((FileTransferSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FileTransferSettings())));
        
        public static FileTransferSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>ade</string>\r\n  <string>adp</string>\r\n  <string>app</string>\r\n  <string>asp</string>\r\n  <string>bas</string>\r\n  <string>bat</string>\r\n  <string>cer</string>\r\n  <string>chm</string>\r\n  <string>cmd</string>\r\n  <string>com</string>\r\n  <string>cpl</string>\r\n  <string>crt</string>\r\n  <string>csh</string>\r\n  <string>exe</string>\r\n  <string>fxp</string>\r\n  <string>gadget</string>\r\n  <string>hlp</string>\r\n  <string>hta</string>\r\n  <string>inf</string>\r\n  <string>ins</string>\r\n  <string>isp</string>\r\n  <string>its</string>\r\n  <string>js</string>\r\n  <string>jse</string>\r\n  <string>ksh</string>\r\n  <string>lnk</string>\r\n  <string>mad</string>\r\n  <string>maf</string>\r\n  <string>mag</string>\r\n  <string>mam</string>\r\n  <string>maq</string>\r\n  <string>mar</string>\r\n  <string>mas</string>\r\n  <string>mat</string>\r\n  <string>mau</string>\r\n  <string>mav</string>\r\n  <string>maw</string>\r\n  <string>mda</string>\r\n  <string>mdb</string>\r\n  <string>mde</string>\r\n  <string>mdt</string>\r\n  <string>mdw</string>\r\n  <string>mdz</string>\r\n  <string>msc</string>\r\n  <string>msi</string>\r\n  <string>msp</string>\r\n  <string>mst</string>\r\n  <string>ops</string>\r\n  <string>pcd</string>\r\n  <string>pif</string>\r\n  <string>prf</string>\r\n  <string>prg</string>\r\n  <string>pst</string>\r\n  <string>reg</string>\r\n  <string>scf</string>\r\n  <string>scr</string>\r\n  <string>sct</string>\r\n  <string>shb</string>\r\n  <string>shs</string>\r\n  <string>tmp</string>\r\n  <string>url</string>\r\n  <string>vb</string>\r\n  <string>vbe</string>\r\n  <string>vbs</string>\r\n  <string>vsmacros</string>\r\n  <string>vss</string>\r\n  <string>vst</string>\r\n  <string>vsw</string>\r\n  <string>ws</string>\r\n  <string>wsc</string>\r\n  <string>wsf</string>\r\n  <string>wsh</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection BlockedExtensionTypes {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["BlockedExtensionTypes"]));
            }
        }
    }
}
