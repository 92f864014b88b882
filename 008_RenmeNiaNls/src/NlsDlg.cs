/*
 * Exposes dialog text as static string properties, each of which fetches one entry by key from the
 * shared ResourceManager using the shared resourceCulture. No property keeps its result, so every
 * read does a fresh lookup, and a change to resourceCulture shows up on the next read of any of
 * them. Each key is a string literal that spells out the property's own name, so the identifier
 * and the resource entry have to be kept in step by hand. The getters never call one another and
 * need no particular order of use, only that ResourceManager and resourceCulture can be used by
 * the time one is first read.
 */
namespace RenmeNia.Nls {
    public partial class NlsDlg {

        /// <summary>
        /// The literal key repeats the property name exactly, trailing TT included; renaming only
        /// the identifier would leave the getter still asking for the old entry name, because the
        /// string is written out rather than taken from nameof.
        /// </summary>
        public static string FindSearchForTypeTT {
            get {
                // resourceCulture is read at the moment of the call, not captured when the class
                // loads, so the text returned follows whatever culture value is set at the time of
                // each read.
                return ResourceManager.GetString("FindSearchForTypeTT", resourceCulture);
            }
        }

        /// <summary>
        /// Sharing a stem with FindSearchForUserTT and FindSearchForUserHistoryTT does not link
        /// these members: each getter asks only for its own key, so an entry that is absent for one
        /// has no effect on what the others return.
        /// </summary>
        public static string FindSearchForUser {
            get {
                return ResourceManager.GetString("FindSearchForUser", resourceCulture);
            }
        }

        /// <summary>
        /// Keys are passed as whole strings, so "FindSearchForUserHistoryTT" and
        /// "FindSearchForUserTT" are separate lookups even though they begin with the same
        /// characters; nothing here matches by prefix.
        /// </summary>
        public static string FindSearchForUserHistoryTT {
            get {
                return ResourceManager.GetString("FindSearchForUserHistoryTT", resourceCulture);
            }
        }

        public static string FindSearchForUserTT {
            get {
                return ResourceManager.GetString("FindSearchForUserTT", resourceCulture);
            }
        }

        /// <summary>
        /// This and FindSeparatorLabelPlugin differ only in the last word of the key, and each
        /// resolves on its own against the current resourceCulture; switching one call site to the
        /// other still compiles and simply shows the other entry.
        /// </summary>
        public static string FindSeparatorLabelOwn {
            get {
                return ResourceManager.GetString("FindSeparatorLabelOwn", resourceCulture);
            }
        }

        public static string FindSeparatorLabelPlugin {
            get {
                return ResourceManager.GetString("FindSeparatorLabelPlugin", resourceCulture);
            }
        }

        /// <summary>
        /// No backing field stores the result: reading this property twice runs GetString twice, so
        /// a caller that reads it inside a loop repeats the lookup on every pass and should hold
        /// the string in a local if that matters.
        /// </summary>
        public static string FindShowAllHitsInResultRegion {
            get {
                // The value from GetString is returned as is, with no null check, trimming or
                // fallback text added here, so whatever the lookup yields for a missing entry
                // reaches the caller unchanged.
                return ResourceManager.GetString("FindShowAllHitsInResultRegion", resourceCulture);
            }
        }

        public static string FindShowAllHitsInResultRegionTT {
            get {
                return ResourceManager.GetString("FindShowAllHitsInResultRegionTT", resourceCulture);
            }
        }

        /// <summary>
        /// Paired with FindShowNextHitInModelBrowserTT below by name only; the two getters hold no
        /// shared state besides ResourceManager and resourceCulture, and reading one never triggers
        /// a read of the other.
        /// </summary>
        public static string FindShowNextHitInModelBrowser {
            get {
                return ResourceManager.GetString("FindShowNextHitInModelBrowser", resourceCulture);
            }
        }

        public static string FindShowNextHitInModelBrowserTT {
            get {
                return ResourceManager.GetString("FindShowNextHitInModelBrowserTT", resourceCulture);
            }
        }

        /// <summary>
        /// The getter takes no parameters, so if the stored text is meant to be combined with
        /// values, that formatting is left entirely to the caller; this member only hands back the
        /// raw string.
        /// </summary>
        public static string FindSpecifyValueForPlaceholder {
            get {
                return ResourceManager.GetString("FindSpecifyValueForPlaceholder", resourceCulture);
            }
        }

        /// <summary>
        /// A one-word key like "FindStandard" goes through the same lookup path as the longer ones;
        /// length of the key changes nothing about how it is resolved.
        /// </summary>
        public static string FindStandard {
            get {
                return ResourceManager.GetString("FindStandard", resourceCulture);
            }
        }

        /// <summary>
        /// FindStereotypeOption, FindStereotypeOptionTT, FindStereotypeOptionValue and
        /// FindStereotypeOptionValueTT are four independent keys that follow one another because of
        /// alphabetical order, not because one is built from another.
        /// </summary>
        public static string FindStereotypeOption {
            get {
                return ResourceManager.GetString("FindStereotypeOption", resourceCulture);
            }
        }

        public static string FindStereotypeOptionTT {
            get {
                return ResourceManager.GetString("FindStereotypeOptionTT", resourceCulture);
            }
        }

        public static string FindStereotypeOptionValue {
            get {
                return ResourceManager.GetString("FindStereotypeOptionValue", resourceCulture);
            }
        }

        public static string FindStereotypeOptionValueTT {
            get {
                return ResourceManager.GetString("FindStereotypeOptionValueTT", resourceCulture);
            }
        }

        /// <summary>
        /// The Bwd and Fwd keys differ only in their last three characters; swapping the two
        /// properties at a call site would compile without complaint and quietly show the other
        /// entry.
        /// </summary>
        public static string FindTextPatternNotFoundBwd {
            get {
                return ResourceManager.GetString("FindTextPatternNotFoundBwd", resourceCulture);
            }
        }

