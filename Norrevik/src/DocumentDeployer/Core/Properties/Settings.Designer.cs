namespace Norrevik.DocumentDeployer.Core.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CredentialsLogin {
            get {
                return ((string)(this["CredentialsLogin"]));
            }
            set {
                this["CredentialsLogin"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/NorrevikWebService/DatabaseEnumerationService.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string DeployerCore_Norrevik_Dbxl1_DatabaseEnumerationService {
            get {
                return ((string)(this["DeployerCore_Norrevik_Dbxl1_DatabaseEnumerationService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("HTTPS://www.services.example/NorrevikWebService/DbxlDocumentService.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string DeployerCore_Norrevik_Dbxl2_DbxlDocumentService {
            get {
                return ((string)(this["DeployerCore_Norrevik_Dbxl2_DbxlDocumentService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/NorrevikWebService/DBXLResource.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string DeployerCore_Norrevik_Dbxl3_DbxlResource {
            get {
                return ((string)(this["DeployerCore_Norrevik_Dbxl3_DbxlResource"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/NorrevikWebService/DbxlAdmin.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string DeployerCore_Norrevik_Dbxl4_AdminService {
            get {
                return ((string)(this["DeployerCore_Norrevik_Dbxl4_AdminService"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.services.example/NorrevikWebService/ADUserInfo.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string DeployerCore_Norrevik_Dbxl5_AdUserInfo {
            get {
                return ((string)(this["DeployerCore_Norrevik_Dbxl5_AdUserInfo"]));
            }
        }
    }
}
