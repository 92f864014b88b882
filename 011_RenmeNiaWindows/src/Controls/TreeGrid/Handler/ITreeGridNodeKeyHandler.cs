/*
 * Maps a tree grid node to an object used as its key.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridNodeKeyHandler {
        object GetKey(ITreeGridNode node);
    }
}
