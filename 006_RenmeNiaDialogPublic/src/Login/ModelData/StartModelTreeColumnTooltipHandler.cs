using System.Windows;
using System.Windows.Controls;
using RenmeNia.Windows.Controls.TreeGrid;
using RenmeNia.Windows.Controls.TreeGrid.Handler;

namespace RenmeNia.Dialog.Public.Login.ModelData
{
    /// <summary>
    /// A tooltip handler which shows content for <see cref="StartModelTreeData"/> of valid nodes.
    /// </summary>
    public class StartModelTreeColumnTooltipHandler : ITreeGridColumnTooltipHandler
    {
        /// <summary>
        /// Gets or sets whether the tooltip should be hidden.
        /// </summary>
        public bool HideToolTip { get; set; }

        UIElement ITreeGridColumnTooltipHandler.CreateHeader(ITreeGridNode node, TreeGridColumn col)
        {
            return null;
        }

        UIElement ITreeGridColumnTooltipHandler.CreateValue(ITreeGridNode node, TreeGridColumn col)
        {
            // The cast assumes every node in this grid carries StartModelTreeData; any other data
            // type throws InvalidCastException.
            var cur = node.Data;
            var tooltipContent = ((StartModelTreeData) cur).Tooltip;
            // A null tooltip returns no element, so no tooltip is shown for that node.
            if (tooltipContent == null)
                return null;

            // If the content is FrameworkElement, wrap them with a ContentControl
            // so we can avoid the behavior of
            //  "reparent elements, remove elements on tooltip content changed"
            // If the content is not FrameworkElement, they are content of many controls
            // like Button, Label, etc, we must wrap with a ContentPresenter.
            if (tooltipContent is FrameworkElement)
            {
                return new ContentControl {DataContext = node, Content = tooltipContent};
            }
            return new ContentPresenter {DataContext = node, Content = tooltipContent};
        }

        /// <summary>
        /// Resets the handler.
        /// </summary>
        public void Reset()
        {
        }
    }
}
