/*
 * Two-valued choice, All or Version, for the quick-diff right model.
 */
namespace RenmeNia.ApplicationFramework.Public.Differences;

public enum QuickDiffRightModelType {
    All,
    Version
}
