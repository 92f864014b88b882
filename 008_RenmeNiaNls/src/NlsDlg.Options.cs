#pragma warning disable 1591

namespace RenmeNia.Nls {
    
    
    public partial class NlsDlg {
        
        /// <summary>
        /// Each key literal matches its property name exactly. The lookup uses the literal, not the
        /// property name. Renaming a property therefore keeps it reading the same entry, while
        /// editing the literal points it at a different one. A key with no matching entry is not
        /// handled here, so whatever GetString does in that case reaches the caller unchanged.
        /// </summary>
        public static string OptDocuIncludeSubpackages {
            get {
                return ResourceManager.GetString("OptDocuIncludeSubpackages", resourceCulture);
            }
        }
        
        /// <summary>
        /// Many keys come in pairs where the second name adds TT to the first, as here. The two are
        /// independent lookups, and neither getter reads the other, so adding or removing one half
        /// of a pair leaves the other working.
        /// </summary>
        public static string OptDocuIncludeSubpackagesTT {
            get {
                return ResourceManager.GetString("OptDocuIncludeSubpackagesTT", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptDocuTab and OptDocuTitle share a Tab/Title naming pattern that recurs later for the
        /// Info, Mouse, Plugin, Resources and Text keys. Each of these is its own key with its own
        /// entry.
        /// </summary>
        public static string OptDocuTab {
            get {
                return ResourceManager.GetString("OptDocuTab", resourceCulture);
            }
        }
        
        public static string OptDocuTitle {
            get {
                return ResourceManager.GetString("OptDocuTitle", resourceCulture);
            }
        }
        
        public static string OptEditDeclaration {
            get {
                return ResourceManager.GetString("OptEditDeclaration", resourceCulture);
            }
        }
        
        public static string OptEditDeclarationTT {
            get {
                return ResourceManager.GetString("OptEditDeclarationTT", resourceCulture);
            }
        }
        
        public static string OptEnvTabText {
            get {
                return ResourceManager.GetString("OptEnvTabText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Members are listed in alphabetical order of their names, ignoring case. That is why
        /// OptERNotation comes after OptEnvTabText (n before r) and before OptExclusiveExpander (r
        /// before x). A new getter can be placed by the same rule.
        /// </summary>
        public static string OptERNotation {
            get {
                return ResourceManager.GetString("OptERNotation", resourceCulture);
            }
        }
        
        public static string OptERNotationTT {
            get {
                return ResourceManager.GetString("OptERNotationTT", resourceCulture);
            }
        }
        
        public static string OptExclusiveExpander {
            get {
                return ResourceManager.GetString("OptExclusiveExpander", resourceCulture);
            }
        }
        
        public static string OptExclusiveExpanderTT {
            get {
                return ResourceManager.GetString("OptExclusiveExpanderTT", resourceCulture);
            }
        }
        
        public static string OptFormTextFont {
            get {
                return ResourceManager.GetString("OptFormTextFont", resourceCulture);
            }
        }
        
        public static string OptFormTextFontTT {
            get {
                return ResourceManager.GetString("OptFormTextFontTT", resourceCulture);
            }
        }
        
        public static string OptFormTextSize {
            get {
                return ResourceManager.GetString("OptFormTextSize", resourceCulture);
            }
        }
        
        public static string OptFormTextSizeTT {
            get {
                return ResourceManager.GetString("OptFormTextSizeTT", resourceCulture);
            }
        }
        
        /// <summary>
        /// None of the OptHdr keys has a TT partner, unlike most of the option keys around them.
        /// </summary>
        public static string OptHdrActivation {
            get {
                return ResourceManager.GetString("OptHdrActivation", resourceCulture);
            }
        }
        
        public static string OptHdrClipboard {
            get {
                return ResourceManager.GetString("OptHdrClipboard", resourceCulture);
            }
        }
        
        public static string OptHdrDescription {
            get {
                return ResourceManager.GetString("OptHdrDescription", resourceCulture);
            }
        }
        
        public static string OptHdrERM {
            get {
                return ResourceManager.GetString("OptHdrERM", resourceCulture);
            }
        }
        
        public static string OptHdrFonts {
            get {
                return ResourceManager.GetString("OptHdrFonts", resourceCulture);
            }
        }
        
        public static string OptHdrGeneral {
            get {
                return ResourceManager.GetString("OptHdrGeneral", resourceCulture);
            }
        }
        
        public static string OptHdrOptions {
            get {
                return ResourceManager.GetString("OptHdrOptions", resourceCulture);
            }
        }
        
        public static string OptHdrScope {
            get {
                return ResourceManager.GetString("OptHdrScope", resourceCulture);
            }
        }
        
        public static string OptHdrSpecification {
            get {
                return ResourceManager.GetString("OptHdrSpecification", resourceCulture);
            }
        }
        
        public static string OptHeaderAdorner {
            get {
                return ResourceManager.GetString("OptHeaderAdorner", resourceCulture);
            }
        }
        
        public static string OptHeaderAdornerTT {
            get {
                return ResourceManager.GetString("OptHeaderAdornerTT", resourceCulture);
            }
        }
        
        public static string OptImplicitOpenUnlocked {
            get {
                return ResourceManager.GetString("OptImplicitOpenUnlocked", resourceCulture);
            }
        }
        
        public static string OptImplicitOpenUnlockedTT {
            get {
                return ResourceManager.GetString("OptImplicitOpenUnlockedTT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OptInfo run is the largest group of keys. Like every getter here, each one returns
        /// the stored text as is. Any placeholders or formatting inside an entry are left for the
        /// reading code to fill in.
        /// </summary>
        public static string OptInfoAssemblies {
            get {
                return ResourceManager.GetString("OptInfoAssemblies", resourceCulture);
            }
        }
        
        public static string OptInfoChangesets {
            get {
                return ResourceManager.GetString("OptInfoChangesets", resourceCulture);
            }
        }
        
        public static string OptInfoCopyInfoToClipboard {
            get {
                return ResourceManager.GetString("OptInfoCopyInfoToClipboard", resourceCulture);
            }
        }
        
        public static string OptInfoCopyInfoToClipboardTT {
            get {
                return ResourceManager.GetString("OptInfoCopyInfoToClipboardTT", resourceCulture);
            }
        }
        
        public static string OptInfoCopyright {
            get {
                return ResourceManager.GetString("OptInfoCopyright", resourceCulture);
            }
        }
        
        public static string OptInfoCPU {
            get {
                return ResourceManager.GetString("OptInfoCPU", resourceCulture);
            }
        }
        
        public static string OptInfoDomain {
            get {
                return ResourceManager.GetString("OptInfoDomain", resourceCulture);
            }
        }
        
        public static string OptInfoEdition {
            get {
                return ResourceManager.GetString("OptInfoEdition", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptInfoEditionDemo and OptInfoEditionEnterprise are separate keys beside OptInfoEdition.
        /// Because the getters take no arguments, the choice of which one to show is made where
        /// they are read, not here.
        /// </summary>
        public static string OptInfoEditionDemo {
            get {
                return ResourceManager.GetString("OptInfoEditionDemo", resourceCulture);
            }
        }
        
        public static string OptInfoEditionEnterprise {
            get {
                return ResourceManager.GetString("OptInfoEditionEnterprise", resourceCulture);
            }
        }
        
        public static string OptInfoEnvVars {
            get {
                return ResourceManager.GetString("OptInfoEnvVars", resourceCulture);
            }
        }
        
        public static string OptInfoEventViewer {
            get {
                return ResourceManager.GetString("OptInfoEventViewer", resourceCulture);
            }
        }
        
        public static string OptInfoFreeRAM {
            get {
                return ResourceManager.GetString("OptInfoFreeRAM", resourceCulture);
            }
        }
        
        public static string OptInfoGraphicsCard {
            get {
                return ResourceManager.GetString("OptInfoGraphicsCard", resourceCulture);
            }
        }
        
        public static string OptInfoGraphicsDriver {
            get {
                return ResourceManager.GetString("OptInfoGraphicsDriver", resourceCulture);
            }
        }
        
        public static string OptInfoGraphicsRAM {
            get {
                return ResourceManager.GetString("OptInfoGraphicsRAM", resourceCulture);
            }
        }
        
        public static string OptInfoHardware {
            get {
                return ResourceManager.GetString("OptInfoHardware", resourceCulture);
            }
        }
        
        public static string OptInfoHostId {
            get {
                return ResourceManager.GetString("OptInfoHostId", resourceCulture);
            }
        }
        
        public static string OptInfoInoVersion {
            get {
                return ResourceManager.GetString("OptInfoInoVersion", resourceCulture);
            }
        }
        
        public static string OptInfoJava {
            get {
                return ResourceManager.GetString("OptInfoJava", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptInfoJava32 and OptInfoJava64 come before OptInfoJavaActive because digits sort ahead
        /// of letters in the ordering this list follows.
        /// </summary>
        public static string OptInfoJava32 {
            get {
                return ResourceManager.GetString("OptInfoJava32", resourceCulture);
            }
        }
        
        public static string OptInfoJava64 {
            get {
                return ResourceManager.GetString("OptInfoJava64", resourceCulture);
            }
        }
        
        public static string OptInfoJavaActive {
            get {
                return ResourceManager.GetString("OptInfoJavaActive", resourceCulture);
            }
        }
        
        public static string OptInfoJavaHome {
            get {
                return ResourceManager.GetString("OptInfoJavaHome", resourceCulture);
            }
        }
        
        public static string OptInfoJavaSource {
            get {
                return ResourceManager.GetString("OptInfoJavaSource", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three OptInfoJavaSource variants each read a key of their own. No getter here
        /// substitutes OptInfoJavaSource when a variant's own entry is absent.
        /// </summary>
        public static string OptInfoJavaSourceEnvVar {
            get {
                return ResourceManager.GetString("OptInfoJavaSourceEnvVar", resourceCulture);
            }
        }
        
        public static string OptInfoJavaSourceIni {
            get {
                return ResourceManager.GetString("OptInfoJavaSourceIni", resourceCulture);
            }
        }
        
        public static string OptInfoJavaSourceReg {
            get {
                return ResourceManager.GetString("OptInfoJavaSourceReg", resourceCulture);
            }
        }
        
        public static string OptInfoJavaUsable {
            get {
                return ResourceManager.GetString("OptInfoJavaUsable", resourceCulture);
            }
        }
        
        public static string OptInfoJavaVersions {
            get {
                return ResourceManager.GetString("OptInfoJavaVersions", resourceCulture);
            }
        }
        
        public static string OptInfoJvmDll {
            get {
                return ResourceManager.GetString("OptInfoJvmDll", resourceCulture);
            }
        }
        
        public static string OptInfoLicense {
            get {
                return ResourceManager.GetString("OptInfoLicense", resourceCulture);
            }
        }
        
        public static string OptInfoLicensee {
            get {
                return ResourceManager.GetString("OptInfoLicensee", resourceCulture);
            }
        }
        
        public static string OptInfoModelContent {
            get {
                return ResourceManager.GetString("OptInfoModelContent", resourceCulture);
            }
        }
        
        public static string OptInfoMoreInfo {
            get {
                return ResourceManager.GetString("OptInfoMoreInfo", resourceCulture);
            }
        }
        
        public static string OptInfoPlugins {
            get {
                return ResourceManager.GetString("OptInfoPlugins", resourceCulture);
            }
        }
        
        public static string OptInfoPrivileges {
            get {
                return ResourceManager.GetString("OptInfoPrivileges", resourceCulture);
            }
        }
        
        public static string OptInfoPrivilegesForAdmin {
            get {
                return ResourceManager.GetString("OptInfoPrivilegesForAdmin", resourceCulture);
            }
        }
        
        public static string OptInfoPrivilegesForGuest {
            get {
                return ResourceManager.GetString("OptInfoPrivilegesForGuest", resourceCulture);
            }
        }
        
        public static string OptInfoPrivilegesForRole {
            get {
                return ResourceManager.GetString("OptInfoPrivilegesForRole", resourceCulture);
            }
        }
        
        public static string OptInfoRAM {
            get {
                return ResourceManager.GetString("OptInfoRAM", resourceCulture);
            }
        }
        
        public static string OptInfoRendering {
            get {
                return ResourceManager.GetString("OptInfoRendering", resourceCulture);
            }
        }
        
        public static string OptInfoResolution {
            get {
                return ResourceManager.GetString("OptInfoResolution", resourceCulture);
            }
        }
        
        public static string OptInfoSearches {
            get {
                return ResourceManager.GetString("OptInfoSearches", resourceCulture);
            }
        }
        
        public static string OptInfoSerialNumber {
            get {
                return ResourceManager.GetString("OptInfoSerialNumber", resourceCulture);
            }
        }
        
        public static string OptInfoSupportMsgBody {
            get {
                return ResourceManager.GetString("OptInfoSupportMsgBody", resourceCulture);
            }
        }
        
        public static string OptInfoSupportMsgContact {
            get {
                return ResourceManager.GetString("OptInfoSupportMsgContact", resourceCulture);
            }
        }
        
        public static string OptInfoSystem {
            get {
                return ResourceManager.GetString("OptInfoSystem", resourceCulture);
            }
        }
        
        public static string OptInfoSystemLogin {
            get {
                return ResourceManager.GetString("OptInfoSystemLogin", resourceCulture);
            }
        }
        
        public static string OptInfoTab {
            get {
                return ResourceManager.GetString("OptInfoTab", resourceCulture);
            }
        }
        
        public static string OptInfoTitle {
            get {
                return ResourceManager.GetString("OptInfoTitle", resourceCulture);
            }
        }
        
        public static string OptInfoTitleI4BA {
            get {
                return ResourceManager.GetString("OptInfoTitleI4BA", resourceCulture);
            }
        }
        
        public static string OptInfoUser {
            get {
                return ResourceManager.GetString("OptInfoUser", resourceCulture);
            }
        }
        
        public static string OptInfoUserAccount {
            get {
                return ResourceManager.GetString("OptInfoUserAccount", resourceCulture);
            }
        }
        
        public static string OptInfoUserAccountLabel {
            get {
                return ResourceManager.GetString("OptInfoUserAccountLabel", resourceCulture);
            }
        }
        
        public static string OptInfoUserNoAccountLabel {
            get {
                return ResourceManager.GetString("OptInfoUserNoAccountLabel", resourceCulture);
            }
        }
        
        public static string OptInfoUserNoPwdLabel {
            get {
                return ResourceManager.GetString("OptInfoUserNoPwdLabel", resourceCulture);
            }
        }
        
        public static string OptInfoValidUntil {
            get {
                return ResourceManager.GetString("OptInfoValidUntil", resourceCulture);
            }
        }
        
        public static string OptInfoWindowsPlatform {
            get {
                return ResourceManager.GetString("OptInfoWindowsPlatform", resourceCulture);
            }
        }
        
        public static string OptInfoWindowsRevision {
            get {
                return ResourceManager.GetString("OptInfoWindowsRevision", resourceCulture);
            }
        }
        
        public static string OptInfoWindowsVersion {
            get {
                return ResourceManager.GetString("OptInfoWindowsVersion", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptionAddVersion, OptionalHint and OptionNewModel fit into the same case-insensitive
        /// order. OptionAddVersion comes before OptionalHint because "optionad" sorts before
        /// "optional". OptionalHint comes before OptionNewModel because a sorts before n.
        /// </summary>
        public static string OptionAddVersion {
            get {
                return ResourceManager.GetString("OptionAddVersion", resourceCulture);
            }
        }
        
        public static string OptionalHint {
            get {
                return ResourceManager.GetString("OptionalHint", resourceCulture);
            }
        }
        
        public static string OptionNewModel {
            get {
                return ResourceManager.GetString("OptionNewModel", resourceCulture);
            }
        }
        
        public static string OptLinksAcrossAllVersions {
            get {
                return ResourceManager.GetString("OptLinksAcrossAllVersions", resourceCulture);
            }
        }
        
        public static string OptLinksAcrossAllVersionsTT {
            get {
                return ResourceManager.GetString("OptLinksAcrossAllVersionsTT", resourceCulture);
            }
        }
        
        public static string OptLogState {
            get {
                return ResourceManager.GetString("OptLogState", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptLogStateTTdisabled and OptLogStateTTenabled are two separate hint keys for
        /// OptLogState, and no plain OptLogStateTT key exists. The choice between them is made by
        /// the code that reads them.
        /// </summary>
        public static string OptLogStateTTdisabled {
            get {
                return ResourceManager.GetString("OptLogStateTTdisabled", resourceCulture);
            }
        }
        
        public static string OptLogStateTTenabled {
            get {
                return ResourceManager.GetString("OptLogStateTTenabled", resourceCulture);
            }
        }
        
        public static string OptManageTabText {
            get {
                return ResourceManager.GetString("OptManageTabText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OptMouseCarouselRelshipWizard family has a base key, a TT key and variant keys for
        /// Additional, Group, None and Only. Group is the only variant without a TT partner in this
        /// list.
        /// </summary>
        public static string OptMouseCarouselRelshipWizard {
            get {
                return ResourceManager.GetString("OptMouseCarouselRelshipWizard", resourceCulture);
            }
        }
        
        public static string OptMouseCarouselRelshipWizardAdditional {
            get {
                return ResourceManager.GetString("OptMouseCarouselRelshipWizardAdditional", resourceCulture);
            }
        }
        
        public static string OptMouseCarouselRelshipWizardAdditionalTT {
            get {
                return ResourceManager.GetString("OptMouseCarouselRelshipWizardAdditionalTT", resourceCulture);
            }
        }
        
        public static string OptMouseCarouselRelshipWizardGroup {
            get {
                return ResourceManager.GetString("OptMouseCarouselRelshipWizardGroup", resourceCulture);
            }
        }
        
        public static string OptMouseCarouselRelshipWizardNone {
            get {
                return ResourceManager.GetString("OptMouseCarouselRelshipWizardNone", resourceCulture);
            }
        }
        
        public static string OptMouseCarouselRelshipWizardNoneTT {
            get {
                return ResourceManager.GetString("OptMouseCarouselRelshipWizardNoneTT", resourceCulture);
            }
        }
        
        public static string OptMouseCarouselRelshipWizardOnly {
            get {
                return ResourceManager.GetString("OptMouseCarouselRelshipWizardOnly", resourceCulture);
            }
        }
        
        public static string OptMouseCarouselRelshipWizardOnlyTT {
            get {
                return ResourceManager.GetString("OptMouseCarouselRelshipWizardOnlyTT", resourceCulture);
            }
        }
        
        public static string OptMouseCarouselRelshipWizardTT {
            get {
                return ResourceManager.GetString("OptMouseCarouselRelshipWizardTT", resourceCulture);
            }
        }
        
        public static string OptMouseDragEffect {
            get {
                return ResourceManager.GetString("OptMouseDragEffect", resourceCulture);
            }
        }
        
        /// <summary>
        /// The numbered drag and wheel keys each pair a base entry with a Desc entry, for 1 and 2.
        /// A third variant would need both new getters and resource entries under exactly those
        /// keys.
        /// </summary>
        public static string OptMouseDragEffect1 {
            get {
                return ResourceManager.GetString("OptMouseDragEffect1", resourceCulture);
            }
        }
        
        public static string OptMouseDragEffect1Desc {
            get {
                return ResourceManager.GetString("OptMouseDragEffect1Desc", resourceCulture);
            }
        }
        
        public static string OptMouseDragEffect2 {
            get {
                return ResourceManager.GetString("OptMouseDragEffect2", resourceCulture);
            }
        }
        
        public static string OptMouseDragEffect2Desc {
            get {
                return ResourceManager.GetString("OptMouseDragEffect2Desc", resourceCulture);
            }
        }
        
        public static string OptMouseSupportSpaceMouse {
            get {
                return ResourceManager.GetString("OptMouseSupportSpaceMouse", resourceCulture);
            }
        }
        
        public static string OptMouseSupportSpaceMouseTT {
            get {
                return ResourceManager.GetString("OptMouseSupportSpaceMouseTT", resourceCulture);
            }
        }
        
        public static string OptMouseTab {
            get {
                return ResourceManager.GetString("OptMouseTab", resourceCulture);
            }
        }
        
        public static string OptMouseTitle {
            get {
                return ResourceManager.GetString("OptMouseTitle", resourceCulture);
            }
        }
        
        public static string OptMouseWheelEffect {
            get {
                return ResourceManager.GetString("OptMouseWheelEffect", resourceCulture);
            }
        }
        
        public static string OptMouseWheelEffect1 {
            get {
                return ResourceManager.GetString("OptMouseWheelEffect1", resourceCulture);
            }
        }
        
        public static string OptMouseWheelEffect1Desc {
            get {
                return ResourceManager.GetString("OptMouseWheelEffect1Desc", resourceCulture);
            }
        }
        
        public static string OptMouseWheelEffect2 {
            get {
                return ResourceManager.GetString("OptMouseWheelEffect2", resourceCulture);
            }
        }
        
        public static string OptMouseWheelEffect2Desc {
            get {
                return ResourceManager.GetString("OptMouseWheelEffect2Desc", resourceCulture);
            }
        }
        
        public static string OptMsgCmdAlreadyInQAT {
            get {
                return ResourceManager.GetString("OptMsgCmdAlreadyInQAT", resourceCulture);
            }
        }
        
        public static string OptOwnF3Group {
            get {
                return ResourceManager.GetString("OptOwnF3Group", resourceCulture);
            }
        }
        
        public static string OptOwnF3GroupTT {
            get {
                return ResourceManager.GetString("OptOwnF3GroupTT", resourceCulture);
            }
        }
        
        public static string OptPageWidth {
            get {
                return ResourceManager.GetString("OptPageWidth", resourceCulture);
            }
        }
        
        public static string OptPageWidthTT {
            get {
                return ResourceManager.GetString("OptPageWidthTT", resourceCulture);
            }
        }
        
        public static string OptParagraphSpacing {
            get {
                return ResourceManager.GetString("OptParagraphSpacing", resourceCulture);
            }
        }
        
        public static string OptParagraphSpacingTT {
            get {
                return ResourceManager.GetString("OptParagraphSpacingTT", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptPlainTextFont and OptPlainTextSize have no TT partners, unlike OptFormTextFont and
        /// OptFormTextSize above. A hint for them would need new keys and new getters.
        /// </summary>
        public static string OptPlainTextFont {
            get {
                return ResourceManager.GetString("OptPlainTextFont", resourceCulture);
            }
        }
        
        public static string OptPlainTextSize {
            get {
                return ResourceManager.GetString("OptPlainTextSize", resourceCulture);
            }
        }
        
        public static string OptPluginActivated {
            get {
                return ResourceManager.GetString("OptPluginActivated", resourceCulture);
            }
        }
        
        public static string OptPluginAfterRestarting {
            get {
                return ResourceManager.GetString("OptPluginAfterRestarting", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptPluginAskForChildActivation1 and OptPluginAskForParentDeactivation1 are entries
        /// separate from the unnumbered keys they follow. Each getter reads only its own key.
        /// </summary>
        public static string OptPluginAskForChildActivation {
            get {
                return ResourceManager.GetString("OptPluginAskForChildActivation", resourceCulture);
            }
        }
        
        public static string OptPluginAskForChildActivation1 {
            get {
                return ResourceManager.GetString("OptPluginAskForChildActivation1", resourceCulture);
            }
        }
        
        public static string OptPluginAskForParentDeactivation {
            get {
                return ResourceManager.GetString("OptPluginAskForParentDeactivation", resourceCulture);
            }
        }
        
        public static string OptPluginAskForParentDeactivation1 {
            get {
                return ResourceManager.GetString("OptPluginAskForParentDeactivation1", resourceCulture);
            }
        }
        
        public static string OptPluginDefaultDescription {
            get {
                return ResourceManager.GetString("OptPluginDefaultDescription", resourceCulture);
            }
        }
        
        public static string OptPluginLoaded {
            get {
                return ResourceManager.GetString("OptPluginLoaded", resourceCulture);
            }
        }
        
        public static string OptPluginNoDeactivation {
            get {
                return ResourceManager.GetString("OptPluginNoDeactivation", resourceCulture);
            }
        }
        
        public static string OptPluginNoDeactivationParent {
            get {
                return ResourceManager.GetString("OptPluginNoDeactivationParent", resourceCulture);
            }
        }
        
        public static string OptPluginScopeAllModels {
            get {
                return ResourceManager.GetString("OptPluginScopeAllModels", resourceCulture);
            }
        }
        
        public static string OptPluginScopeModel {
            get {
                return ResourceManager.GetString("OptPluginScopeModel", resourceCulture);
            }
        }
        
        public static string OptPluginTab {
            get {
                return ResourceManager.GetString("OptPluginTab", resourceCulture);
            }
        }
        
        public static string OptPluginThisSession {
            get {
                return ResourceManager.GetString("OptPluginThisSession", resourceCulture);
            }
        }
        
        public static string OptPluginTitle {
            get {
                return ResourceManager.GetString("OptPluginTitle", resourceCulture);
            }
        }
        
        public static string OptReadOnlyProperties {
            get {
                return ResourceManager.GetString("OptReadOnlyProperties", resourceCulture);
            }
        }
        
        public static string OptReadOnlyPropertiesTT {
            get {
                return ResourceManager.GetString("OptReadOnlyPropertiesTT", resourceCulture);
            }
        }
        
        public static string OptRemoveToLeft {
            get {
                return ResourceManager.GetString("OptRemoveToLeft", resourceCulture);
            }
        }
        
        public static string OptResourcesCheckInoProtocol {
            get {
                return ResourceManager.GetString("OptResourcesCheckInoProtocol", resourceCulture);
            }
        }
        
        public static string OptResourcesContactButton {
            get {
                return ResourceManager.GetString("OptResourcesContactButton", resourceCulture);
            }
        }
        
        public static string OptResourcesContactDescription {
            get {
                return ResourceManager.GetString("OptResourcesContactDescription", resourceCulture);
            }
        }
        
        public static string OptResourcesContactHeader {
            get {
                return ResourceManager.GetString("OptResourcesContactHeader", resourceCulture);
            }
        }
        
        public static string OptResourcesCustomIcons {
            get {
                return ResourceManager.GetString("OptResourcesCustomIcons", resourceCulture);
            }
        }
        
        public static string OptResourcesDirectory {
            get {
                return ResourceManager.GetString("OptResourcesDirectory", resourceCulture);
            }
        }
        
        public static string OptResourcesDirectoryTT {
            get {
                return ResourceManager.GetString("OptResourcesDirectoryTT", resourceCulture);
            }
        }
        
        public static string OptResourcesInfoButton {
            get {
                return ResourceManager.GetString("OptResourcesInfoButton", resourceCulture);
            }
        }
        
        public static string OptResourcesInfoHeader {
            get {
                return ResourceManager.GetString("OptResourcesInfoHeader", resourceCulture);
            }
        }
        
        public static string OptResourcesInoProtocolHeader {
            get {
                return ResourceManager.GetString("OptResourcesInoProtocolHeader", resourceCulture);
            }
        }
        
        public static string OptResourcesInoProtocolNotRegisterd {
            get {
                return ResourceManager.GetString("OptResourcesInoProtocolNotRegisterd", resourceCulture);
            }
        }
        
        public static string OptResourcesInoProtocolRegisterd {
            get {
                return ResourceManager.GetString("OptResourcesInoProtocolRegisterd", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing digit in OptResourcesMsgNoSuchDirectory0 is part of the key itself. The
        /// getter passes the whole literal unchanged and does no formatting of the text it returns.
        /// </summary>
        public static string OptResourcesMsgNoSuchDirectory0 {
            get {
                return ResourceManager.GetString("OptResourcesMsgNoSuchDirectory0", resourceCulture);
            }
        }
        
        public static string OptResourcesNoOfflineHelp {
            get {
                return ResourceManager.GetString("OptResourcesNoOfflineHelp", resourceCulture);
            }
        }
        
        public static string OptResourcesOfflineHelp {
            get {
                return ResourceManager.GetString("OptResourcesOfflineHelp", resourceCulture);
            }
        }
        
        public static string OptResourcesOnlineHelp {
            get {
                return ResourceManager.GetString("OptResourcesOnlineHelp", resourceCulture);
            }
        }
        
        public static string OptResourcesOnlineHelpHint {
            get {
                return ResourceManager.GetString("OptResourcesOnlineHelpHint", resourceCulture);
            }
        }
        
        public static string OptResourcesServicesButton {
            get {
                return ResourceManager.GetString("OptResourcesServicesButton", resourceCulture);
            }
        }
        
        public static string OptResourcesServicesDescription {
            get {
                return ResourceManager.GetString("OptResourcesServicesDescription", resourceCulture);
            }
        }
        
        public static string OptResourcesServicesHeader {
            get {
                return ResourceManager.GetString("OptResourcesServicesHeader", resourceCulture);
            }
        }
        
        public static string OptResourcesShowStartPageCheckbox {
            get {
                return ResourceManager.GetString("OptResourcesShowStartPageCheckbox", resourceCulture);
            }
        }
        
        public static string OptResourcesStartPageChangedBody {
            get {
                return ResourceManager.GetString("OptResourcesStartPageChangedBody", resourceCulture);
            }
        }
        
        public static string OptResourcesStartPageChangedTitle {
            get {
                return ResourceManager.GetString("OptResourcesStartPageChangedTitle", resourceCulture);
            }
        }
        
        public static string OptResourcesStartPageHeader {
            get {
                return ResourceManager.GetString("OptResourcesStartPageHeader", resourceCulture);
            }
        }
        
        public static string OptResourcesStartPageLabel {
            get {
                return ResourceManager.GetString("OptResourcesStartPageLabel", resourceCulture);
            }
        }
        
        public static string OptResourcesStartPageTT {
            get {
                return ResourceManager.GetString("OptResourcesStartPageTT", resourceCulture);
            }
        }
        
        public static string OptResourcesStartPageURLHint {
            get {
                return ResourceManager.GetString("OptResourcesStartPageURLHint", resourceCulture);
            }
        }
        
        public static string OptResourcesTab {
            get {
                return ResourceManager.GetString("OptResourcesTab", resourceCulture);
            }
        }
        
        public static string OptResourcesTitle {
            get {
                return ResourceManager.GetString("OptResourcesTitle", resourceCulture);
            }
        }
        
        public static string OptResourcesWebProxyHeader {
            get {
                return ResourceManager.GetString("OptResourcesWebProxyHeader", resourceCulture);
            }
        }
        
        public static string OptResourcesWebProxyHint {
            get {
                return ResourceManager.GetString("OptResourcesWebProxyHint", resourceCulture);
            }
        }
        
        public static string OptResourcesWebProxyLabel {
            get {
                return ResourceManager.GetString("OptResourcesWebProxyLabel", resourceCulture);
            }
        }
        
        public static string OptResourcesWebProxyTT {
            get {
                return ResourceManager.GetString("OptResourcesWebProxyTT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OptROProps keys sort after the OptResources keys because case is ignored: RO is
        /// compared as ro, and e comes before o. OptROPropsOff is the only key in this group
        /// without a TT partner.
        /// </summary>
        public static string OptROPropsApplication {
            get {
                return ResourceManager.GetString("OptROPropsApplication", resourceCulture);
            }
        }
        
        public static string OptROPropsApplicationTT {
            get {
                return ResourceManager.GetString("OptROPropsApplicationTT", resourceCulture);
            }
        }
        
        public static string OptROPropsManual {
            get {
                return ResourceManager.GetString("OptROPropsManual", resourceCulture);
            }
        }
        
        public static string OptROPropsManualTT {
            get {
                return ResourceManager.GetString("OptROPropsManualTT", resourceCulture);
            }
        }
        
        public static string OptROPropsOff {
            get {
                return ResourceManager.GetString("OptROPropsOff", resourceCulture);
            }
        }
        
        public static string OptROPropsWindow {
            get {
                return ResourceManager.GetString("OptROPropsWindow", resourceCulture);
            }
        }
        
        public static string OptROPropsWindowTT {
            get {
                return ResourceManager.GetString("OptROPropsWindowTT", resourceCulture);
            }
        }
        
        public static string OptSelectFirstTableRow {
            get {
                return ResourceManager.GetString("OptSelectFirstTableRow", resourceCulture);
            }
        }
        
        public static string OptSelectFirstTableRowTT {
            get {
                return ResourceManager.GetString("OptSelectFirstTableRowTT", resourceCulture);
            }
        }
        
        public static string OptSermEdgeStyle {
            get {
                return ResourceManager.GetString("OptSermEdgeStyle", resourceCulture);
            }
        }
        
        public static string OptSermEdgeStyleTT {
            get {
                return ResourceManager.GetString("OptSermEdgeStyleTT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four OptSettingsForManagedModels keys (Combined, Header, Separate and Text) have no
        /// TT partners.
        /// </summary>
        public static string OptSettingsForManagedModelsCombined {
            get {
                return ResourceManager.GetString("OptSettingsForManagedModelsCombined", resourceCulture);
            }
        }
        
        public static string OptSettingsForManagedModelsHeader {
            get {
                return ResourceManager.GetString("OptSettingsForManagedModelsHeader", resourceCulture);
            }
        }
        
        public static string OptSettingsForManagedModelsSeparate {
            get {
                return ResourceManager.GetString("OptSettingsForManagedModelsSeparate", resourceCulture);
            }
        }
        
        public static string OptSettingsForManagedModelsText {
            get {
                return ResourceManager.GetString("OptSettingsForManagedModelsText", resourceCulture);
            }
        }
        
        public static string OptShowChangeSets {
            get {
                return ResourceManager.GetString("OptShowChangeSets", resourceCulture);
            }
        }
        
        public static string OptShowChangeSetsTT {
            get {
                return ResourceManager.GetString("OptShowChangeSetsTT", resourceCulture);
            }
        }
        
        public static string OptShowQuickAccessToolbarBelowTheRibbon {
            get {
                return ResourceManager.GetString("OptShowQuickAccessToolbarBelowTheRibbon", resourceCulture);
            }
        }
        
        public static string OptShowQuickAccessToolbarBelowTheRibbonTT {
            get {
                return ResourceManager.GetString("OptShowQuickAccessToolbarBelowTheRibbonTT", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptSkippedDialogs has both a Button key and a TT key. All three getters are independent
        /// lookups.
        /// </summary>
        public static string OptSkippedDialogs {
            get {
                return ResourceManager.GetString("OptSkippedDialogs", resourceCulture);
            }
        }
        
        public static string OptSkippedDialogsButton {
            get {
                return ResourceManager.GetString("OptSkippedDialogsButton", resourceCulture);
            }
        }
        
        public static string OptSkippedDialogsTT {
            get {
                return ResourceManager.GetString("OptSkippedDialogsTT", resourceCulture);
            }
        }
        
        public static string OptSpellingCheck {
            get {
                return ResourceManager.GetString("OptSpellingCheck", resourceCulture);
            }
        }
        
        public static string OptSpellingCheckTT {
            get {
                return ResourceManager.GetString("OptSpellingCheckTT", resourceCulture);
            }
        }
        
        public static string OptTextTab {
            get {
                return ResourceManager.GetString("OptTextTab", resourceCulture);
            }
        }
        
        public static string OptTextTitle {
            get {
                return ResourceManager.GetString("OptTextTitle", resourceCulture);
            }
        }
        
        public static string OptUseRecentChangeSet {
            get {
                return ResourceManager.GetString("OptUseRecentChangeSet", resourceCulture);
            }
        }
        
        public static string OptUseRecentChangeSetTT {
            get {
                return ResourceManager.GetString("OptUseRecentChangeSetTT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OptWord field keys are four separate getters (Index, TOC, TOF and TOT), none with a
        /// TT partner.
        /// </summary>
        public static string OptWordIndexField {
            get {
                return ResourceManager.GetString("OptWordIndexField", resourceCulture);
            }
        }
        
        public static string OptWordTOCField {
            get {
                return ResourceManager.GetString("OptWordTOCField", resourceCulture);
            }
        }
        
        public static string OptWordTOFField {
            get {
                return ResourceManager.GetString("OptWordTOFField", resourceCulture);
            }
        }
        
        public static string OptWordTOTField {
            get {
                return ResourceManager.GetString("OptWordTOTField", resourceCulture);
            }
        }
        
        /// <summary>
        /// OptXSLStyleSheetProcessor is last in the case-insensitive order. A new key that sorts
        /// after it would go below this getter.
        /// </summary>
        public static string OptXSLStyleSheetProcessor {
            get {
                return ResourceManager.GetString("OptXSLStyleSheetProcessor", resourceCulture);
            }
        }
    }
}
