/*
 * None, or a double-click or Enter, each plain or with Ctrl or Shift.
 */
namespace RenmeNia.ApplicationFramework.ToolWindowSelectionAction;

public enum ToolWindowSelectionActionState {
    None,
    DoubleClick,
    Enter,
    CtrlDoubleClick,
    CtrlEnter,
    ShiftDoubleClick,
    ShiftEnter
}