        public static string FindTextPatternNotFoundFwd {
            get {
                return ResourceManager.GetString("FindTextPatternNotFoundFwd", resourceCulture);
            }
        }

        /// <summary>
        /// FindTitle and the FindTitle...SearchPage members that follow are unrelated keys; a
        /// lookup for "FindTitle" never falls back to or combines with any of them.
        /// </summary>
        public static string FindTitle {
            get {
                return ResourceManager.GetString("FindTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Each search page title below has its own key, so adding a new page means adding a new
        /// accessor with its own literal, placed in the same alphabetical run to keep the list
        /// ordered.
        /// </summary>
        public static string FindTitleAnnotationSearchPage {
            get {
                return ResourceManager.GetString("FindTitleAnnotationSearchPage", resourceCulture);
            }
        }

        public static string FindTitleHistorySearchPage {
            get {
                return ResourceManager.GetString("FindTitleHistorySearchPage", resourceCulture);
            }
        }

        public static string FindTitleLabelSearchPage {
            get {
                return ResourceManager.GetString("FindTitleLabelSearchPage", resourceCulture);
            }
        }

        public static string FindTitleOptionSearchPage {
            get {
                return ResourceManager.GetString("FindTitleOptionSearchPage", resourceCulture);
            }
        }

        public static string FindTitlePropertySearchPage {
            get {
                return ResourceManager.GetString("FindTitlePropertySearchPage", resourceCulture);
            }
        }

        public static string FindTitleQuickSearchPage {
            get {
                return ResourceManager.GetString("FindTitleQuickSearchPage", resourceCulture);
            }
        }

        public static string FindTitleScriptSearchPage {
            get {
                return ResourceManager.GetString("FindTitleScriptSearchPage", resourceCulture);
            }
        }

        public static string FindTitleTextSearchPage {
            get {
                return ResourceManager.GetString("FindTitleTextSearchPage", resourceCulture);
            }
        }

        /// <summary>
        /// FindToday and FindTodayTT sit next to each other only because of sort order; each reads
        /// its own entry when accessed.
        /// </summary>
        public static string FindToday {
            get {
                return ResourceManager.GetString("FindToday", resourceCulture);
            }
        }

        public static string FindTodayTT {
            get {
                return ResourceManager.GetString("FindTodayTT", resourceCulture);
            }
        }

        /// <summary>
        /// FindType, FindTypeSystem and FindTypeSystemTT show the ordering rule: a key that is a
        /// prefix of another comes first, so "FindType" precedes "FindTypeSystem".
        /// </summary>
        public static string FindType {
            get {
                return ResourceManager.GetString("FindType", resourceCulture);
            }
        }

        public static string FindTypeSystem {
            get {
                return ResourceManager.GetString("FindTypeSystem", resourceCulture);
            }
        }

        public static string FindTypeSystemTT {
            get {
                return ResourceManager.GetString("FindTypeSystemTT", resourceCulture);
            }
        }

        /// <summary>
        /// Like every member here, this is read-only; there is no setter, so the displayed text can
        /// only be changed by changing the resource entry or the culture used for lookup.
        /// </summary>
        public static string FindUntil {
            get {
                return ResourceManager.GetString("FindUntil", resourceCulture);
            }
        }

        /// <summary>
        /// FindUsedTypesAdvancedTT sorts before FindUsedTypesTT because, once the shared
        /// "FindUsedTypes" is passed, 'A' comes before 'T'.
        /// </summary>
        public static string FindUsedTypes {
            get {
                return ResourceManager.GetString("FindUsedTypes", resourceCulture);
            }
        }

        public static string FindUsedTypesAdvancedTT {
            get {
                return ResourceManager.GetString("FindUsedTypesAdvancedTT", resourceCulture);
            }
        }

        public static string FindUsedTypesTT {
            get {
                return ResourceManager.GetString("FindUsedTypesTT", resourceCulture);
            }
        }

        public static string FindUserSearch {
            get {
                return ResourceManager.GetString("FindUserSearch", resourceCulture);
            }
        }

        /// <summary>
        /// The key is resolved when the property is read, so a caller that reads it just before
        /// showing a message gets the text for the culture in force at that moment.
        /// </summary>
        public static string FindWarningManyElements {
            get {
                return ResourceManager.GetString("FindWarningManyElements", resourceCulture);
            }
        }

        /// <summary>
        /// Members run in alphabetical order of their keys with case ignored: Finished,
        /// FinishedWithWarnings, then FinishTitle, because after the shared "Finish" the next
        /// letters are 'e', 'e' and then 'T', and 'e' comes before 't'.
        /// </summary>
        public static string Finished {
            get {
                return ResourceManager.GetString("Finished", resourceCulture);
            }
        }

        public static string FinishedWithWarnings {
            get {
                return ResourceManager.GetString("FinishedWithWarnings", resourceCulture);
            }
        }

        public static string FinishTitle {
            get {
                return ResourceManager.GetString("FinishTitle", resourceCulture);
            }
        }

        /// <summary>
        /// FixedWidth follows FinishTitle because the third letters compare as 'x' after 'n'; the
        /// ordering is by the whole key string, not by any grouping.
        /// </summary>
        public static string FixedWidth {
            get {
                return ResourceManager.GetString("FixedWidth", resourceCulture);
            }
        }

        public static string FixedWidthTT {
            get {
                return ResourceManager.GetString("FixedWidthTT", resourceCulture);
            }
        }

        public static string Folding {
            get {
                return ResourceManager.GetString("Folding", resourceCulture);
            }
        }

        public static string ForBackup {
            get {
                return ResourceManager.GetString("ForBackup", resourceCulture);
            }
        }

        /// <summary>
        /// ForBackup, Format and ForVersion sort by their fourth letter, b, m and v once case is
        /// ignored, which is why Format sits between the other two.
        /// </summary>
        public static string Format {
            get {
                return ResourceManager.GetString("Format", resourceCulture);
            }
        }

        public static string ForVersion {
            get {
                return ResourceManager.GetString("ForVersion", resourceCulture);
            }
        }

        public static string Free {
            get {
                return ResourceManager.GetString("Free", resourceCulture);
            }
        }

        public static string Frequency {
            get {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }

        /// <summary>
        /// FurtherTables is the last of the F keys; the next member, General, starts the G run
        /// under the same alphabetical rule.
        /// </summary>
        public static string FurtherTables {
            get {
                return ResourceManager.GetString("FurtherTables", resourceCulture);
            }
        }

        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }

        /// <summary>
        /// Despite the Get prefix this is a property, not a method: it takes no arguments and only
        /// returns the looked-up string, exactly like its neighbours.
        /// </summary>
        public static string GetHardwareIdentificationHeader {
            get {
                return ResourceManager.GetString("GetHardwareIdentificationHeader", resourceCulture);
            }
        }

        public static string GetHardwareIdentificationInfo {
            get {
                return ResourceManager.GetString("GetHardwareIdentificationInfo", resourceCulture);
            }
        }

        /// <summary>
        /// GetProjectIdentificationHeader and GetProjectIdentificationInfo mirror the hardware pair
        /// above in shape, but each of the four reads a different key.
        /// </summary>
        public static string GetProjectIdentificationHeader {
            get {
                return ResourceManager.GetString("GetProjectIdentificationHeader", resourceCulture);
            }
        }

        public static string GetProjectIdentificationInfo {
            get {
                return ResourceManager.GetString("GetProjectIdentificationInfo", resourceCulture);
            }
        }

        /// <summary>
        /// The Grp keys run GrpColor, GrpContentEdge, GrpContentNode, GrpDisplayEdge,
        /// GrpDisplayNode, GrpHide; within a shared prefix, "Edge" sorts before "Node" because 'E'
        /// precedes 'N'.
        /// </summary>
        public static string GrpColor {
            get {
                return ResourceManager.GetString("GrpColor", resourceCulture);
            }
        }

        public static string GrpContentEdge {
            get {
                return ResourceManager.GetString("GrpContentEdge", resourceCulture);
            }
        }

        public static string GrpContentNode {
            get {
                return ResourceManager.GetString("GrpContentNode", resourceCulture);
            }
        }

        public static string GrpDisplayEdge {
            get {
                return ResourceManager.GetString("GrpDisplayEdge", resourceCulture);
            }
        }

        public static string GrpDisplayNode {
            get {
                return ResourceManager.GetString("GrpDisplayNode", resourceCulture);
            }
        }

        public static string GrpHide {
            get {
                return ResourceManager.GetString("GrpHide", resourceCulture);
            }
        }

        /// <summary>
        /// HardwareIdentificationHint and HardwareIdentificationTT are looked up by separate keys;
        /// nothing here ties them to the GetHardwareIdentification members beyond the shared words
        /// in the names.
        /// </summary>
        public static string HardwareIdentificationHint {
            get {
                return ResourceManager.GetString("HardwareIdentificationHint", resourceCulture);
            }
        }

        public static string HardwareIdentificationTT {
            get {
                return ResourceManager.GetString("HardwareIdentificationTT", resourceCulture);
            }
        }

        /// <summary>
        /// A single accessor can stand alone in its stem; HasValueListTT has no companion without
        /// the TT ending in this class.
        /// </summary>
        public static string HasValueListTT {
            get {
                return ResourceManager.GetString("HasValueListTT", resourceCulture);
            }
        }

        /// <summary>
        /// Hdr keys sort before Header keys because after the shared 'H' the second letters compare
        /// as 'd' before 'e'; a new Hdr entry belongs in this run, not among the Header ones.
        /// </summary>
        public static string HdrChangeSetMerge {
            get {
                return ResourceManager.GetString("HdrChangeSetMerge", resourceCulture);
            }
        }

        public static string HdrDisplayLanguages {
            get {
                return ResourceManager.GetString("HdrDisplayLanguages", resourceCulture);
            }
        }

        public static string HdrLogFileDescriptionTT {
            get {
                return ResourceManager.GetString("HdrLogFileDescriptionTT", resourceCulture);
            }
        }

        public static string HdrLogFileTT {
            get {
                return ResourceManager.GetString("HdrLogFileTT", resourceCulture);
            }
        }

        public static string HdrManageTableViews {
            get {
                return ResourceManager.GetString("HdrManageTableViews", resourceCulture);
            }
        }

        public static string HdrModelLanguage {
            get {
                return ResourceManager.GetString("HdrModelLanguage", resourceCulture);
            }
        }

        /// <summary>
        /// The abbreviations in "HdrPrcTblFilterContent" are part of the key text itself and have
        /// to be written the same way in the resource entry for the lookup to match.
        /// </summary>
        public static string HdrPrcTblFilterContent {
            get {
                return ResourceManager.GetString("HdrPrcTblFilterContent", resourceCulture);
            }
        }

        public static string HdrProperties {
            get {
                return ResourceManager.GetString("HdrProperties", resourceCulture);
            }
        }

        public static string HdrRenameElement {
            get {
                return ResourceManager.GetString("HdrRenameElement", resourceCulture);
            }
        }

        public static string HdrSelectSymbol {
            get {
                return ResourceManager.GetString("HdrSelectSymbol", resourceCulture);
            }
        }

        public static string HdrTblHideColumns {
            get {
                return ResourceManager.GetString("HdrTblHideColumns", resourceCulture);
            }
        }

        /// <summary>
        /// HeaderEditConfiguration and HeaderEditNamedConfiguration differ by one inserted word;
        /// the getter passes the literal unchanged, so the stored entries must differ in exactly
        /// that way too.
        /// </summary>
        public static string HeaderEditConfiguration {
            get {
                return ResourceManager.GetString("HeaderEditConfiguration", resourceCulture);
            }
        }

        public static string HeaderEditNamedConfiguration {
            get {
                return ResourceManager.GetString("HeaderEditNamedConfiguration", resourceCulture);
            }
        }

        public static string HeaderOpenFiles {
            get {
                return ResourceManager.GetString("HeaderOpenFiles", resourceCulture);
            }
        }

        public static string HeaderViewConfiguration {
            get {
                return ResourceManager.GetString("HeaderViewConfiguration", resourceCulture);
            }
        }

        public static string HeaderViewNamedConfiguration {
            get {
                return ResourceManager.GetString("HeaderViewNamedConfiguration", resourceCulture);
            }
        }

        /// <summary>
        /// Returns one fixed entry; the getter does not inspect the current selection or any state
        /// beyond resourceCulture.
        /// </summary>
        public static string HeterogeneousTypeSelected {
            get {
                return ResourceManager.GetString("HeterogeneousTypeSelected", resourceCulture);
            }
        }

        /// <summary>
        /// Hide, HideButtonTT and HideTT are three separate lookups, and a key that is a prefix of
        /// the others, "Hide", sorts first.
        /// </summary>
        public static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }

        public static string HideButtonTT {
            get {
                return ResourceManager.GetString("HideButtonTT", resourceCulture);
            }
        }

        public static string HideTT {
            get {
                return ResourceManager.GetString("HideTT", resourceCulture);
            }
        }

        /// <summary>
        /// Hint is followed by the longer Hint... keys, again because a prefix sorts ahead of
        /// anything that extends it.
        /// </summary>
        public static string Hint {
            get {
                return ResourceManager.GetString("Hint", resourceCulture);
            }
        }

        public static string HintBrowseBookmarks {
            get {
                return ResourceManager.GetString("HintBrowseBookmarks", resourceCulture);
            }
        }

        public static string HintNoDefaultRefs {
            get {
                return ResourceManager.GetString("HintNoDefaultRefs", resourceCulture);
            }
        }

        public static string HintNoDiagramOccurrences {
            get {
                return ResourceManager.GetString("HintNoDiagramOccurrences", resourceCulture);
            }
        }

        public static string HintPleaseSelect {
            get {
                return ResourceManager.GetString("HintPleaseSelect", resourceCulture);
            }
        }

        /// <summary>
        /// HostId and HostName share "Host" and then compare 'I' before 'N'; each returns only its
        /// own entry.
        /// </summary>
        public static string HostId {
            get {
                return ResourceManager.GetString("HostId", resourceCulture);
            }
        }

        public static string HostName {
            get {
                return ResourceManager.GetString("HostName", resourceCulture);
            }
        }

        /// <summary>
        /// This member returns text only; it does no time arithmetic and is not tied to any numeric
        /// value.
        /// </summary>
        public static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }

        public static string HyphenationDefaultTT {
            get {
                return ResourceManager.GetString("HyphenationDefaultTT", resourceCulture);
            }
        }

        public static string HyphenationText {
            get {
                return ResourceManager.GetString("HyphenationText", resourceCulture);
            }
        }

        public static string HyphenationTitle {
            get {
                return ResourceManager.GetString("HyphenationTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Id is the shortest key in this run and, like the others, is resolved on each read with
        /// no caching.
        /// </summary>
        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }

        public static string IgnoreButtonTT {
            get {
                return ResourceManager.GetString("IgnoreButtonTT", resourceCulture);
            }
        }

        public static string IgnoredNodes {
            get {
                return ResourceManager.GetString("IgnoredNodes", resourceCulture);
            }
        }

        public static string ImageSizeApplyTT {
            get {
                return ResourceManager.GetString("ImageSizeApplyTT", resourceCulture);
            }
        }

        /// <summary>
        /// ImportFailed, ImportNotSuccessful and ImportSuccessful are three distinct entries; none
        /// is derived from another, for example by adding a negation, in this code.
        /// </summary>
        public static string ImportFailed {
            get {
                return ResourceManager.GetString("ImportFailed", resourceCulture);
            }
        }

        public static string ImportNotSuccessful {
            get {
                return ResourceManager.GetString("ImportNotSuccessful", resourceCulture);
            }
        }

        public static string ImportSuccessful {
            get {
                return ResourceManager.GetString("ImportSuccessful", resourceCulture);
            }
        }

        /// <summary>
        /// The Inactivity keys form one alphabetical run: InactivityHeader,
        /// InactivityInfoCouldNotBeLoaded, InactivityLogout, InactivityLogoutTT,
        /// InactivityShutdownTime, InactivityTime, InactivityTimeTT.
        /// </summary>
        public static string InactivityHeader {
            get {
                return ResourceManager.GetString("InactivityHeader", resourceCulture);
            }
        }

        public static string InactivityInfoCouldNotBeLoaded {
            get {
                return ResourceManager.GetString("InactivityInfoCouldNotBeLoaded", resourceCulture);
            }
        }

        public static string InactivityLogout {
            get {
                return ResourceManager.GetString("InactivityLogout", resourceCulture);
            }
        }

        public static string InactivityLogoutTT {
            get {
                return ResourceManager.GetString("InactivityLogoutTT", resourceCulture);
            }
        }

        /// <summary>
        /// The returned string is plain text; this getter does not read, convert or validate any
        /// time setting.
        /// </summary>
        public static string InactivityShutdownTime {
            get {
                return ResourceManager.GetString("InactivityShutdownTime", resourceCulture);
            }
        }

        public static string InactivityTime {
            get {
                return ResourceManager.GetString("InactivityTime", resourceCulture);
            }
        }

        public static string InactivityTimeTT {
            get {
                return ResourceManager.GetString("InactivityTimeTT", resourceCulture);
            }
        }

        /// <summary>
        /// Info... keys sort after Inactivity... keys because after "In" the third letters compare
        /// as 'f' after 'a'.
        /// </summary>
        public static string InfoClientApplications {
            get {
                return ResourceManager.GetString("InfoClientApplications", resourceCulture);
            }
        }

        public static string InfoDataModel {
            get {
                return ResourceManager.GetString("InfoDataModel", resourceCulture);
            }
        }

        public static string InfoEnvVars {
            get {
                return ResourceManager.GetString("InfoEnvVars", resourceCulture);
            }
        }

        /// <summary>
        /// The underscore belongs to both the identifier and the key; the lookup string carries it
        /// as well, so the resource entry must be named with it for a match.
        /// </summary>
        public static string InfoER_SERModel {
            get {
                return ResourceManager.GetString("InfoER_SERModel", resourceCulture);
            }
        }

        public static string InfoGPModel {
            get {
                return ResourceManager.GetString("InfoGPModel", resourceCulture);
            }
        }

        public static string InfoInnovatorModel {
            get {
                return ResourceManager.GetString("InfoInnovatorModel", resourceCulture);
            }
        }

        public static string InfoLicenses {
            get {
                return ResourceManager.GetString("InfoLicenses", resourceCulture);
            }
        }

        public static string InfoLockedFiles {
            get {
                return ResourceManager.GetString("InfoLockedFiles", resourceCulture);
            }
        }

        public static string InfoLogFile {
            get {
                return ResourceManager.GetString("InfoLogFile", resourceCulture);
            }
        }

        public static string InfoModelServers {
            get {
                return ResourceManager.GetString("InfoModelServers", resourceCulture);
            }
        }

        /// <summary>
        /// InfoProcessModel and InfoReportModel keep the Info... run in order, with 'P' before 'R'.
        /// </summary>
        public static string InfoProcessModel {
            get {
                return ResourceManager.GetString("InfoProcessModel", resourceCulture);
            }
        }

        public static string InfoReportModel {
            get {
                return ResourceManager.GetString("InfoReportModel", resourceCulture);
            }
        }

        /// <summary>
        /// Same pattern as InfoER_SERModel: the underscore is copied into the key literal
        /// unchanged.
        /// </summary>
        public static string InfoSA_SDModel {
            get {
                return ResourceManager.GetString("InfoSA_SDModel", resourceCulture);
            }
        }

        /// <summary>
        /// The digits are literal text in the key, not a number computed or formatted at run time;
        /// InfoUML14Model sorts before InfoUML2Model because '1' precedes '2' as a character.
        /// </summary>
        public static string InfoUML14Model {
            get {
                return ResourceManager.GetString("InfoUML14Model", resourceCulture);
            }
        }

        public static string InfoUML2Model {
            get {
                return ResourceManager.GetString("InfoUML2Model", resourceCulture);
            }
        }

        public static string InfoVersionRepositories {
            get {
                return ResourceManager.GetString("InfoVersionRepositories", resourceCulture);
            }
        }

        /// <summary>
        /// The InnoUrl keys are ordered InnoUrlAskBoxCaption, InnoUrlAskBoxText,
        /// InnoUrlFolderDescription, InnoUrlInoenvWarning, following ordinary letter order after
        /// the shared prefix.
        /// </summary>
        public static string InnoUrlAskBoxCaption {
            get {
                return ResourceManager.GetString("InnoUrlAskBoxCaption", resourceCulture);
            }
        }

        public static string InnoUrlAskBoxText {
            get {
                return ResourceManager.GetString("InnoUrlAskBoxText", resourceCulture);
            }
        }

        public static string InnoUrlFolderDescription {
            get {
                return ResourceManager.GetString("InnoUrlFolderDescription", resourceCulture);
            }
        }

        public static string InnoUrlInoenvWarning {
            get {
                return ResourceManager.GetString("InnoUrlInoenvWarning", resourceCulture);
            }
        }

        /// <summary>
        /// InoHost and InoHostHint are separate keys; "Ino" sorts after "Inno" because the third
        /// letters compare as 'o' after 'n'.
        /// </summary>
        public static string InoHost {
            get {
                return ResourceManager.GetString("InoHost", resourceCulture);
            }
        }

        public static string InoHostHint {
            get {
                return ResourceManager.GetString("InoHostHint", resourceCulture);
            }
        }

        public static string InstallService {
            get {
                return ResourceManager.GetString("InstallService", resourceCulture);
            }
        }

        public static string Instance {
            get {
                return ResourceManager.GetString("Instance", resourceCulture);
            }
        }

        /// <summary>
        /// This returns a label string only; nothing here parses, checks or produces an integer
        /// value.
        /// </summary>
        public static string Integer {
            get {
                return ResourceManager.GetString("Integer", resourceCulture);
            }
        }

        public static string Interface {
            get {
                return ResourceManager.GetString("Interface", resourceCulture);
            }
        }

        public static string InternProjectLicensesText {
            get {
                return ResourceManager.GetString("InternProjectLicensesText", resourceCulture);
            }
        }

        public static string InternProjectPropText {
            get {
                return ResourceManager.GetString("InternProjectPropText", resourceCulture);
            }
        }

        /// <summary>
        /// Each accessor passes its own spelling unchanged, so the "Inohost" inside this key is
        /// written differently from the "InoHost" used by InoHost above, and each must match its
        /// own resource entry.
        /// </summary>
        public static string InvalidInohostSpecified {
            get {
                return ResourceManager.GetString("InvalidInohostSpecified", resourceCulture);
            }
        }

        public static string InvalidIpFormat {
            get {
                return ResourceManager.GetString("InvalidIpFormat", resourceCulture);
            }
        }

        public static string InvalidPath {
            get {
                return ResourceManager.GetString("InvalidPath", resourceCulture);
            }
        }

        /// <summary>
        /// IPAddress sits after InvalidPath because, once case is ignored, the second letters
        /// compare as 'p' after 'n'.
        /// </summary>
        public static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }

        /// <summary>
        /// The key text matches the identifier letter for letter, including the capital A in
        /// "Able".
        /// </summary>
        public static string IsTranslateAble {
            get {
                return ResourceManager.GetString("IsTranslateAble", resourceCulture);
            }
        }

        /// <summary>
        /// The Jump... keys run JumpColMapping, JumpColModel, JumpDefRefDiagramColumn,
        /// JumpDefRefTitle, JumpExtRefCaption, JumpTitle in plain letter order.
        /// </summary>
        public static string JumpColMapping {
            get {
                return ResourceManager.GetString("JumpColMapping", resourceCulture);
            }
        }

        public static string JumpColModel {
            get {
                return ResourceManager.GetString("JumpColModel", resourceCulture);
            }
        }

        public static string JumpDefRefDiagramColumn {
            get {
                return ResourceManager.GetString("JumpDefRefDiagramColumn", resourceCulture);
            }
        }

        public static string JumpDefRefTitle {
            get {
                return ResourceManager.GetString("JumpDefRefTitle", resourceCulture);
            }
        }

        public static string JumpExtRefCaption {
            get {
                return ResourceManager.GetString("JumpExtRefCaption", resourceCulture);
            }
        }

        public static string JumpTitle {
            get {
                return ResourceManager.GetString("JumpTitle", resourceCulture);
            }
        }

        /// <summary>
        /// A one-word key such as "Key" resolves exactly like the longer ones; the property name
        /// and the string passed to GetString are the same word.
        /// </summary>
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }

        /// <summary>
        /// The Label... members are separate keys from the Lbl... members further down; the two
        /// prefixes are not aliases of each other in this code.
        /// </summary>
        public static string LabelMigrateable {
            get {
                return ResourceManager.GetString("LabelMigrateable", resourceCulture);
            }
        }

        public static string LabelModifiedProfiles {
            get {
                return ResourceManager.GetString("LabelModifiedProfiles", resourceCulture);
            }
        }

        public static string LabelNewProfiles {
            get {
                return ResourceManager.GetString("LabelNewProfiles", resourceCulture);
            }
        }

        public static string LabelObsolete {
            get {
                return ResourceManager.GetString("LabelObsolete", resourceCulture);
            }
        }

        public static string LabelOldName {
            get {
                return ResourceManager.GetString("LabelOldName", resourceCulture);
            }
        }

        public static string LabelStatus {
            get {
                return ResourceManager.GetString("LabelStatus", resourceCulture);
            }
        }

        public static string LabelUpToDate {
            get {
                return ResourceManager.GetString("LabelUpToDate", resourceCulture);
            }
        }

        /// <summary>
        /// The Lang... keys sort ahead of Language and Languages because after "Lang" the next
        /// letters compare as 'A' and 'B' before 'u'.
        /// </summary>
        public static string LangActiveListTT {
            get {
                return ResourceManager.GetString("LangActiveListTT", resourceCulture);
            }
        }

        public static string LangAvailableListTT {
            get {
                return ResourceManager.GetString("LangAvailableListTT", resourceCulture);
            }
        }

        public static string LangBtnAddTT {
            get {
                return ResourceManager.GetString("LangBtnAddTT", resourceCulture);
            }
        }

        public static string LangBtnDownTT {
            get {
                return ResourceManager.GetString("LangBtnDownTT", resourceCulture);
            }
        }

        /// <summary>
        /// LangBtnDownTTHeader follows LangBtnDownTT because a key that is a prefix of a longer one
        /// sorts first.
        /// </summary>
        public static string LangBtnDownTTHeader {
            get {
                return ResourceManager.GetString("LangBtnDownTTHeader", resourceCulture);
            }
        }

        public static string LangBtnRemoveTT {
            get {
                return ResourceManager.GetString("LangBtnRemoveTT", resourceCulture);
            }
        }

        public static string LangBtnUpTT {
            get {
                return ResourceManager.GetString("LangBtnUpTT", resourceCulture);
            }
        }

        public static string LangBtnUpTTHeader {
            get {
                return ResourceManager.GetString("LangBtnUpTTHeader", resourceCulture);
            }
        }

        /// <summary>
        /// Language and Languages are two distinct keys; the plural is stored as its own entry and
        /// is not built from the singular here.
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }

