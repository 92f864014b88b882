/*
 * Builds for a node a list of element pairs, each pair forming one virtual row.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridTooltipHandlerVirtualColumns {
        List<Tuple<UIElement, UIElement>> CreateVirtualRows(ITreeGridNode node);
    }
}
