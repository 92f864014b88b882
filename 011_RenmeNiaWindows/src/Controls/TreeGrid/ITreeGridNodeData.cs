/*
 * Callbacks that tell node data when it is connected to or disconnected from a node.
 */
namespace RenmeNia.Windows.Controls.TreeGrid {
    public interface ITreeGridNodeData {
        void Connected(ITreeGridNode node);

        void Disconnected(ITreeGridNode node);
    }
}