        public static string Languages {
            get {
                return ResourceManager.GetString("Languages", resourceCulture);
            }
        }

        public static string LastOpened {
            get {
                return ResourceManager.GetString("LastOpened", resourceCulture);
            }
        }

        /// <summary>
        /// Lbl... keys come after LastOpened and before LDAP... because the second letters compare
        /// as 'a', then 'b', then 'D' with case ignored.
        /// </summary>
        public static string LblCommand {
            get {
                return ResourceManager.GetString("LblCommand", resourceCulture);
            }
        }

        public static string LblDescription {
            get {
                return ResourceManager.GetString("LblDescription", resourceCulture);
            }
        }

        public static string LblDisplayFormat {
            get {
                return ResourceManager.GetString("LblDisplayFormat", resourceCulture);
            }
        }

        public static string LblDisplayName {
            get {
                return ResourceManager.GetString("LblDisplayName", resourceCulture);
            }
        }

        public static string LblServiceName {
            get {
                return ResourceManager.GetString("LblServiceName", resourceCulture);
            }
        }

        public static string LblStartupType {
            get {
                return ResourceManager.GetString("LblStartupType", resourceCulture);
            }
        }

        /// <summary>
        /// LDAP... keys follow the Lbl... keys since, once case is ignored, 'd' comes after 'b' in
        /// the second letter.
        /// </summary>
        public static string LDAPAddToGroup {
            get {
                return ResourceManager.GetString("LDAPAddToGroup", resourceCulture);
            }
        }

