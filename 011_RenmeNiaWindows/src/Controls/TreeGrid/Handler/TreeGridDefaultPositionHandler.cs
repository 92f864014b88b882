/*
 * Keeps the list's scroll position across a rebuild. RememberPosition stores the key of the first
 * fully visible row, and RestorePosition scrolls back to the shown node with an equal key. Keys
 * come from the tree's node key handler, optionally passed through transformKey. Clone is shallow,
 * so the copy shares the tree and the transform.
 */
using System;
using System.Linq;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
    /// <summary>
    /// Remembers the first fully visible row by its key (optionally mapped by transformKey) and
    /// scrolls that row into view again.
    /// </summary>
    public class TreeGridDefaultPositionHandler : ITreeGridPositionHandler
    {
        private readonly ITreeGridInternal _tree;
        private readonly Func<object, object> _transformKey;
        private object _firstVisibleKey;

        public TreeGridDefaultPositionHandler(ITreeGridInternal tree, Func<object, object> transformKey = null)
        {
            _tree = tree;
            _transformKey = transformKey;
            IsEnabled = true;
        }

        public bool IsEnabled { get; set; }

        private object GetKey(ITreeGridNode node)
        {
            object key = _tree.NodeKeyHandler.GetKey(node);
            // When transformKey is given, both the stored key and the keys compared on restore go
            // through it, so the two sides always match in form.
            return _transformKey != null ? _transformKey(key) : key;
        }

        public void RememberPosition()
        {
            if (!IsEnabled)
                return;
            // Only fully visible rows count (includeIncomplete false); when nothing is visible the
            // stored key becomes null and the next restore does nothing.
            ITreeGridNode first = _tree.GetVisibleNodes(false).FirstOrDefault();
            _firstVisibleKey = first != null ? GetKey(first) : null;
        }

        public void RestorePosition(bool catchFocus)
        {
            if (!IsEnabled || _firstVisibleKey == null)
                return;
            // Linear search over the shown nodes with Equals; the scroll is queued and takes focus
            // only if asked.
            ITreeGridNode node = _tree.ShownNodes.FirstOrDefault(n => Equals(GetKey(n), _firstVisibleKey));
            if (node != null)
                _tree.BeginScrollToItem(node, catchFocus);
        }

        public void Reset()
        {
            _firstVisibleKey = null;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
