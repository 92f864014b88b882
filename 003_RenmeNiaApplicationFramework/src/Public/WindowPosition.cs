/*
 * Six window slots, numbered 0 (Results) through 5 (Document).
 */
namespace RenmeNia.ApplicationFramework.Public;

public enum WindowPosition {
    Results,
    Navigation,
    Preview,
    Details,
    Properties,
    Document
}