        public static string LDAPAutomaticSyncDescription {
            get {
                return ResourceManager.GetString("LDAPAutomaticSyncDescription", resourceCulture);
            }
        }

        public static string LDAPBranch {
            get {
                return ResourceManager.GetString("LDAPBranch", resourceCulture);
            }
        }

        /// <summary>
        /// The Branch keys run LDAPBranch, LDAPBranchGroup, LDAPBranchTT, LDAPBranchTTGroup,
        /// LDAPBranchTTUser, LDAPBranchUser; each is looked up on its own.
        /// </summary>
        public static string LDAPBranchGroup {
            get {
                return ResourceManager.GetString("LDAPBranchGroup", resourceCulture);
            }
        }

        public static string LDAPBranchTT {
            get {
                return ResourceManager.GetString("LDAPBranchTT", resourceCulture);
            }
        }

        public static string LDAPBranchTTGroup {
            get {
                return ResourceManager.GetString("LDAPBranchTTGroup", resourceCulture);
            }
        }

        public static string LDAPBranchTTUser {
            get {
                return ResourceManager.GetString("LDAPBranchTTUser", resourceCulture);
            }
        }

        public static string LDAPBranchUser {
            get {
                return ResourceManager.GetString("LDAPBranchUser", resourceCulture);
            }
        }

