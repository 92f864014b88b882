/*
 * Holds string constants naming tab-group controls. Each value is "ux" followed by the identifier,
 * with two exceptions noted below.
 */
namespace RenmeNia.ApplicationFramework.Util; 

public static class ControlNames {

    #region "Tab groups"

    public const string DiaTabGroup = "uxDiaTabGroup";

    public const string SpecTabGroup = "uxSpecTabGroup";

    public const string TblTabGroup = "uxTblTabGroup";

    /// <summary>
    /// The value drops "Tab" from the identifier, giving uxReqGridGroup; PrcGridTabGroup below
    /// likewise gives uxPrcGridGroup.
    /// </summary>
    public const string ReqGridTabGroup = "uxReqGridGroup";

    public const string PrcGridTabGroup = "uxPrcGridGroup";

    public const string DtParTblGroup = "uxDtParTblGroup";

    public const string DtBkmTblGroup = "uxDtBkmTblGroup";

    public const string MapTabGroup = "uxMapTabGroup";

    public const string DBTabGroup = "uxDBTabGroup";

    public const string DiffTabGroup = "uxDiffTabGroup";

    public const string BrowserTabGroup = "uxBrowserTabGroup";

    public const string AnimTabGroup = "uxAnimTabGroup";

    public const string ChangeSetTabGroup = "uxChangeSetTabGroup";

    public const string HistoryTabGroup = "uxHistoryTabGroup";

    public const string ImpactAnalysisTabGroup = "uxImpactAnalysisTabGroup";

    #endregion       
}
