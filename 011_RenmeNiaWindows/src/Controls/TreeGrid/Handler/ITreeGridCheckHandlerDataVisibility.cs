/*
 * Extends check data with a read-only visibility for the node's check box.
 */
using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridCheckHandlerDataVisibility : ITreeGridCheckHandlerData {
        Visibility CheckBoxVisibility { get; }
    }
}