        /// <summary>
        /// This returns text only; it neither builds nor checks any filter expression.
        /// </summary>
        public static string LDAPFilterExpression {
            get {
                return ResourceManager.GetString("LDAPFilterExpression", resourceCulture);
            }
        }

        public static string LDAPFilterExpressionTT {
            get {
                return ResourceManager.GetString("LDAPFilterExpressionTT", resourceCulture);
            }
        }

        public static string LDAPImport {
            get {
                return ResourceManager.GetString("LDAPImport", resourceCulture);
            }
        }

        public static string LDAPRemoveFromGroup {
            get {
                return ResourceManager.GetString("LDAPRemoveFromGroup", resourceCulture);
            }
        }

        public static string LDAPServer {
            get {
                return ResourceManager.GetString("LDAPServer", resourceCulture);
            }
        }

        public static string LDAPServerTT {
            get {
                return ResourceManager.GetString("LDAPServerTT", resourceCulture);
            }
        }

        /// <summary>
        /// LeadingTable ends the LDAP... run's neighbourhood because "Le" sorts after "LD" once
        /// case is ignored, 'e' following 'd'.
        /// </summary>
        public static string LeadingTable {
            get {
                return ResourceManager.GetString("LeadingTable", resourceCulture);
            }
        }

        /// <summary>
        /// LicAdminIsLoggedIn sits before LicenseFile because, after "Lic", 'A' comes before 'e'.
        /// </summary>
        public static string LicAdminIsLoggedIn {
            get {
                return ResourceManager.GetString("LicAdminIsLoggedIn", resourceCulture);
            }
        }

