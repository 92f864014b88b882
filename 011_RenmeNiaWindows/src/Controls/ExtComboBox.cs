/*
 * Ribbon combo box that, once its template is applied, turns off item-based scrolling in the
 * drop-down's first ScrollViewer so it scrolls by pixels. It also clears the editable text box's
 * context menu. Edit returns that text box, or null before a template exists. GetVisualChild is
 * the depth-first search used to find the ScrollViewer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls
{
    public class ExtComboBox : ActiproSoftware.Windows.Controls.Ribbon.Controls.ComboBox
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            System.Windows.Controls.Primitives.Popup popup = this.GetTemplateChild("PART_Popup") as System.Windows.Controls.Primitives.Popup;
            if (popup != null)
            {
                ScrollViewer scrollViewer = GetVisualChild<ScrollViewer>(popup.Child);
                if (scrollViewer != null)
                {
                    scrollViewer.CanContentScroll = false;
                }
            }
            TextBox textBox = (TextBox)Template.FindName("PART_EditableTextBox", this);
            if (textBox != null)
            {
                textBox.ContextMenu = null; // Default is null, but is setting in Ribbon.
            }
        }

        public TextBox Edit
        {
            get
            {
                return this.Template == null ? null : (TextBox)Template.FindName("PART_EditableTextBox", this);
            }
        }

        /// <summary>
        /// Walks the children in order, testing each child before searching its subtree. It returns
        /// the first descendant of type T found, or null when there is none or no children.
        /// </summary>
        public static T GetVisualChild<T>(DependencyObject referenceVisual) where T : DependencyObject
        {
            DependencyObject child = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(referenceVisual); i++)
            {
                child = VisualTreeHelper.GetChild(referenceVisual, i);
                if (child != null && child is T) break;
                // child is overwritten with the subtree result; when that is null, the loop moves
                // on to the next sibling.
                child = GetVisualChild<T>(child);
                if (child != null && child is T) break;
            }
            return child as T;
        }
    }
}
