using System.Collections.Generic;

namespace SOLNONEX.Office.Shared.MouseHelper
{
    /// <summary>
    /// Where a drag from the task pane started: the pointer position over the pane's grid.
    /// </summary>
    public class MouseDragAndDropLocation
    {
        public KeyValuePair<double, double> GridLocation { get; set; }
    }
}
