/*
 * Lets node data hand back a copy of itself as an object.
 */
namespace RenmeNia.Windows.Controls.TreeGrid {
    public interface ITreeGridNodeClonableData {
        object Clone();
    }
}
