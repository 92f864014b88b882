namespace RenmeNia.Nls {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NlsWin {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RenmeNia.Nls.NlsWin", typeof(NlsWin).Assembly);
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
        
        public static string CheckTreeAllAreCheckedTT {
            get {
                return ResourceManager.GetString("CheckTreeAllAreCheckedTT", resourceCulture);
            }
        }
        
        public static string CheckTreeNoneIsCheckedMultiTT {
            get {
                return ResourceManager.GetString("CheckTreeNoneIsCheckedMultiTT", resourceCulture);
            }
        }
        
        public static string CheckTreeNoneIsCheckedSingleTT {
            get {
                return ResourceManager.GetString("CheckTreeNoneIsCheckedSingleTT", resourceCulture);
            }
        }
        
        public static string CheckTreeOneIsCheckedTT {
            get {
                return ResourceManager.GetString("CheckTreeOneIsCheckedTT", resourceCulture);
            }
        }
        
        public static string CheckTreeSomeAreCheckedTT {
            get {
                return ResourceManager.GetString("CheckTreeSomeAreCheckedTT", resourceCulture);
            }
        }
        
        public static string DoYouWantToLoginAgain {
            get {
                return ResourceManager.GetString("DoYouWantToLoginAgain", resourceCulture);
            }
        }
        
        public static string EngAbortText {
            get {
                return ResourceManager.GetString("EngAbortText", resourceCulture);
            }
        }
        
        public static string EngActNoCommands {
            get {
                return ResourceManager.GetString("EngActNoCommands", resourceCulture);
            }
        }
        
        public static string EngActionHeader {
            get {
                return ResourceManager.GetString("EngActionHeader", resourceCulture);
            }
        }
        
        public static string ExcelExportHeader {
            get {
                return ResourceManager.GetString("ExcelExportHeader", resourceCulture);
            }
        }
        
        public static string FrameworkErrorClosingWindows {
            get {
                return ResourceManager.GetString("FrameworkErrorClosingWindows", resourceCulture);
            }
        }
        
        public static string FrameworkOpenQuestion {
            get {
                return ResourceManager.GetString("FrameworkOpenQuestion", resourceCulture);
            }
        }
        
        public static string LocalOpenAskBoxHeader {
            get {
                return ResourceManager.GetString("LocalOpenAskBoxHeader", resourceCulture);
            }
        }
        
        public static string LocalOpenErrorBoxHeader {
            get {
                return ResourceManager.GetString("LocalOpenErrorBoxHeader", resourceCulture);
            }
        }
        
        public static string LocalServerIncompatible {
            get {
                return ResourceManager.GetString("LocalServerIncompatible", resourceCulture);
            }
        }
        
        public static string LocalServerUpgrade {
            get {
                return ResourceManager.GetString("LocalServerUpgrade", resourceCulture);
            }
        }
        
        public static string LocalTransformLocked {
            get {
                return ResourceManager.GetString("LocalTransformLocked", resourceCulture);
            }
        }
        
        public static string LocalTransformatorErrorBoxHeader {
            get {
                return ResourceManager.GetString("LocalTransformatorErrorBoxHeader", resourceCulture);
            }
        }
        
        public static string LoginUserLoggedInAgain {
            get {
                return ResourceManager.GetString("LoginUserLoggedInAgain", resourceCulture);
            }
        }
        
        public static string MainClosingModel {
            get {
                return ResourceManager.GetString("MainClosingModel", resourceCulture);
            }
        }
        
        public static string MainNewLocalServer {
            get {
                return ResourceManager.GetString("MainNewLocalServer", resourceCulture);
            }
        }
        
        public static string MainTitle {
            get {
                return ResourceManager.GetString("MainTitle", resourceCulture);
            }
        }
        
        public static string NoVersionRule {
            get {
                return ResourceManager.GetString("NoVersionRule", resourceCulture);
            }
        }
        
        public static string PropClearValue {
            get {
                return ResourceManager.GetString("PropClearValue", resourceCulture);
            }
        }
        
        public static string PropEditProperty {
            get {
                return ResourceManager.GetString("PropEditProperty", resourceCulture);
            }
        }
        
        public static string PropInvalidSelection {
            get {
                return ResourceManager.GetString("PropInvalidSelection", resourceCulture);
            }
        }
        
        public static string PropJumpLink {
            get {
                return ResourceManager.GetString("PropJumpLink", resourceCulture);
            }
        }
        
        public static string PropPicture {
            get {
                return ResourceManager.GetString("PropPicture", resourceCulture);
            }
        }
        
        public static string PropSelectElement {
            get {
                return ResourceManager.GetString("PropSelectElement", resourceCulture);
            }
        }
        
        public static string ReadAccessOnly {
            get {
                return ResourceManager.GetString("ReadAccessOnly", resourceCulture);
            }
        }
        
        public static string ReqTableGroupCount {
            get {
                return ResourceManager.GetString("ReqTableGroupCount", resourceCulture);
            }
        }
        
        public static string SelectedActionNotPerformedAfterRelogin {
            get {
                return ResourceManager.GetString("SelectedActionNotPerformedAfterRelogin", resourceCulture);
            }
        }
        
        public static string SpecDropLinkError {
            get {
                return ResourceManager.GetString("SpecDropLinkError", resourceCulture);
            }
        }
        
        public static string SpecNoText {
            get {
                return ResourceManager.GetString("SpecNoText", resourceCulture);
            }
        }
        
        public static string SpecOpenQuestion {
            get {
                return ResourceManager.GetString("SpecOpenQuestion", resourceCulture);
            }
        }
        
        public static string SpecParseError {
            get {
                return ResourceManager.GetString("SpecParseError", resourceCulture);
            }
        }
        
        public static string SpecSelectFile {
            get {
                return ResourceManager.GetString("SpecSelectFile", resourceCulture);
            }
        }
        
        public static string StartNetworkLogins {
            get {
                return ResourceManager.GetString("StartNetworkLogins", resourceCulture);
            }
        }
        
        public static string StartRecentLocalLogins {
            get {
                return ResourceManager.GetString("StartRecentLocalLogins", resourceCulture);
            }
        }
        
        public static string StatusAllRoles {
            get {
                return ResourceManager.GetString("StatusAllRoles", resourceCulture);
            }
        }
        
        public static string StatusAllRolesNo {
            get {
                return ResourceManager.GetString("StatusAllRolesNo", resourceCulture);
            }
        }
        
        public static string StatusAllRolesNoFooter {
            get {
                return ResourceManager.GetString("StatusAllRolesNoFooter", resourceCulture);
            }
        }
        
        public static string StatusAllRolesYes {
            get {
                return ResourceManager.GetString("StatusAllRolesYes", resourceCulture);
            }
        }
        
        public static string StatusAllRolesYesFooter {
            get {
                return ResourceManager.GetString("StatusAllRolesYesFooter", resourceCulture);
            }
        }
        
        public static string StatusCSTooltipFooter {
            get {
                return ResourceManager.GetString("StatusCSTooltipFooter", resourceCulture);
            }
        }
        
        public static string StatusCSTooltipHeader {
            get {
                return ResourceManager.GetString("StatusCSTooltipHeader", resourceCulture);
            }
        }
        
        public static string StatusCountObjectsSelected {
            get {
                return ResourceManager.GetString("StatusCountObjectsSelected", resourceCulture);
            }
        }
        
        public static string StatusLangTTDesc {
            get {
                return ResourceManager.GetString("StatusLangTTDesc", resourceCulture);
            }
        }
        
        public static string StatusLangTTDesc2 {
            get {
                return ResourceManager.GetString("StatusLangTTDesc2", resourceCulture);
            }
        }
        
        public static string StatusLangTTFooter {
            get {
                return ResourceManager.GetString("StatusLangTTFooter", resourceCulture);
            }
        }
        
        public static string StatusLangTTHeader {
            get {
                return ResourceManager.GetString("StatusLangTTHeader", resourceCulture);
            }
        }
        
        public static string StatusLockedBy0 {
            get {
                return ResourceManager.GetString("StatusLockedBy0", resourceCulture);
            }
        }
        
        public static string StatusModel {
            get {
                return ResourceManager.GetString("StatusModel", resourceCulture);
            }
        }
        
        public static string StatusNoAccess {
            get {
                return ResourceManager.GetString("StatusNoAccess", resourceCulture);
            }
        }
        
        public static string StatusRole {
            get {
                return ResourceManager.GetString("StatusRole", resourceCulture);
            }
        }
        
        public static string StatusRoleTT {
            get {
                return ResourceManager.GetString("StatusRoleTT", resourceCulture);
            }
        }
        
        public static string StatusUser {
            get {
                return ResourceManager.GetString("StatusUser", resourceCulture);
            }
        }
        
        public static string StatusUser2TT {
            get {
                return ResourceManager.GetString("StatusUser2TT", resourceCulture);
            }
        }
        
        public static string StatusUserTT {
            get {
                return ResourceManager.GetString("StatusUserTT", resourceCulture);
            }
        }
        
        public static string SubscriptionLicenseExpired {
            get {
                return ResourceManager.GetString("SubscriptionLicenseExpired", resourceCulture);
            }
        }
        
        public static string SubscriptionNoLicense {
            get {
                return ResourceManager.GetString("SubscriptionNoLicense", resourceCulture);
            }
        }
        
        public static string TheModelIsSavedTo {
            get {
                return ResourceManager.GetString("TheModelIsSavedTo", resourceCulture);
            }
        }
        
        public static string TitleCreateNewModel {
            get {
                return ResourceManager.GetString("TitleCreateNewModel", resourceCulture);
            }
        }
        
        public static string TitleSaveLocalServer {
            get {
                return ResourceManager.GetString("TitleSaveLocalServer", resourceCulture);
            }
        }
        
        public static string TitleTransformLocalServer {
            get {
                return ResourceManager.GetString("TitleTransformLocalServer", resourceCulture);
            }
        }
        
        public static string VersRepInvalid {
            get {
                return ResourceManager.GetString("VersRepInvalid", resourceCulture);
            }
        }
        
        public static string VersRepNoContent {
            get {
                return ResourceManager.GetString("VersRepNoContent", resourceCulture);
            }
        }
        
        public static string VersRepNoManagedModel {
            get {
                return ResourceManager.GetString("VersRepNoManagedModel", resourceCulture);
            }
        }
        
        public static string VersRepNoVersionName {
            get {
                return ResourceManager.GetString("VersRepNoVersionName", resourceCulture);
            }
        }
        
        public static string VersRepsInvalidHeader {
            get {
                return ResourceManager.GetString("VersRepsInvalidHeader", resourceCulture);
            }
        }
        
        public static string VersionIsStartedReadOnlyTT {
            get {
                return ResourceManager.GetString("VersionIsStartedReadOnlyTT", resourceCulture);
            }
        }
        
        public static string VersionMarkedForDeletionTT {
            get {
                return ResourceManager.GetString("VersionMarkedForDeletionTT", resourceCulture);
            }
        }
        
        public static string VersionParentNotFoundTT {
            get {
                return ResourceManager.GetString("VersionParentNotFoundTT", resourceCulture);
            }
        }
        
        public static string VersionRunsOnTT {
            get {
                return ResourceManager.GetString("VersionRunsOnTT", resourceCulture);
            }
        }
        
        public static string VersionShutdownRequiresEnvironmentRightTT {
            get {
                return ResourceManager.GetString("VersionShutdownRequiresEnvironmentRightTT", resourceCulture);
            }
        }
        
        public static string VersionWillStartReadOnlyTT {
            get {
                return ResourceManager.GetString("VersionWillStartReadOnlyTT", resourceCulture);
            }
        }
    }
}
