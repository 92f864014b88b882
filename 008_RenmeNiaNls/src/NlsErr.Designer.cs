namespace RenmeNia.Nls {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NlsErr {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RenmeNia.Nls.NlsErr", typeof(NlsErr).Assembly);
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
        
        public static string ActionExecutionFailed {
            get {
                return ResourceManager.GetString("ActionExecutionFailed", resourceCulture);
            }
        }
        
        public static string AgentIsShutdown {
            get {
                return ResourceManager.GetString("AgentIsShutdown", resourceCulture);
            }
        }
        
        public static string AgentMissingAdminPrivilege {
            get {
                return ResourceManager.GetString("AgentMissingAdminPrivilege", resourceCulture);
            }
        }
        
        public static string AgentMissingEnvironmentPrivilege {
            get {
                return ResourceManager.GetString("AgentMissingEnvironmentPrivilege", resourceCulture);
            }
        }
        
        public static string AgentMissingInUserManagement {
            get {
                return ResourceManager.GetString("AgentMissingInUserManagement", resourceCulture);
            }
        }
        
        public static string AgentWasShutdown {
            get {
                return ResourceManager.GetString("AgentWasShutdown", resourceCulture);
            }
        }
        
        public static string ApplicationFinishedWithErrcode {
            get {
                return ResourceManager.GetString("ApplicationFinishedWithErrcode", resourceCulture);
            }
        }
        
        public static string BatchMessageBoxInSilentMode {
            get {
                return ResourceManager.GetString("BatchMessageBoxInSilentMode", resourceCulture);
            }
        }
        
        public static string BusConnectionFailedHint {
            get {
                return ResourceManager.GetString("BusConnectionFailedHint", resourceCulture);
            }
        }
        
        public static string CannotAccessImageAttachment {
            get {
                return ResourceManager.GetString("CannotAccessImageAttachment", resourceCulture);
            }
        }
        
        public static string CannotFindUri {
            get {
                return ResourceManager.GetString("CannotFindUri", resourceCulture);
            }
        }
        
        public static string ConverterTypeNotSupported {
            get {
                return ResourceManager.GetString("ConverterTypeNotSupported", resourceCulture);
            }
        }
        
        public static string DemoLimitsExceeded0 {
            get {
                return ResourceManager.GetString("DemoLimitsExceeded0", resourceCulture);
            }
        }
        
        public static string DuplicateToolWindowType {
            get {
                return ResourceManager.GetString("DuplicateToolWindowType", resourceCulture);
            }
        }
        
        public static string EnvDirNotExists {
            get {
                return ResourceManager.GetString("EnvDirNotExists", resourceCulture);
            }
        }
        
        public static string EnvDoubleEntry {
            get {
                return ResourceManager.GetString("EnvDoubleEntry", resourceCulture);
            }
        }
        
        public static string ErrFindRunLabelNotExist {
            get {
                return ResourceManager.GetString("ErrFindRunLabelNotExist", resourceCulture);
            }
        }
        
        public static string ErrFindRunTextAttrMissing {
            get {
                return ResourceManager.GetString("ErrFindRunTextAttrMissing", resourceCulture);
            }
        }
        
        public static string ErrFindRunTextNotExist {
            get {
                return ResourceManager.GetString("ErrFindRunTextNotExist", resourceCulture);
            }
        }
        
        public static string ErrFindRunTypeSystemNotExist {
            get {
                return ResourceManager.GetString("ErrFindRunTypeSystemNotExist", resourceCulture);
            }
        }
        
        public static string ErrFindRunTypeSystemOptionNotExist {
            get {
                return ResourceManager.GetString("ErrFindRunTypeSystemOptionNotExist", resourceCulture);
            }
        }
        
        public static string ErrorReadingResultFileMsg {
            get {
                return ResourceManager.GetString("ErrorReadingResultFileMsg", resourceCulture);
            }
        }
        
        public static string ErrorWritingInputFileMsg {
            get {
                return ResourceManager.GetString("ErrorWritingInputFileMsg", resourceCulture);
            }
        }
        
        public static string FileAlreadyInUse {
            get {
                return ResourceManager.GetString("FileAlreadyInUse", resourceCulture);
            }
        }
        
        public static string FileInorefXmlCorrupt {
            get {
                return ResourceManager.GetString("FileInorefXmlCorrupt", resourceCulture);
            }
        }
        
        public static string FileInorefXmlNotFound {
            get {
                return ResourceManager.GetString("FileInorefXmlNotFound", resourceCulture);
            }
        }
        
        public static string FindAdvancedErrorExecutingQuery {
            get {
                return ResourceManager.GetString("FindAdvancedErrorExecutingQuery", resourceCulture);
            }
        }
        
        public static string FindAdvancedInvalidClassifiers {
            get {
                return ResourceManager.GetString("FindAdvancedInvalidClassifiers", resourceCulture);
            }
        }
        
        public static string FindAdvancedInvalidOperator {
            get {
                return ResourceManager.GetString("FindAdvancedInvalidOperator", resourceCulture);
            }
        }
        
        public static string FindAdvancedInvalidProperty {
            get {
                return ResourceManager.GetString("FindAdvancedInvalidProperty", resourceCulture);
            }
        }
        
        public static string FindAdvancedInvalidValue {
            get {
                return ResourceManager.GetString("FindAdvancedInvalidValue", resourceCulture);
            }
        }
        
        public static string FindAdvancedInvalidView {
            get {
                return ResourceManager.GetString("FindAdvancedInvalidView", resourceCulture);
            }
        }
        
        public static string FindAdvancedParserError {
            get {
                return ResourceManager.GetString("FindAdvancedParserError", resourceCulture);
            }
        }
        
        public static string FindAdvancedSyntaxError {
            get {
                return ResourceManager.GetString("FindAdvancedSyntaxError", resourceCulture);
            }
        }
        
        public static string HubNotRunning {
            get {
                return ResourceManager.GetString("HubNotRunning", resourceCulture);
            }
        }
        
        public static string HubTimeout {
            get {
                return ResourceManager.GetString("HubTimeout", resourceCulture);
            }
        }
        
        public static string InoRefParsingError {
            get {
                return ResourceManager.GetString("InoRefParsingError", resourceCulture);
            }
        }
        
        public static string InternetBrowserError {
            get {
                return ResourceManager.GetString("InternetBrowserError", resourceCulture);
            }
        }
        
        public static string InvalidCharacter {
            get {
                return ResourceManager.GetString("InvalidCharacter", resourceCulture);
            }
        }
        
        public static string InvalidEmptyName {
            get {
                return ResourceManager.GetString("InvalidEmptyName", resourceCulture);
            }
        }
        
        public static string InvalidExtension {
            get {
                return ResourceManager.GetString("InvalidExtension", resourceCulture);
            }
        }
        
        public static string InvalidFontSize {
            get {
                return ResourceManager.GetString("InvalidFontSize", resourceCulture);
            }
        }
        
        public static string InvalidHyperlink {
            get {
                return ResourceManager.GetString("InvalidHyperlink", resourceCulture);
            }
        }
        
        public static string InvalidInnoUrl {
            get {
                return ResourceManager.GetString("InvalidInnoUrl", resourceCulture);
            }
        }
        
        public static string InvalidLogin {
            get {
                return ResourceManager.GetString("InvalidLogin", resourceCulture);
            }
        }
        
        public static string InvalidNewlineInSelection {
            get {
                return ResourceManager.GetString("InvalidNewlineInSelection", resourceCulture);
            }
        }
        
        public static string InvalidParameterBlock {
            get {
                return ResourceManager.GetString("InvalidParameterBlock", resourceCulture);
            }
        }
        
        public static string JavaActiveInvalid {
            get {
                return ResourceManager.GetString("JavaActiveInvalid", resourceCulture);
            }
        }
        
        public static string JavaActiveNone {
            get {
                return ResourceManager.GetString("JavaActiveNone", resourceCulture);
            }
        }
        
        public static string JavaInoJvm {
            get {
                return ResourceManager.GetString("JavaInoJvm", resourceCulture);
            }
        }
        
        public static string JavaNoCurrentVersion {
            get {
                return ResourceManager.GetString("JavaNoCurrentVersion", resourceCulture);
            }
        }
        
        public static string JavaSourceNone {
            get {
                return ResourceManager.GetString("JavaSourceNone", resourceCulture);
            }
        }
        
        public static string JavaTip1 {
            get {
                return ResourceManager.GetString("JavaTip1", resourceCulture);
            }
        }
        
        public static string JavaTip2 {
            get {
                return ResourceManager.GetString("JavaTip2", resourceCulture);
            }
        }
        
        public static string JavaUsableNone {
            get {
                return ResourceManager.GetString("JavaUsableNone", resourceCulture);
            }
        }
        
        public static string JavaVersionsNone {
            get {
                return ResourceManager.GetString("JavaVersionsNone", resourceCulture);
            }
        }
        
        public static string JsonBraceError {
            get {
                return ResourceManager.GetString("JsonBraceError", resourceCulture);
            }
        }
        
        public static string LicenseServerNotRunning {
            get {
                return ResourceManager.GetString("LicenseServerNotRunning", resourceCulture);
            }
        }
        
        public static string LogAssemblyErrorCommandAlreadyAssigned {
            get {
                return ResourceManager.GetString("LogAssemblyErrorCommandAlreadyAssigned", resourceCulture);
            }
        }
        
        public static string LogAssemblyErrorInMethod {
            get {
                return ResourceManager.GetString("LogAssemblyErrorInMethod", resourceCulture);
            }
        }
        
        public static string LogAssemblyErrorInPropertyGetter {
            get {
                return ResourceManager.GetString("LogAssemblyErrorInPropertyGetter", resourceCulture);
            }
        }
        
        public static string LogAssemblyErrorNoCommandID {
            get {
                return ResourceManager.GetString("LogAssemblyErrorNoCommandID", resourceCulture);
            }
        }
        
        public static string LogAssemblyWarningSlowInitialisation {
            get {
                return ResourceManager.GetString("LogAssemblyWarningSlowInitialisation", resourceCulture);
            }
        }
        
        public static string LogAssemblyWarningSuppressedDeletion {
            get {
                return ResourceManager.GetString("LogAssemblyWarningSuppressedDeletion", resourceCulture);
            }
        }
        
        public static string LogAssemblyWarningSuppressedRequest {
            get {
                return ResourceManager.GetString("LogAssemblyWarningSuppressedRequest", resourceCulture);
            }
        }
        
        public static string LogFrameworkAmbiguousCommand {
            get {
                return ResourceManager.GetString("LogFrameworkAmbiguousCommand", resourceCulture);
            }
        }
        
        public static string LogFrameworkInvalidShortcut {
            get {
                return ResourceManager.GetString("LogFrameworkInvalidShortcut", resourceCulture);
            }
        }
        
        public static string LoginNoAdminInROEdition {
            get {
                return ResourceManager.GetString("LoginNoAdminInROEdition", resourceCulture);
            }
        }
        
        public static string LoginNoAdminPrivilegesMissing {
            get {
                return ResourceManager.GetString("LoginNoAdminPrivilegesMissing", resourceCulture);
            }
        }
        
        public static string LoginNoRoleInModel {
            get {
                return ResourceManager.GetString("LoginNoRoleInModel", resourceCulture);
            }
        }
        
        public static string LoginNotPossible {
            get {
                return ResourceManager.GetString("LoginNotPossible", resourceCulture);
            }
        }
        
        public static string MissingCharacters {
            get {
                return ResourceManager.GetString("MissingCharacters", resourceCulture);
            }
        }
        
        public static string ModelClosed {
            get {
                return ResourceManager.GetString("ModelClosed", resourceCulture);
            }
        }
        
        public static string ModelNotRunning {
            get {
                return ResourceManager.GetString("ModelNotRunning", resourceCulture);
            }
        }
        
        public static string NoHelpVariable {
            get {
                return ResourceManager.GetString("NoHelpVariable", resourceCulture);
            }
        }
        
        public static string NoModelLogin {
            get {
                return ResourceManager.GetString("NoModelLogin", resourceCulture);
            }
        }
        
        public static string NoValidImageData {
            get {
                return ResourceManager.GetString("NoValidImageData", resourceCulture);
            }
        }
        
        public static string OpModeEditModelWideConfMissing {
            get {
                return ResourceManager.GetString("OpModeEditModelWideConfMissing", resourceCulture);
            }
        }
        
        public static string PrivateServerOneModel {
            get {
                return ResourceManager.GetString("PrivateServerOneModel", resourceCulture);
            }
        }
        
        public static string ProgramCannotBeExecuted {
            get {
                return ResourceManager.GetString("ProgramCannotBeExecuted", resourceCulture);
            }
        }
        
        public static string QueryNotFound {
            get {
                return ResourceManager.GetString("QueryNotFound", resourceCulture);
            }
        }
        
        public static string RepositoryServerStartDemoLimitsExceeded {
            get {
                return ResourceManager.GetString("RepositoryServerStartDemoLimitsExceeded", resourceCulture);
            }
        }
        
        public static string RepositoryServerStartedWithDemoLimitsExceeded {
            get {
                return ResourceManager.GetString("RepositoryServerStartedWithDemoLimitsExceeded", resourceCulture);
            }
        }
        
        public static string RuntimeRefresh {
            get {
                return ResourceManager.GetString("RuntimeRefresh", resourceCulture);
            }
        }
        
        public static string RuntimeSelectionChanged {
            get {
                return ResourceManager.GetString("RuntimeSelectionChanged", resourceCulture);
            }
        }
        
        public static string SRV2_ERR_MSG_INVALID_ARG_PB_LOGIN_NOT_FOUND {
            get {
                return ResourceManager.GetString("SRV2_ERR_MSG_INVALID_ARG_PB_LOGIN_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string SectionCannotBeUsed0 {
            get {
                return ResourceManager.GetString("SectionCannotBeUsed0", resourceCulture);
            }
        }
        
        public static string SectionsCannotBeUsed0 {
            get {
                return ResourceManager.GetString("SectionsCannotBeUsed0", resourceCulture);
            }
        }
        
        public static string ServerAccessInCanExe {
            get {
                return ResourceManager.GetString("ServerAccessInCanExe", resourceCulture);
            }
        }
        
        public static string ServiceMissingInSystemEnvironment {
            get {
                return ResourceManager.GetString("ServiceMissingInSystemEnvironment", resourceCulture);
            }
        }
        
        public static string SpecifyAUserName {
            get {
                return ResourceManager.GetString("SpecifyAUserName", resourceCulture);
            }
        }
        
        public static string SubscriptionErrorUserhasNoExternalId {
            get {
                return ResourceManager.GetString("SubscriptionErrorUserhasNoExternalId", resourceCulture);
            }
        }
        
        public static string TimeoutExceptionText {
            get {
                return ResourceManager.GetString("TimeoutExceptionText", resourceCulture);
            }
        }
        
        public static string TranslationUnknownLanguage {
            get {
                return ResourceManager.GetString("TranslationUnknownLanguage", resourceCulture);
            }
        }
        
        public static string UserNoValueForRole {
            get {
                return ResourceManager.GetString("UserNoValueForRole", resourceCulture);
            }
        }
        
        public static string Xps2SvgError {
            get {
                return ResourceManager.GetString("Xps2SvgError", resourceCulture);
            }
        }
    }
}