        public static string LicenseFile {
            get {
                return ResourceManager.GetString("LicenseFile", resourceCulture);
            }
        }

        public static string LicenseFileHint {
            get {
                return ResourceManager.GetString("LicenseFileHint", resourceCulture);
            }
        }

        public static string LicenseFileTT {
            get {
                return ResourceManager.GetString("LicenseFileTT", resourceCulture);
            }
        }

        /// <summary>
        /// The stored entry is returned as it is; this getter takes no password or other input and
        /// does not compare anything.
        /// </summary>
        public static string LicenseServerInvalidPassword {
            get {
                return ResourceManager.GetString("LicenseServerInvalidPassword", resourceCulture);
            }
        }

        public static string LicenseServerPassword {
            get {
                return ResourceManager.GetString("LicenseServerPassword", resourceCulture);
            }
        }

        public static string LicenseServerPasswordDialogHeader {
            get {
                return ResourceManager.GetString("LicenseServerPasswordDialogHeader", resourceCulture);
            }
        }

        public static string LicenseServerPasswordHeader {
            get {
                return ResourceManager.GetString("LicenseServerPasswordHeader", resourceCulture);
            }
        }

        public static string LicensesHeader {
            get {
                return ResourceManager.GetString("LicensesHeader", resourceCulture);
            }
        }

