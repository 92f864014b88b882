using System.Windows;
using System.Windows.Controls.Primitives;

namespace RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop {
    /// <summary>
    /// Wraps a MultiSelector so rows can be selected, edited and dragged.
    /// </summary>
    public interface IMultiSelectorDragAndDropDecorated : IMultiSelectorEditHandler, IDragDropStarter {
        MultiSelector DecoratedMultiSelector { get; }

        bool AllowsMultiSelect { get; }

        /// <summary>
        /// True between BeginUpdateSelectedItems and EndUpdateSelectedItems, which should come in
        /// pairs.
        /// </summary>
        bool IsUpdatingSelectedItems { get; }

        void Connect(MultiSelector selector);

        void Disconnect();

        /// <returns>true if row double click was handled.</returns>
        bool RowDoubleClick(FrameworkElement row);

        bool IsSelected(FrameworkElement row);

        bool IsRow(object row);

        void UnselectAll();

        void BeginUpdateSelectedItems();

        void EndUpdateSelectedItems();

        void SetFocusToRow(FrameworkElement row);

        /// <summary>
        /// Returns the row at the index given.
        /// </summary>
        FrameworkElement GetRow(int endIdx);

        void ScrollIntoView(object row);

        /// <returns>true if row left down was handled.</returns>
        bool RowLeftDown(FrameworkElement row);

        /// <returns>true if row left up was handled.</returns>
        bool RowLeftUp(FrameworkElement row);
    }
}
