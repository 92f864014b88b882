/*
 * Three target areas with implicit values 0 to 2.
 */
namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
    public enum SelectTargetArea
    {
        ModelStructure,
        ModelElementList,
        DiagramTree,
    }
}