        /// <summary>
        /// LicKey comes after LicensesHeader because, after "Lic", 'K' follows 'e' with case
        /// ignored.
        /// </summary>
        public static string LicKey {
            get {
                return ResourceManager.GetString("LicKey", resourceCulture);
            }
        }

        /// <summary>
        /// The key literal matches the identifier letter for letter, so the resource entry has to
        /// carry this same spelling for the lookup to find it.
        /// </summary>
        public static string LicServerShutdownAppilcationsStillRunning {
            get {
                return ResourceManager.GetString("LicServerShutdownAppilcationsStillRunning", resourceCulture);
            }
        }

        /// <summary>
        /// The Licsrv... keys sort after LicServer... because, after "Lics", the next letters
        /// compare as 'r' after 'e'.
        /// </summary>
        public static string LicsrvEventErrorAuthentification {
            get {
                return ResourceManager.GetString("LicsrvEventErrorAuthentification", resourceCulture);
            }
        }

        public static string LicsrvEventErrorIpAdr {
            get {
                return ResourceManager.GetString("LicsrvEventErrorIpAdr", resourceCulture);
            }
        }

        public static string LicsrvEventErrorMainLicSrv {
            get {
                return ResourceManager.GetString("LicsrvEventErrorMainLicSrv", resourceCulture);
            }
        }

