/*
 * Remembers and later restores a position, optionally taking focus. It can be disabled, reset and
 * cloned.
 */
using System;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridPositionHandler : ICloneable {
        bool IsEnabled { get; set; }
        void RememberPosition();

        void RestorePosition(bool catchFocus);

        void Reset();
    }
}
