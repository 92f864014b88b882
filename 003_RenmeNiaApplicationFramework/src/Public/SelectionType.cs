/*
 * Three choices: context element, global selection, or None.
 */
namespace RenmeNia.ApplicationFramework.Public;

public enum SelectionType {
    ContextElement,
    GlobalSelection,
    None
}