        public static string LicsrvEventErrorNotAvail {
            get {
                return ResourceManager.GetString("LicsrvEventErrorNotAvail", resourceCulture);
            }
        }

        public static string LicsrvEventErrorNotInst {
            get {
                return ResourceManager.GetString("LicsrvEventErrorNotInst", resourceCulture);
            }
        }

        public static string LicsrvEventErrorServerTerminated {
            get {
                return ResourceManager.GetString("LicsrvEventErrorServerTerminated", resourceCulture);
            }
        }

        public static string LicsrvEventErrorTimeOver {
            get {
                return ResourceManager.GetString("LicsrvEventErrorTimeOver", resourceCulture);
            }
        }

        public static string LicsrvEventErrorVersion {
            get {
                return ResourceManager.GetString("LicsrvEventErrorVersion", resourceCulture);
            }
        }

        /// <summary>
        /// The Licsrv event keys are grouped by their Error, Info and Warning words only through
        /// alphabetical order; no grouping logic exists in the getters themselves.
        /// </summary>
        public static string LicsrvEventInfoAdmLogin {
            get {
                return ResourceManager.GetString("LicsrvEventInfoAdmLogin", resourceCulture);
            }
        }

        public static string LicsrvEventInfoAdmLogout {
            get {
                return ResourceManager.GetString("LicsrvEventInfoAdmLogout", resourceCulture);
            }
        }

        public static string LicsrvEventInfoConnect {
            get {
                return ResourceManager.GetString("LicsrvEventInfoConnect", resourceCulture);
            }
        }

        public static string LicsrvEventInfoDisconnect {
            get {
                return ResourceManager.GetString("LicsrvEventInfoDisconnect", resourceCulture);
            }
        }

        public static string LicsrvEventInfoFileLock {
            get {
                return ResourceManager.GetString("LicsrvEventInfoFileLock", resourceCulture);
            }
        }

        public static string LicsrvEventInfoFileUnlock {
            get {
                return ResourceManager.GetString("LicsrvEventInfoFileUnlock", resourceCulture);
            }
        }

        public static string LicsrvEventInfoLicLock {
            get {
                return ResourceManager.GetString("LicsrvEventInfoLicLock", resourceCulture);
            }
        }

        public static string LicsrvEventInfoLicUnlock {
            get {
                return ResourceManager.GetString("LicsrvEventInfoLicUnlock", resourceCulture);
            }
        }

        /// <summary>
        /// LicsrvEventInfoLsrvStart and LicsrvEventInfoLsrvStop differ only in their last letters;
        /// a call site using the wrong one still compiles and shows the other entry.
        /// </summary>
        public static string LicsrvEventInfoLsrvStart {
            get {
                return ResourceManager.GetString("LicsrvEventInfoLsrvStart", resourceCulture);
            }
        }

        public static string LicsrvEventInfoLsrvStop {
            get {
                return ResourceManager.GetString("LicsrvEventInfoLsrvStop", resourceCulture);
            }
        }

        public static string LicsrvEventWarningAlive {
            get {
                return ResourceManager.GetString("LicsrvEventWarningAlive", resourceCulture);
            }
        }

        public static string LicsrvEventWarningRemoved {
            get {
                return ResourceManager.GetString("LicsrvEventWarningRemoved", resourceCulture);
            }
        }

        public static string LicsrvEventWarningTimer {
            get {
                return ResourceManager.GetString("LicsrvEventWarningTimer", resourceCulture);
            }
        }

        public static string LicsrvEventWarningUsedCon {
            get {
                return ResourceManager.GetString("LicsrvEventWarningUsedCon", resourceCulture);
            }
        }

        public static string LicsrvEventWarningVersion {
            get {
                return ResourceManager.GetString("LicsrvEventWarningVersion", resourceCulture);
            }
        }

        /// <summary>
        /// Returns a fixed entry; reading it does not change resourceCulture or any other lookup
        /// setting.
        /// </summary>
        public static string Localization {
            get {
                return ResourceManager.GetString("Localization", resourceCulture);
            }
        }

        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }

        public static string LockTheseElementsCannotBeLocked {
            get {
                return ResourceManager.GetString("LockTheseElementsCannotBeLocked", resourceCulture);
            }
        }

        /// <summary>
        /// This returns a message string only; no file size is measured or compared by this getter.
        /// </summary>
        public static string LogFileExceedsLimit {
            get {
                return ResourceManager.GetString("LogFileExceedsLimit", resourceCulture);
            }
        }

        public static string LogFileRequiresLogin {
            get {
                return ResourceManager.GetString("LogFileRequiresLogin", resourceCulture);
            }
        }

        /// <summary>
        /// LogicalCpuCount follows LogFileRequiresLogin because, after "Log", 'i' comes after 'F'
        /// with case ignored; the getter returns text and does not count anything.
        /// </summary>
        public static string LogicalCpuCount {
            get {
                return ResourceManager.GetString("LogicalCpuCount", resourceCulture);
            }
        }

        public static string LogicalName {
            get {
                return ResourceManager.GetString("LogicalName", resourceCulture);
            }
        }

        /// <summary>
        /// The "01" is literal text in the key, not an index; another item would need its own
        /// accessor with its own key string.
        /// </summary>
        public static string LoginHomeItem01 {
            get {
                return ResourceManager.GetString("LoginHomeItem01", resourceCulture);
            }
        }
    }
}
