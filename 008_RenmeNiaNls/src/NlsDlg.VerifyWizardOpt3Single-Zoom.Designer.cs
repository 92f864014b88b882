namespace RenmeNia.Nls {
    public partial class NlsDlg {

        public static string VerifyWizardOpt3DescriptionSingle {
            get {
                return ResourceManager.GetString("VerifyWizardOpt3DescriptionSingle", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt3EDescription {
            get {
                return ResourceManager.GetString("VerifyWizardOpt3EDescription", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt3EDescriptionSingle {
            get {
                return ResourceManager.GetString("VerifyWizardOpt3EDescriptionSingle", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt3EHeader {
            get {
                return ResourceManager.GetString("VerifyWizardOpt3EHeader", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt3Header {
            get {
                return ResourceManager.GetString("VerifyWizardOpt3Header", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt4Description {
            get {
                return ResourceManager.GetString("VerifyWizardOpt4Description", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt4Header {
            get {
                return ResourceManager.GetString("VerifyWizardOpt4Header", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt5Description {
            get {
                return ResourceManager.GetString("VerifyWizardOpt5Description", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt5Header {
            get {
                return ResourceManager.GetString("VerifyWizardOpt5Header", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt6Description {
            get {
                return ResourceManager.GetString("VerifyWizardOpt6Description", resourceCulture);
            }
        }
        
        public static string VerifyWizardOpt6Header {
            get {
                return ResourceManager.GetString("VerifyWizardOpt6Header", resourceCulture);
            }
        }
        
        public static string VerifyWizardSaveText {
            get {
                return ResourceManager.GetString("VerifyWizardSaveText", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep1aCaption {
            get {
                return ResourceManager.GetString("VerifyWizardStep1aCaption", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep1aTitle {
            get {
                return ResourceManager.GetString("VerifyWizardStep1aTitle", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep1Caption {
            get {
                return ResourceManager.GetString("VerifyWizardStep1Caption", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep1ECaption {
            get {
                return ResourceManager.GetString("VerifyWizardStep1ECaption", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep1EDiaContent {
            get {
                return ResourceManager.GetString("VerifyWizardStep1EDiaContent", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep1EHint {
            get {
                return ResourceManager.GetString("VerifyWizardStep1EHint", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep1EHintSingle {
            get {
                return ResourceManager.GetString("VerifyWizardStep1EHintSingle", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep1FCaption {
            get {
                return ResourceManager.GetString("VerifyWizardStep1FCaption", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep1Title {
            get {
                return ResourceManager.GetString("VerifyWizardStep1Title", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep2aHeader {
            get {
                return ResourceManager.GetString("VerifyWizardStep2aHeader", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep2aHint {
            get {
                return ResourceManager.GetString("VerifyWizardStep2aHint", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep2aTitle {
            get {
                return ResourceManager.GetString("VerifyWizardStep2aTitle", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep2Caption {
            get {
                return ResourceManager.GetString("VerifyWizardStep2Caption", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep2Header {
            get {
                return ResourceManager.GetString("VerifyWizardStep2Header", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep2Hint {
            get {
                return ResourceManager.GetString("VerifyWizardStep2Hint", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep2Separator {
            get {
                return ResourceManager.GetString("VerifyWizardStep2Separator", resourceCulture);
            }
        }
        
        public static string VerifyWizardStep2Title {
            get {
                return ResourceManager.GetString("VerifyWizardStep2Title", resourceCulture);
            }
        }
        
        public static string VerifyWizardTitle {
            get {
                return ResourceManager.GetString("VerifyWizardTitle", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string VersionAbortImport {
            get {
                return ResourceManager.GetString("VersionAbortImport", resourceCulture);
            }
        }
        
        public static string VersionAbortImportTT {
            get {
                return ResourceManager.GetString("VersionAbortImportTT", resourceCulture);
            }
        }
        
        public static string VersionAddOnTemplate {
            get {
                return ResourceManager.GetString("VersionAddOnTemplate", resourceCulture);
            }
        }
        
        public static string VersionAddStepFourCaption {
            get {
                return ResourceManager.GetString("VersionAddStepFourCaption", resourceCulture);
            }
        }
        
        public static string VersionAddStepFourDescription {
            get {
                return ResourceManager.GetString("VersionAddStepFourDescription", resourceCulture);
            }
        }
        
        public static string VersionAddStepOneCaption {
            get {
                return ResourceManager.GetString("VersionAddStepOneCaption", resourceCulture);
            }
        }
        
        public static string VersionAddStepOneDescription {
            get {
                return ResourceManager.GetString("VersionAddStepOneDescription", resourceCulture);
            }
        }
        
        public static string VersionAddStepOneDescription2 {
            get {
                return ResourceManager.GetString("VersionAddStepOneDescription2", resourceCulture);
            }
        }
        
        public static string VersionAddStepOneDescription3 {
            get {
                return ResourceManager.GetString("VersionAddStepOneDescription3", resourceCulture);
            }
        }
        
        public static string VersionAddStepThreeDescription {
            get {
                return ResourceManager.GetString("VersionAddStepThreeDescription", resourceCulture);
            }
        }
        
        public static string VersionAddStepTwoDescription {
            get {
                return ResourceManager.GetString("VersionAddStepTwoDescription", resourceCulture);
            }
        }
        
        public static string VersionAdoptImportedUUID {
            get {
                return ResourceManager.GetString("VersionAdoptImportedUUID", resourceCulture);
            }
        }
        
        public static string VersionAdoptImportedUuidTT {
            get {
                return ResourceManager.GetString("VersionAdoptImportedUuidTT", resourceCulture);
            }
        }
        
        public static string VersionAdoptUUIDOnImport {
            get {
                return ResourceManager.GetString("VersionAdoptUUIDOnImport", resourceCulture);
            }
        }
        
        public static string VersionAdoptUUIDOnImportTT {
            get {
                return ResourceManager.GetString("VersionAdoptUUIDOnImportTT", resourceCulture);
            }
        }
        
        public static string VersionBaseTemplate {
            get {
                return ResourceManager.GetString("VersionBaseTemplate", resourceCulture);
            }
        }
        
        public static string VersionBehaviourOnConflicts {
            get {
                return ResourceManager.GetString("VersionBehaviourOnConflicts", resourceCulture);
            }
        }
        
        public static string VersionBehaviourOnConflictsTT {
            get {
                return ResourceManager.GetString("VersionBehaviourOnConflictsTT", resourceCulture);
            }
        }
        
        public static string VersionChangeImportedElement {
            get {
                return ResourceManager.GetString("VersionChangeImportedElement", resourceCulture);
            }
        }
        
        public static string VersionChangeImportedElementTT {
            get {
                return ResourceManager.GetString("VersionChangeImportedElementTT", resourceCulture);
            }
        }
        
        public static string VersionChangePresentElement {
            get {
                return ResourceManager.GetString("VersionChangePresentElement", resourceCulture);
            }
        }
        
        public static string VersionChangePresentElementTT {
            get {
                return ResourceManager.GetString("VersionChangePresentElementTT", resourceCulture);
            }
        }
        
        public static string VersionContainedElements {
            get {
                return ResourceManager.GetString("VersionContainedElements", resourceCulture);
            }
        }
        
        public static string VersionCreateNewUuid {
            get {
                return ResourceManager.GetString("VersionCreateNewUuid", resourceCulture);
            }
        }
        
        public static string VersionCreateNewUuidNote {
            get {
                return ResourceManager.GetString("VersionCreateNewUuidNote", resourceCulture);
            }
        }
        
        public static string VersionCreateOn {
            get {
                return ResourceManager.GetString("VersionCreateOn", resourceCulture);
            }
        }
        
        public static string VersionDescription {
            get {
                return ResourceManager.GetString("VersionDescription", resourceCulture);
            }
        }
        
        public static string VersionDescriptionDescription {
            get {
                return ResourceManager.GetString("VersionDescriptionDescription", resourceCulture);
            }
        }
        
        public static string VersionExportTemplateListTT {
            get {
                return ResourceManager.GetString("VersionExportTemplateListTT", resourceCulture);
            }
        }
        
        public static string VersionExportTemplateScopeTT {
            get {
                return ResourceManager.GetString("VersionExportTemplateScopeTT", resourceCulture);
            }
        }
        
        public static string VersionFile {
            get {
                return ResourceManager.GetString("VersionFile", resourceCulture);
            }
        }
        
        public static string VersionFinishBackupHeader {
            get {
                return ResourceManager.GetString("VersionFinishBackupHeader", resourceCulture);
            }
        }
        
        public static string VersionFinishHeader {
            get {
                return ResourceManager.GetString("VersionFinishHeader", resourceCulture);
            }
        }
        
        public static string VersionFinishOptions {
            get {
                return ResourceManager.GetString("VersionFinishOptions", resourceCulture);
            }
        }
        
        public static string VersionFirstSub {
            get {
                return ResourceManager.GetString("VersionFirstSub", resourceCulture);
            }
        }
        
        public static string VersionHeaderCheckinRevision {
            get {
                return ResourceManager.GetString("VersionHeaderCheckinRevision", resourceCulture);
            }
        }
        
        public static string VersionHeaderCheckoutRevision {
            get {
                return ResourceManager.GetString("VersionHeaderCheckoutRevision", resourceCulture);
            }
        }
        
        public static string VersionHeaderExportTemplate {
            get {
                return ResourceManager.GetString("VersionHeaderExportTemplate", resourceCulture);
            }
        }
        
        public static string VersionHeaderImportFile {
            get {
                return ResourceManager.GetString("VersionHeaderImportFile", resourceCulture);
            }
        }
        
        public static string VersionHeaderImportTemplate {
            get {
                return ResourceManager.GetString("VersionHeaderImportTemplate", resourceCulture);
            }
        }
        
        public static string VersionIdentifyElementsByNamespace {
            get {
                return ResourceManager.GetString("VersionIdentifyElementsByNamespace", resourceCulture);
            }
        }
        
        public static string VersionIdentifyElementsByNamespaceTT {
            get {
                return ResourceManager.GetString("VersionIdentifyElementsByNamespaceTT", resourceCulture);
            }
        }
        
        public static string VersionIdentifyElementsByUUID {
            get {
                return ResourceManager.GetString("VersionIdentifyElementsByUUID", resourceCulture);
            }
        }
        
        public static string VersionIdentifyElementsByUUIDTT {
            get {
                return ResourceManager.GetString("VersionIdentifyElementsByUUIDTT", resourceCulture);
            }
        }
        
        public static string VersionIdentifyElementsGroup {
            get {
                return ResourceManager.GetString("VersionIdentifyElementsGroup", resourceCulture);
            }
        }
        
        public static string VersionImportTemplateListTT {
            get {
                return ResourceManager.GetString("VersionImportTemplateListTT", resourceCulture);
            }
        }
        
        public static string VersionKeepExistingUUID {
            get {
                return ResourceManager.GetString("VersionKeepExistingUUID", resourceCulture);
            }
        }
        
        public static string VersionKeepExistingUuidTT {
            get {
                return ResourceManager.GetString("VersionKeepExistingUuidTT", resourceCulture);
            }
        }
        
        public static string VersionMakeAvailable {
            get {
                return ResourceManager.GetString("VersionMakeAvailable", resourceCulture);
            }
        }
        
        public static string VersionMakeAvailableAsSameLevel {
            get {
                return ResourceManager.GetString("VersionMakeAvailableAsSameLevel", resourceCulture);
            }
        }
        
        public static string VersionMakeAvailableAsSubLevel {
            get {
                return ResourceManager.GetString("VersionMakeAvailableAsSubLevel", resourceCulture);
            }
        }
        
        public static string VersionMinorVersion {
            get {
                return ResourceManager.GetString("VersionMinorVersion", resourceCulture);
            }
        }
        
        public static string VersionModelInactiveTT {
            get {
                return ResourceManager.GetString("VersionModelInactiveTT", resourceCulture);
            }
        }
        
        public static string VersionModelName {
            get {
                return ResourceManager.GetString("VersionModelName", resourceCulture);
            }
        }
        
        public static string VersionModelNameName {
            get {
                return ResourceManager.GetString("VersionModelNameName", resourceCulture);
            }
        }
        
        public static string VersionModelNoRuleTT {
            get {
                return ResourceManager.GetString("VersionModelNoRuleTT", resourceCulture);
            }
        }
        
        public static string VersionModelPasswordText {
            get {
                return ResourceManager.GetString("VersionModelPasswordText", resourceCulture);
            }
        }
        
        public static string VersionModelSSOTT {
            get {
                return ResourceManager.GetString("VersionModelSSOTT", resourceCulture);
            }
        }
        
        public static string VersionModelTT {
            get {
                return ResourceManager.GetString("VersionModelTT", resourceCulture);
            }
        }
        
        public static string VersionMoveHeader {
            get {
                return ResourceManager.GetString("VersionMoveHeader", resourceCulture);
            }
        }
        
        public static string VersionMoveText {
            get {
                return ResourceManager.GetString("VersionMoveText", resourceCulture);
            }
        }
        
        public static string VersionNameDescription {
            get {
                return ResourceManager.GetString("VersionNameDescription", resourceCulture);
            }
        }
        
        public static string VersionNameNotUnique {
            get {
                return ResourceManager.GetString("VersionNameNotUnique", resourceCulture);
            }
        }
        
        public static string VersionParent {
            get {
                return ResourceManager.GetString("VersionParent", resourceCulture);
            }
        }
        
        public static string VersionPath {
            get {
                return ResourceManager.GetString("VersionPath", resourceCulture);
            }
        }
        
        public static string VersionPostprocessing {
            get {
                return ResourceManager.GetString("VersionPostprocessing", resourceCulture);
            }
        }
        
        public static string VersionPredecessor {
            get {
                return ResourceManager.GetString("VersionPredecessor", resourceCulture);
            }
        }
        
        public static string VersionPreparation {
            get {
                return ResourceManager.GetString("VersionPreparation", resourceCulture);
            }
        }
        
        public static string VersionReadyToCreateBackup {
            get {
                return ResourceManager.GetString("VersionReadyToCreateBackup", resourceCulture);
            }
        }
        
        public static string VersionReadyToCreateModelVersion {
            get {
                return ResourceManager.GetString("VersionReadyToCreateModelVersion", resourceCulture);
            }
        }
        
        public static string VersionReferenceTime {
            get {
                return ResourceManager.GetString("VersionReferenceTime", resourceCulture);
            }
        }
        
        public static string VersionReferenceTimeDescription {
            get {
                return ResourceManager.GetString("VersionReferenceTimeDescription", resourceCulture);
            }
        }
        
        public static string VersionRepAdminRightMissingForCommand {
            get {
                return ResourceManager.GetString("VersionRepAdminRightMissingForCommand", resourceCulture);
            }
        }
        
        public static string VersionRepAdminRightMissingForInit {
            get {
                return ResourceManager.GetString("VersionRepAdminRightMissingForInit", resourceCulture);
            }
        }
        
        public static string VersionRepAdminRightMissingForModelToVersion {
            get {
                return ResourceManager.GetString("VersionRepAdminRightMissingForModelToVersion", resourceCulture);
            }
        }
        
        public static string VersionRuleAccessComboTT {
            get {
                return ResourceManager.GetString("VersionRuleAccessComboTT", resourceCulture);
            }
        }
        
        public static string VersionRuleDeniesAccessTT {
            get {
                return ResourceManager.GetString("VersionRuleDeniesAccessTT", resourceCulture);
            }
        }
        
        public static string VersionRuleGrantsAccessTT {
            get {
                return ResourceManager.GetString("VersionRuleGrantsAccessTT", resourceCulture);
            }
        }
        
        public static string Versions {
            get {
                return ResourceManager.GetString("Versions", resourceCulture);
            }
        }
        
        public static string VersionSettings {
            get {
                return ResourceManager.GetString("VersionSettings", resourceCulture);
            }
        }
        
        public static string VersionStartNewModelVersion {
            get {
                return ResourceManager.GetString("VersionStartNewModelVersion", resourceCulture);
            }
        }
        
        public static string VersionStepOneDescriptionBackup {
            get {
                return ResourceManager.GetString("VersionStepOneDescriptionBackup", resourceCulture);
            }
        }
        
        public static string VersionStepOneDescriptionCreate {
            get {
                return ResourceManager.GetString("VersionStepOneDescriptionCreate", resourceCulture);
            }
        }
        
        public static string VersionStepOneDescriptionInitial {
            get {
                return ResourceManager.GetString("VersionStepOneDescriptionInitial", resourceCulture);
            }
        }
        
        public static string VersionStepTwoDescription {
            get {
                return ResourceManager.GetString("VersionStepTwoDescription", resourceCulture);
            }
        }
        
        public static string VersionStepTwoDescriptionBackup {
            get {
                return ResourceManager.GetString("VersionStepTwoDescriptionBackup", resourceCulture);
            }
        }
        
        public static string VersionStopAllAskText {
            get {
                return ResourceManager.GetString("VersionStopAllAskText", resourceCulture);
            }
        }
        
        public static string VersionStopAllMissingPrivileges {
            get {
                return ResourceManager.GetString("VersionStopAllMissingPrivileges", resourceCulture);
            }
        }
        
        public static string VersionStopAllMissingPrivilegesSingular {
            get {
                return ResourceManager.GetString("VersionStopAllMissingPrivilegesSingular", resourceCulture);
            }
        }
        
        public static string VersionStopAllNoRunningModels {
            get {
                return ResourceManager.GetString("VersionStopAllNoRunningModels", resourceCulture);
            }
        }
        
        public static string VersionStopOldModelVersion {
            get {
                return ResourceManager.GetString("VersionStopOldModelVersion", resourceCulture);
            }
        }
        
        public static string VersionSuccessor {
            get {
                return ResourceManager.GetString("VersionSuccessor", resourceCulture);
            }
        }
        
        public static string VersionTemplateContainedElementsTT {
            get {
                return ResourceManager.GetString("VersionTemplateContainedElementsTT", resourceCulture);
            }
        }
        
        public static string VersionTitleCheckinRevision {
            get {
                return ResourceManager.GetString("VersionTitleCheckinRevision", resourceCulture);
            }
        }
        
        public static string VersionTitleCheckoutRevision {
            get {
                return ResourceManager.GetString("VersionTitleCheckoutRevision", resourceCulture);
            }
        }
        
        public static string VersionTitleExportFile {
            get {
                return ResourceManager.GetString("VersionTitleExportFile", resourceCulture);
            }
        }
        
        public static string VersionTitleExportTemplate {
            get {
                return ResourceManager.GetString("VersionTitleExportTemplate", resourceCulture);
            }
        }
        
        public static string VersionTitleImportFile {
            get {
                return ResourceManager.GetString("VersionTitleImportFile", resourceCulture);
            }
        }
        
        public static string VersionTitleImportTemplate {
            get {
                return ResourceManager.GetString("VersionTitleImportTemplate", resourceCulture);
            }
        }
        
        public static string VersionTTWildcards {
            get {
                return ResourceManager.GetString("VersionTTWildcards", resourceCulture);
            }
        }
        
        public static string VersionUuid {
            get {
                return ResourceManager.GetString("VersionUuid", resourceCulture);
            }
        }
        
        public static string VersionVersionName {
            get {
                return ResourceManager.GetString("VersionVersionName", resourceCulture);
            }
        }
        
        public static string VersionVersionNameHint {
            get {
                return ResourceManager.GetString("VersionVersionNameHint", resourceCulture);
            }
        }
        
        public static string VersionWizardErrorNoModelNameSpecified {
            get {
                return ResourceManager.GetString("VersionWizardErrorNoModelNameSpecified", resourceCulture);
            }
        }
        
        public static string VersionWizardErrorNoVersionNameSpecified {
            get {
                return ResourceManager.GetString("VersionWizardErrorNoVersionNameSpecified", resourceCulture);
            }
        }
        
        public static string ViewSetPerspectiveName {
            get {
                return ResourceManager.GetString("ViewSetPerspectiveName", resourceCulture);
            }
        }
        
        public static string VisibleInDocu {
            get {
                return ResourceManager.GetString("VisibleInDocu", resourceCulture);
            }
        }
        
        public static string WaitFor {
            get {
                return ResourceManager.GetString("WaitFor", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectErrorInvalidHostIdentificationSpecified {
            get {
                return ResourceManager.GetString("WizardExternalProjectErrorInvalidHostIdentificationSpecified", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectErrorNoExpirationDateSpecified {
            get {
                return ResourceManager.GetString("WizardExternalProjectErrorNoExpirationDateSpecified", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectErrorNoFileSelected {
            get {
                return ResourceManager.GetString("WizardExternalProjectErrorNoFileSelected", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectErrorNoHostIdentificationSpecified {
            get {
                return ResourceManager.GetString("WizardExternalProjectErrorNoHostIdentificationSpecified", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectErrorNoLicensesSelected {
            get {
                return ResourceManager.GetString("WizardExternalProjectErrorNoLicensesSelected", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectErrorNoNameSpecified {
            get {
                return ResourceManager.GetString("WizardExternalProjectErrorNoNameSpecified", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectFinishText {
            get {
                return ResourceManager.GetString("WizardExternalProjectFinishText", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectStep1Caption {
            get {
                return ResourceManager.GetString("WizardExternalProjectStep1Caption", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectStep1Title {
            get {
                return ResourceManager.GetString("WizardExternalProjectStep1Title", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectStep2Caption {
            get {
                return ResourceManager.GetString("WizardExternalProjectStep2Caption", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectStep2Title {
            get {
                return ResourceManager.GetString("WizardExternalProjectStep2Title", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectStep3Caption {
            get {
                return ResourceManager.GetString("WizardExternalProjectStep3Caption", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectStep3Header {
            get {
                return ResourceManager.GetString("WizardExternalProjectStep3Header", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectStep3Title {
            get {
                return ResourceManager.GetString("WizardExternalProjectStep3Title", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectStep4Caption {
            get {
                return ResourceManager.GetString("WizardExternalProjectStep4Caption", resourceCulture);
            }
        }
        
        public static string WizardExternalProjectStep4Title {
            get {
                return ResourceManager.GetString("WizardExternalProjectStep4Title", resourceCulture);
            }
        }
        
        public static string WordWrap {
            get {
                return ResourceManager.GetString("WordWrap", resourceCulture);
            }
        }
        
        public static string XTableFixedColumnSplitter {
            get {
                return ResourceManager.GetString("XTableFixedColumnSplitter", resourceCulture);
            }
        }
        
        public static string XTableHeaderInfoToolTip {
            get {
                return ResourceManager.GetString("XTableHeaderInfoToolTip", resourceCulture);
            }
        }
        
        public static string ZoomFactor {
            get {
                return ResourceManager.GetString("ZoomFactor", resourceCulture);
            }
        }
        
        public static string ZoomPercent {
            get {
                return ResourceManager.GetString("ZoomPercent", resourceCulture);
            }
        }
        
        public static string ZoomTitle {
            get {
                return ResourceManager.GetString("ZoomTitle", resourceCulture);
            }
        }
    }
}
