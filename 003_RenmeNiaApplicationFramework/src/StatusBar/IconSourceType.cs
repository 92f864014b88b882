/*
 * Picks an icon's source: the IconManager or a Uri.
 */
namespace RenmeNia.ApplicationFramework.StatusBar;

public enum IconSourceType {
    IconManager,
    Uri
}
