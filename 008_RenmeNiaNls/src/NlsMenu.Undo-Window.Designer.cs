namespace RenmeNia.Nls {
    using System;
    
    
    public partial class NlsMenu {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Label ähnelt.
        /// </summary>
        public static string UndoOperationChangeLabel {
            get {
                return ResourceManager.GetString("UndoOperationChangeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Text Translation ähnelt.
        /// </summary>
        public static string UndoOperationChangeTextTranslation2 {
            get {
                return ResourceManager.GetString("UndoOperationChangeTextTranslation2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Translation ähnelt.
        /// </summary>
        public static string UndoOperationChangeTranslation2 {
            get {
                return ResourceManager.GetString("UndoOperationChangeTranslation2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Translations ähnelt.
        /// </summary>
        public static string UndoOperationChangeTranslations {
            get {
                return ResourceManager.GetString("UndoOperationChangeTranslations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Copy ähnelt.
        /// </summary>
        public static string UndoOperationCopy {
            get {
                return ResourceManager.GetString("UndoOperationCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Copy &amp; Paste ähnelt.
        /// </summary>
        public static string UndoOperationCopyPaste {
            get {
                return ResourceManager.GetString("UndoOperationCopyPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create ähnelt.
        /// </summary>
        public static string UndoOperationCreate2 {
            get {
                return ResourceManager.GetString("UndoOperationCreate2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create ähnelt.
        /// </summary>
        public static string UndoOperationCreate3 {
            get {
                return ResourceManager.GetString("UndoOperationCreate3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cut &amp; Paste ähnelt.
        /// </summary>
        public static string UndoOperationCutPaste {
            get {
                return ResourceManager.GetString("UndoOperationCutPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete ähnelt.
        /// </summary>
        public static string UndoOperationDelete {
            get {
                return ResourceManager.GetString("UndoOperationDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete .../*dds/.../*ddp ähnelt.
        /// </summary>
        public static string UndoOperationDelete2 {
            get {
                return ResourceManager.GetString("UndoOperationDelete2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete Translations ähnelt.
        /// </summary>
        public static string UndoOperationDeleteTranslations {
            get {
                return ResourceManager.GetString("UndoOperationDeleteTranslations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drop ähnelt.
        /// </summary>
        public static string UndoOperationDrop {
            get {
                return ResourceManager.GetString("UndoOperationDrop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Drop .../*.dds/.../*.ddp ähnelt.
        /// </summary>
        public static string UndoOperationDrop2 {
            get {
                return ResourceManager.GetString("UndoOperationDrop2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import Translations ähnelt.
        /// </summary>
        public static string UndoOperationImportTranslations {
            get {
                return ResourceManager.GetString("UndoOperationImportTranslations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lock ähnelt.
        /// </summary>
        public static string UndoOperationLock {
            get {
                return ResourceManager.GetString("UndoOperationLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lock .../*dds/.../*ddp ähnelt.
        /// </summary>
        public static string UndoOperationLock2 {
            get {
                return ResourceManager.GetString("UndoOperationLock2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lock recursively ähnelt.
        /// </summary>
        public static string UndoOperationLockRecursively {
            get {
                return ResourceManager.GetString("UndoOperationLockRecursively", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Merge ähnelt.
        /// </summary>
        public static string UndoOperationMerge {
            get {
                return ResourceManager.GetString("UndoOperationMerge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Merge .../*dds/.../*.ddp ähnelt.
        /// </summary>
        public static string UndoOperationMerge3 {
            get {
                return ResourceManager.GetString("UndoOperationMerge3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Move ähnelt.
        /// </summary>
        public static string UndoOperationMove {
            get {
                return ResourceManager.GetString("UndoOperationMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set label to ähnelt.
        /// </summary>
        public static string UndoOperationSetLabel {
            get {
                return ResourceManager.GetString("UndoOperationSetLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sort Entries ähnelt.
        /// </summary>
        public static string UndoOperationSortEntries {
            get {
                return ResourceManager.GetString("UndoOperationSortEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Split .../*dds/.../*ddp ähnelt.
        /// </summary>
        public static string UndoOperationSplit3 {
            get {
                return ResourceManager.GetString("UndoOperationSplit3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unlock ähnelt.
        /// </summary>
        public static string UndoOperationUnlock {
            get {
                return ResourceManager.GetString("UndoOperationUnlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unlock .../*dds/.../*ddp ähnelt.
        /// </summary>
        public static string UndoOperationUnlock2 {
            get {
                return ResourceManager.GetString("UndoOperationUnlock2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unlock All ähnelt.
        /// </summary>
        public static string UndoOperationUnlockAll {
            get {
                return ResourceManager.GetString("UndoOperationUnlockAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unlock recursively ähnelt.
        /// </summary>
        public static string UndoOperationUnlockRecursively {
            get {
                return ResourceManager.GetString("UndoOperationUnlockRecursively", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Function Call ähnelt.
        /// </summary>
        public static string UndoPropFunctionCall {
            get {
                return ResourceManager.GetString("UndoPropFunctionCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Function Definition ähnelt.
        /// </summary>
        public static string UndoPropFunctionDef {
            get {
                return ResourceManager.GetString("UndoPropFunctionDef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Function Parameters ähnelt.
        /// </summary>
        public static string UndoPropFunctionPars {
            get {
                return ResourceManager.GetString("UndoPropFunctionPars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Name Expression ähnelt.
        /// </summary>
        public static string UndoPropNameExpression {
            get {
                return ResourceManager.GetString("UndoPropNameExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Page Layout ähnelt.
        /// </summary>
        public static string UndoPropPageLayout {
            get {
                return ResourceManager.GetString("UndoPropPageLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Reference ähnelt.
        /// </summary>
        public static string UndoPropReference {
            get {
                return ResourceManager.GetString("UndoPropReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Access Right ähnelt.
        /// </summary>
        public static string UndoPropTypeAccessRight {
            get {
                return ResourceManager.GetString("UndoPropTypeAccessRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Image ähnelt.
        /// </summary>
        public static string UndoPropTypeImage {
            get {
                return ResourceManager.GetString("UndoPropTypeImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Imported Profile ähnelt.
        /// </summary>
        public static string UndoPropTypeImportedProfile {
            get {
                return ResourceManager.GetString("UndoPropTypeImportedProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Label ähnelt.
        /// </summary>
        public static string UndoPropTypeLabel {
            get {
                return ResourceManager.GetString("UndoPropTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Properties ähnelt.
        /// </summary>
        public static string UndoPropTypeProp {
            get {
                return ResourceManager.GetString("UndoPropTypeProp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change .../*.dds/.../*ddp Properties ähnelt.
        /// </summary>
        public static string UndoPropTypeProp2 {
            get {
                return ResourceManager.GetString("UndoPropTypeProp2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Text ähnelt.
        /// </summary>
        public static string UndoPropTypeText {
            get {
                return ResourceManager.GetString("UndoPropTypeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Diagram Options ähnelt.
        /// </summary>
        public static string UndoPropTypeTSOpt {
            get {
                return ResourceManager.GetString("UndoPropTypeTSOpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rename ähnelt.
        /// </summary>
        public static string UndoRename {
            get {
                return ResourceManager.GetString("UndoRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Resize Node ähnelt.
        /// </summary>
        public static string UndoResizeNode {
            get {
                return ResourceManager.GetString("UndoResizeNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save Coordinates ähnelt.
        /// </summary>
        public static string UndoSaveCoord2 {
            get {
                return ResourceManager.GetString("UndoSaveCoord2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save Position and Size ähnelt.
        /// </summary>
        public static string UndoSaveSpec {
            get {
                return ResourceManager.GetString("UndoSaveSpec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Restore Default Size ähnelt.
        /// </summary>
        public static string UndoSetSizeToDefault {
            get {
                return ResourceManager.GetString("UndoSetSizeToDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unlock ähnelt.
        /// </summary>
        public static string Unlock {
            get {
                return ResourceManager.GetString("Unlock", resourceCulture);
            }
        }
        
        public static string UnlockAll {
            get {
                return ResourceManager.GetString("UnlockAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Removes the checkout of all checked out files ähnelt.
        /// </summary>
        public static string UnlockAllTT {
            get {
                return ResourceManager.GetString("UnlockAllTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Recursively Unlock ähnelt.
        /// </summary>
        public static string UnlockRecursive {
            get {
                return ResourceManager.GetString("UnlockRecursive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Removes the selected files and all sub files from checkout ähnelt.
        /// </summary>
        public static string UnlockRecursiveTT {
            get {
                return ResourceManager.GetString("UnlockRecursiveTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Removes the checkout of the selected files ähnelt.
        /// </summary>
        public static string UnlockTT {
            get {
                return ResourceManager.GetString("UnlockTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unpin ähnelt.
        /// </summary>
        public static string Unpin {
            get {
                return ResourceManager.GetString("Unpin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create/Update/Delete profiles ähnelt.
        /// </summary>
        public static string UpdateProfiles {
            get {
                return ResourceManager.GetString("UpdateProfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creates/updates profiles in the installation, or deletes profiles, using the changes of profiles in the installation ähnelt.
        /// </summary>
        public static string UpdateProfilesTT {
            get {
                return ResourceManager.GetString("UpdateProfilesTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Project license server … ähnelt.
        /// </summary>
        public static string UpdateProjectLicenseServer {
            get {
                return ResourceManager.GetString("UpdateProjectLicenseServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set the project license server ähnelt.
        /// </summary>
        public static string UpdateProjectLicenseServerTT {
            get {
                return ResourceManager.GetString("UpdateProjectLicenseServerTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Generate SVG ähnelt.
        /// </summary>
        public static string UpdateSvg {
            get {
                return ResourceManager.GetString("UpdateSvg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Update the SVG icons in the selected diagram or all diagrams ähnelt.
        /// </summary>
        public static string UpdateSvgTT {
            get {
                return ResourceManager.GetString("UpdateSvgTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New … ähnelt.
        /// </summary>
        public static string UserConf_New {
            get {
                return ResourceManager.GetString("UserConf_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Assign groups ähnelt.
        /// </summary>
        public static string UserConfig_AssignGroups {
            get {
                return ResourceManager.GetString("UserConfig_AssignGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the dialog for assigning groups to members&apos; groups ähnelt.
        /// </summary>
        public static string UserConfig_AssignGroupsTT {
            get {
                return ResourceManager.GetString("UserConfig_AssignGroupsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Assign members ähnelt.
        /// </summary>
        public static string UserConfig_AssignMembers {
            get {
                return ResourceManager.GetString("UserConfig_AssignMembers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the dialog for assigning members to a group ähnelt.
        /// </summary>
        public static string UserConfig_AssignMembersTT {
            get {
                return ResourceManager.GetString("UserConfig_AssignMembersTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Permission assignments ähnelt.
        /// </summary>
        public static string UserConfig_CopyGroups {
            get {
                return ResourceManager.GetString("UserConfig_CopyGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the dialog for copying group assignments between groups ähnelt.
        /// </summary>
        public static string UserConfig_CopyGroupsTT {
            get {
                return ResourceManager.GetString("UserConfig_CopyGroupsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the dialog for copying access rule assignments between roles ähnelt.
        /// </summary>
        public static string UserConfig_CopyRolesTT {
            get {
                return ResourceManager.GetString("UserConfig_CopyRolesTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete ähnelt.
        /// </summary>
        public static string UserConfig_Delete {
            get {
                return ResourceManager.GetString("UserConfig_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deletes the selected objects ähnelt.
        /// </summary>
        public static string UserConfig_DeleteTT {
            get {
                return ResourceManager.GetString("UserConfig_DeleteTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Go to excluding rule ähnelt.
        /// </summary>
        public static string UserConfig_GotoExcludingRule {
            get {
                return ResourceManager.GetString("UserConfig_GotoExcludingRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Select the access rule that excludes this access ähnelt.
        /// </summary>
        public static string UserConfig_GotoExcludingRuleTT {
            get {
                return ResourceManager.GetString("UserConfig_GotoExcludingRuleTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Go to owner ähnelt.
        /// </summary>
        public static string UserConfig_GotoOwner {
            get {
                return ResourceManager.GetString("UserConfig_GotoOwner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Selects the owner of the current object ähnelt.
        /// </summary>
        public static string UserConfig_GotoOwnerTT {
            get {
                return ResourceManager.GetString("UserConfig_GotoOwnerTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Modify ähnelt.
        /// </summary>
        public static string UserConfig_Modify {
            get {
                return ResourceManager.GetString("UserConfig_Modify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Modifies the selected object ähnelt.
        /// </summary>
        public static string UserConfig_ModifyTT {
            get {
                return ResourceManager.GetString("UserConfig_ModifyTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Searching for objects ähnelt.
        /// </summary>
        public static string UserConfig_RefreshBtnTT {
            get {
                return ResourceManager.GetString("UserConfig_RefreshBtnTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New Administration Rule ähnelt.
        /// </summary>
        public static string UserConfNewAdminRule {
            get {
                return ResourceManager.GetString("UserConfNewAdminRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create new administration rule ähnelt.
        /// </summary>
        public static string UserConfNewAdminRuleTT {
            get {
                return ResourceManager.GetString("UserConfNewAdminRuleTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New Group ähnelt.
        /// </summary>
        public static string UserConfNewGroup {
            get {
                return ResourceManager.GetString("UserConfNewGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create new user accounts group ähnelt.
        /// </summary>
        public static string UserConfNewGroupTT {
            get {
                return ResourceManager.GetString("UserConfNewGroupTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MDL Admin Rule ähnelt.
        /// </summary>
        public static string UserConfNewMdladmRule {
            get {
                return ResourceManager.GetString("UserConfNewMdladmRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create new MDL administration rule ähnelt.
        /// </summary>
        public static string UserConfNewMdladmRuleTT {
            get {
                return ResourceManager.GetString("UserConfNewMdladmRuleTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New Role ähnelt.
        /// </summary>
        public static string UserConfNewRole {
            get {
                return ResourceManager.GetString("UserConfNewRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create new access rule role ähnelt.
        /// </summary>
        public static string UserConfNewRoleTT {
            get {
                return ResourceManager.GetString("UserConfNewRoleTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New Access Rule ähnelt.
        /// </summary>
        public static string UserConfNewRule {
            get {
                return ResourceManager.GetString("UserConfNewRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create new access rule ähnelt.
        /// </summary>
        public static string UserConfNewRuleTT {
            get {
                return ResourceManager.GetString("UserConfNewRuleTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New User ähnelt.
        /// </summary>
        public static string UserConfNewUser {
            get {
                return ResourceManager.GetString("UserConfNewUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creates new user accounts ähnelt.
        /// </summary>
        public static string UserConfNewUserTT {
            get {
                return ResourceManager.GetString("UserConfNewUserTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New Version Rule ähnelt.
        /// </summary>
        public static string UserConfNewVersionRule {
            get {
                return ResourceManager.GetString("UserConfNewVersionRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create new version administration rule ähnelt.
        /// </summary>
        public static string UserConfNewVersionRuleTT {
            get {
                return ResourceManager.GetString("UserConfNewVersionRuleTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exit ähnelt.
        /// </summary>
        public static string UserExit {
            get {
                return ResourceManager.GetString("UserExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exits the NLS ähnelt.
        /// </summary>
        public static string UserExitTT {
            get {
                return ResourceManager.GetString("UserExitTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export ähnelt.
        /// </summary>
        public static string UserExport {
            get {
                return ResourceManager.GetString("UserExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the export dialog to export a model into a file ähnelt.
        /// </summary>
        public static string UserExportTT {
            get {
                return ResourceManager.GetString("UserExportTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LDAP Sync… ähnelt.
        /// </summary>
        public static string UserLDAPSync {
            get {
                return ResourceManager.GetString("UserLDAPSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the LDAP Synchronization Wizard ähnelt.
        /// </summary>
        public static string UserLDAPSyncTT {
            get {
                return ResourceManager.GetString("UserLDAPSyncTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load ähnelt.
        /// </summary>
        public static string UserLoad {
            get {
                return ResourceManager.GetString("UserLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the load dialog to load a model from a file ähnelt.
        /// </summary>
        public static string UserLoadTT {
            get {
                return ResourceManager.GetString("UserLoadTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User &amp; Administration ähnelt.
        /// </summary>
        public static string UserRibbonTitle {
            get {
                return ResourceManager.GetString("UserRibbonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sync ähnelt.
        /// </summary>
        public static string UserSyncRibbonGroup {
            get {
                return ResourceManager.GetString("UserSyncRibbonGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Validation ähnelt.
        /// </summary>
        public static string Validation {
            get {
                return ResourceManager.GetString("Validation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verify ähnelt.
        /// </summary>
        public static string VerifyModel {
            get {
                return ResourceManager.GetString("VerifyModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verify Model ähnelt.
        /// </summary>
        public static string VerifyModelButtonText {
            get {
                return ResourceManager.GetString("VerifyModelButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Initiates the model verification process according to the selected rule(s) ähnelt.
        /// </summary>
        public static string VerifyModelTT {
            get {
                return ResourceManager.GetString("VerifyModelTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Recently Used Rules ähnelt.
        /// </summary>
        public static string VerifyRecent {
            get {
                return ResourceManager.GetString("VerifyRecent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die List of recently used rules ähnelt.
        /// </summary>
        public static string VerifyRecentTT {
            get {
                return ResourceManager.GetString("VerifyRecentTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rules ähnelt.
        /// </summary>
        public static string VerifyRuleSets {
            get {
                return ResourceManager.GetString("VerifyRuleSets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lists standard rule sets found in current installation ähnelt.
        /// </summary>
        public static string VerifyRuleSetsTT {
            get {
                return ResourceManager.GetString("VerifyRuleSetsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set login credentials ähnelt.
        /// </summary>
        public static string VersionAdminLoginTT {
            get {
                return ResourceManager.GetString("VersionAdminLoginTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Backup ähnelt.
        /// </summary>
        public static string VersionBackup {
            get {
                return ResourceManager.GetString("VersionBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creates a backup of the selected version and saves it to a user-selected directory ähnelt.
        /// </summary>
        public static string VersionBackupBackstageText {
            get {
                return ResourceManager.GetString("VersionBackupBackstageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creates a backup of the selected version and saves it to a user-selected directory ähnelt.
        /// </summary>
        public static string VersionBackupTT {
            get {
                return ResourceManager.GetString("VersionBackupTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create ähnelt.
        /// </summary>
        public static string VersionCreate {
            get {
                return ResourceManager.GetString("VersionCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create a new database from the selected version on the server. If the version does not have a persistent meta schema, one will be generated ähnelt.
        /// </summary>
        public static string VersionCreateBackstageText {
            get {
                return ResourceManager.GetString("VersionCreateBackstageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create branch from latest update ähnelt.
        /// </summary>
        public static string VersionCreateBranchFromLatestUpdate {
            get {
                return ResourceManager.GetString("VersionCreateBranchFromLatestUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create a branch in the selected version from the most recent automatic backup ähnelt.
        /// </summary>
        public static string VersionCreateBranchFromLatestUpdateTT {
            get {
                return ResourceManager.GetString("VersionCreateBranchFromLatestUpdateTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create a new database from the selected version on the server. If the version does not have a persistent meta schema, one will be generated ähnelt.
        /// </summary>
        public static string VersionCreateTT {
            get {
                return ResourceManager.GetString("VersionCreateTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete ähnelt.
        /// </summary>
        public static string VersionDelete {
            get {
                return ResourceManager.GetString("VersionDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deletes the selected version ähnelt.
        /// </summary>
        public static string VersionDeleteTT {
            get {
                return ResourceManager.GetString("VersionDeleteTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sets the description of the selected version ähnelt.
        /// </summary>
        public static string VersionEditPropertiesTT {
            get {
                return ResourceManager.GetString("VersionEditPropertiesTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Init ähnelt.
        /// </summary>
        public static string VersionInit {
            get {
                return ResourceManager.GetString("VersionInit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Initializes an empty database with or without basic operation meta data for the selected version ähnelt.
        /// </summary>
        public static string VersionInitTT {
            get {
                return ResourceManager.GetString("VersionInitTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Move ähnelt.
        /// </summary>
        public static string VersionMove {
            get {
                return ResourceManager.GetString("VersionMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Moves the selected version to a new client and/or database server ähnelt.
        /// </summary>
        public static string VersionMoveTT {
            get {
                return ResourceManager.GetString("VersionMoveTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Open ähnelt.
        /// </summary>
        public static string VersionOpen {
            get {
                return ResourceManager.GetString("VersionOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the selected version as a new tab in the current NLS session ähnelt.
        /// </summary>
        public static string VersionOpenBackstageText {
            get {
                return ResourceManager.GetString("VersionOpenBackstageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Open Configuration ähnelt.
        /// </summary>
        public static string VersionOpenConfiguration {
            get {
                return ResourceManager.GetString("VersionOpenConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the selected version as a new tab in the current NLS session using an existing configuration branch ähnelt.
        /// </summary>
        public static string VersionOpenConfigurationTT {
            get {
                return ResourceManager.GetString("VersionOpenConfigurationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the selected version as a new tab in the current NLS session ähnelt.
        /// </summary>
        public static string VersionOpenTT {
            get {
                return ResourceManager.GetString("VersionOpenTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Recover ähnelt.
        /// </summary>
        public static string VersionRecover {
            get {
                return ResourceManager.GetString("VersionRecover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Recovery… ähnelt.
        /// </summary>
        public static string VersionRecoverTT {
            get {
                return ResourceManager.GetString("VersionRecoverTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scan ähnelt.
        /// </summary>
        public static string VersionScan {
            get {
                return ResourceManager.GetString("VersionScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scans the selected version for a given model file ähnelt.
        /// </summary>
        public static string VersionScanTT {
            get {
                return ResourceManager.GetString("VersionScanTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set deletion mark… ähnelt.
        /// </summary>
        public static string VersionSetDeletionMark {
            get {
                return ResourceManager.GetString("VersionSetDeletionMark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sets deletion mark on the selected version ähnelt.
        /// </summary>
        public static string VersionSetDeletionMarkTT {
            get {
                return ResourceManager.GetString("VersionSetDeletionMarkTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set &apos;Protect for shutdown&apos; ähnelt.
        /// </summary>
        public static string VersionSetProtectShutdown {
            get {
                return ResourceManager.GetString("VersionSetProtectShutdown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sets the &lt;code&gt;@PROTECTED_SHUTDOWN&lt;/code&gt; flag on the selected version ähnelt.
        /// </summary>
        public static string VersionSetProtectShutdownTT {
            get {
                return ResourceManager.GetString("VersionSetProtectShutdownTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set write protection ähnelt.
        /// </summary>
        public static string VersionSetWriteProtection {
            get {
                return ResourceManager.GetString("VersionSetWriteProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sets write access on the selected version ähnelt.
        /// </summary>
        public static string VersionSetWriteProtectionTT {
            get {
                return ResourceManager.GetString("VersionSetWriteProtectionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        public static string VersionStart {
            get {
                return ResourceManager.GetString("VersionStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Starts the selected version and allows/enables its use in this NLS session ähnelt.
        /// </summary>
        public static string VersionStartBackstageText {
            get {
                return ResourceManager.GetString("VersionStartBackstageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Starts the selected version and allows/enables its use in this NLS session ähnelt.
        /// </summary>
        public static string VersionStartTT {
            get {
                return ResourceManager.GetString("VersionStartTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stop ähnelt.
        /// </summary>
        public static string VersionStop {
            get {
                return ResourceManager.GetString("VersionStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stops the selected version ähnelt.
        /// </summary>
        public static string VersionStopBackstageText {
            get {
                return ResourceManager.GetString("VersionStopBackstageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stops the selected version ähnelt.
        /// </summary>
        public static string VersionStopTT {
            get {
                return ResourceManager.GetString("VersionStopTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Update ähnelt.
        /// </summary>
        public static string VersionUpdate {
            get {
                return ResourceManager.GetString("VersionUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Updates the persistent meta schema of the selected version ähnelt.
        /// </summary>
        public static string VersionUpdateTT {
            get {
                return ResourceManager.GetString("VersionUpdateTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die View Change Sets ähnelt.
        /// </summary>
        public static string ViewChangeSets {
            get {
                return ResourceManager.GetString("ViewChangeSets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Label Color ähnelt.
        /// </summary>
        public static string ViewLabelColor {
            get {
                return ResourceManager.GetString("ViewLabelColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the Select a color dialog for line notation selecting ähnelt.
        /// </summary>
        public static string ViewLabelColorTT {
            get {
                return ResourceManager.GetString("ViewLabelColorTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stereotype Color ähnelt.
        /// </summary>
        public static string ViewStereoColor {
            get {
                return ResourceManager.GetString("ViewStereoColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the Select a color dialog for about stereotype selecting ähnelt.
        /// </summary>
        public static string ViewStereoColorTT {
            get {
                return ResourceManager.GetString("ViewStereoColorTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User Color ähnelt.
        /// </summary>
        public static string ViewUserColor {
            get {
                return ResourceManager.GetString("ViewUserColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the Select a color dialog for about user frame selecting ähnelt.
        /// </summary>
        public static string ViewUserColorTT {
            get {
                return ResourceManager.GetString("ViewUserColorTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New Tab Group ähnelt.
        /// </summary>
        public static string WindowNewTabGroup {
            get {
                return ResourceManager.GetString("WindowNewTabGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creates a new group of the currently selected tab.
        ///If the tab is notselected, creates a new empty group ähnelt.
        /// </summary>
        public static string WindowNewTabGroupTT {
            get {
                return ResourceManager.GetString("WindowNewTabGroupTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Next Tab Group ähnelt.
        /// </summary>
        public static string WindowNextTabGroup {
            get {
                return ResourceManager.GetString("WindowNextTabGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the next tab group ähnelt.
        /// </summary>
        public static string WindowNextTabGroupTT {
            get {
                return ResourceManager.GetString("WindowNextTabGroupTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Previous Tab Group ähnelt.
        /// </summary>
        public static string WindowPreviousTabGroup {
            get {
                return ResourceManager.GetString("WindowPreviousTabGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Opens the previous tab group ähnelt.
        /// </summary>
        public static string WindowPreviousTabGroupTT {
            get {
                return ResourceManager.GetString("WindowPreviousTabGroupTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reset Positions ähnelt.
        /// </summary>
        public static string WindowResetPositions {
            get {
                return ResourceManager.GetString("WindowResetPositions", resourceCulture);
            }
        }
    }
}
