using System.Collections;
using System.Windows;
using System.Windows.Input;

namespace RenmeNia.Controls.ExtTreeView
{
    /// <summary>
    /// Supplies the nodes of a TreeList and receives its node and input events.
    /// </summary>
    public interface ITreeModel
    {
        /// <summary>
        /// The children of parent; null asks for the top level.
        /// </summary>
        IEnumerable GetChildren(object parent);
        bool HasChildren(object parent);
        void NodeExpanded(object node);
        void NodeCollapsed(object node);
        void NodeFirstExpanded(object node);
        /// <summary>
        /// Returns true when the double click was handled.
        /// </summary>
        bool MouseDoubleClick(object node);
        void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e);
        void SelectionChanged(RoutedEventArgs e);
        void KeyDown(KeyEventArgs e);
        void MouseMove(object sender, MouseEventArgs e);
        void MouseLeave(object sender, MouseEventArgs e);
        void MouseDown(object sender, MouseEventArgs e);
        void MouseUp(object sender, MouseEventArgs e);
        void MouseLeftButtonUp(object sender, MouseButtonEventArgs e);
        void MouseLeftButtonDown(object sender, MouseButtonEventArgs e);
        void ExpanderPreviewLeftButtonUp(object sender, MouseButtonEventArgs e);
    }
}
