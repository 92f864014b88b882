/*
 * Names window message kinds, from activation and closing through selection, commands, role and
 * change-set switches to export. The 23 members are numbered from 0 (Activated) to 22 (Export) by
 * position, so reordering them changes any stored or cast value.
 */
namespace RenmeNia.ApplicationFramework.Public;

public enum WindowMessageType {
    Activated,
    Deactivated,
    PreCommand,
    Closed,
    Refresh,
    SelectionChanged,
    ContextElementChanged,
    EdgeCourseToDefault,
    ElementsCreated,
    Deleting,
    Unlocking,
    PreClosing,
    Closing,
    LoggingOut,
    OptionChanged,
    Command,
    SwitchRole,
    SwitchChangeSet,
    ComponentDefined,
    CSCommand,
    Hiding,
    ContextMenuChanged,
    Export
}
