namespace RenmeNia.Nls {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NlsName {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RenmeNia.Nls.NlsName", typeof(NlsName).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string ColorBlack {
            get {
                return ResourceManager.GetString("ColorBlack", resourceCulture);
            }
        }
        
        public static string ColorBlue {
            get {
                return ResourceManager.GetString("ColorBlue", resourceCulture);
            }
        }
        
        public static string ColorCyan {
            get {
                return ResourceManager.GetString("ColorCyan", resourceCulture);
            }
        }
        
        public static string ColorDarkRed {
            get {
                return ResourceManager.GetString("ColorDarkRed", resourceCulture);
            }
        }
        
        public static string ColorGreen {
            get {
                return ResourceManager.GetString("ColorGreen", resourceCulture);
            }
        }
        
        public static string ColorLightBlue {
            get {
                return ResourceManager.GetString("ColorLightBlue", resourceCulture);
            }
        }
        
        public static string ColorLime {
            get {
                return ResourceManager.GetString("ColorLime", resourceCulture);
            }
        }
        
        public static string ColorNavy {
            get {
                return ResourceManager.GetString("ColorNavy", resourceCulture);
            }
        }
        
        public static string ColorOrange {
            get {
                return ResourceManager.GetString("ColorOrange", resourceCulture);
            }
        }
        
        public static string ColorPink {
            get {
                return ResourceManager.GetString("ColorPink", resourceCulture);
            }
        }
        
        public static string ColorPurple {
            get {
                return ResourceManager.GetString("ColorPurple", resourceCulture);
            }
        }
        
        public static string ColorRed {
            get {
                return ResourceManager.GetString("ColorRed", resourceCulture);
            }
        }
        
        public static string ColorSlate {
            get {
                return ResourceManager.GetString("ColorSlate", resourceCulture);
            }
        }
        
        public static string ColorTeal {
            get {
                return ResourceManager.GetString("ColorTeal", resourceCulture);
            }
        }
        
        public static string ColorWhite {
            get {
                return ResourceManager.GetString("ColorWhite", resourceCulture);
            }
        }
        
        public static string ColorYellow {
            get {
                return ResourceManager.GetString("ColorYellow", resourceCulture);
            }
        }
        
        public static string Command {
            get {
                return ResourceManager.GetString("Command", resourceCulture);
            }
        }
        
        public static string DummyElementDescription {
            get {
                return ResourceManager.GetString("DummyElementDescription", resourceCulture);
            }
        }
        
        public static string DummyElementName {
            get {
                return ResourceManager.GetString("DummyElementName", resourceCulture);
            }
        }
        
        public static string DummyTemplateDescription {
            get {
                return ResourceManager.GetString("DummyTemplateDescription", resourceCulture);
            }
        }
        
        public static string ElementReference {
            get {
                return ResourceManager.GetString("ElementReference", resourceCulture);
            }
        }
        
        public static string EnvVar {
            get {
                return ResourceManager.GetString("EnvVar", resourceCulture);
            }
        }
        
        public static string MdlLastLogin {
            get {
                return ResourceManager.GetString("MdlLastLogin", resourceCulture);
            }
        }
        
        public static string MdlLastRole {
            get {
                return ResourceManager.GetString("MdlLastRole", resourceCulture);
            }
        }
        
        public static string MdlModel {
            get {
                return ResourceManager.GetString("MdlModel", resourceCulture);
            }
        }
        
        public static string ModelFile {
            get {
                return ResourceManager.GetString("ModelFile", resourceCulture);
            }
        }
        
        public static string ModelFiles {
            get {
                return ResourceManager.GetString("ModelFiles", resourceCulture);
            }
        }
        
        public static string ModelLanguage0 {
            get {
                return ResourceManager.GetString("ModelLanguage0", resourceCulture);
            }
        }
        
        public static string NewLocalServerName {
            get {
                return ResourceManager.GetString("NewLocalServerName", resourceCulture);
            }
        }
        
        public static string NewQuery {
            get {
                return ResourceManager.GetString("NewQuery", resourceCulture);
            }
        }
        
        public static string NlsKVATTR_ADUsrRole_OperationModeAsString {
            get {
                return ResourceManager.GetString("NlsKVATTR_ADUsrRole_OperationModeAsString", resourceCulture);
            }
        }
        
        public static string NoSuggestions {
            get {
                return ResourceManager.GetString("NoSuggestions", resourceCulture);
            }
        }
        
        public static string RecoveryNodeName {
            get {
                return ResourceManager.GetString("RecoveryNodeName", resourceCulture);
            }
        }
        
        public static string RecoveryNodeTooltip {
            get {
                return ResourceManager.GetString("RecoveryNodeTooltip", resourceCulture);
            }
        }
        
        public static string SearchResults {
            get {
                return ResourceManager.GetString("SearchResults", resourceCulture);
            }
        }
        
        public static string StandardError {
            get {
                return ResourceManager.GetString("StandardError", resourceCulture);
            }
        }
        
        public static string StandardOutput {
            get {
                return ResourceManager.GetString("StandardOutput", resourceCulture);
            }
        }
    }
}
