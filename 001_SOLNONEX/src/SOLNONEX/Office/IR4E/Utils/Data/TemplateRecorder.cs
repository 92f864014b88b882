namespace SOLNONEX.Office.IR4E.Utils.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Microsoft.Office.Interop.Excel;

    using SOLNONEX.Office.Shared.ApplicationLog;
    using SOLNONEX.Office.Shared.Interfaces;
    using SOLNONEX.Office.Shared.Interfaces.ExcelInterfaces;

    using Range = Microsoft.Office.Interop.Excel.Range;

    using SOLNONEX.Office.IR4E.Utils.Helpers;

    /// <summary>
    /// This class is ctreated as a kind of fast storage for inserting the new buildingblock data when re- Synchronizing.
    /// </summary>
    public class TemplateRecorder
    {
        /// <summary>
        /// Gets or sets the anchor node.
        /// </summary>
        /// <value>The anchor node.</value>
        public ITableElementNode AnchorNode { get; set; }

        /// <summary>
        /// Gets or sets the elements under the anchor.
        /// </summary>
        /// <value>The elements under.</value>
        public List<ITableElementNode> ElementsUnder { get; set; }

        /// <summary>
        /// Gets or sets the anchor text, since we need it when reconnecting/ resynchronizing
        /// </summary>
        /// <value>The anchor text.</value>
        public string AnchorText { get; set; }

        /// <summary>
        /// Gets or sets the range of the table that was there before
        /// </summary>
        /// <value>The range of the data.</value>
        public Tuple<int, int, int, int> RangeData { get; set; }

        /// <summary>
        /// Gets or sets the insertion range.
        /// </summary>
        /// <value>The insertion range.</value>
        public Range InsertionRange
        {
            get
            {
                if (this.RangeData != null)
                {
                    Worksheet sheet = ExcelSelection.Instance.SelectedSheet;
                    // Rebuilds the range on whichever sheet is selected now, not the sheet it was
                    // recorded on. RangeData holds (first row, first column, row count, column
                    // count), so (5, 2, 3, 4) gives B5:E7.
                    return sheet.Range[sheet.Cells[this.RangeData.Item1, this.RangeData.Item2], sheet.Cells[this.RangeData.Item1 + this.RangeData.Item3 - 1, this.RangeData.Item2 + this.RangeData.Item4 - 1]];
                }
                else
                {
                    return null;
                }
            }

            set
            {
                if (value != null)
                {
                    // Only the position and size are stored, not the COM range itself, so the
                    // recorder keeps no live reference into the workbook.
                    this.RangeData = new Tuple<int, int, int, int>(value.Row, value.Column, value.Rows.Count, value.Columns.Count);
                }
                else
                {
                    this.RangeData = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the current template.
        /// </summary>
        /// <value>The current template.</value>
        public SerializableBBT CurrentTemplate { get; set; }

        /// <summary>
        /// Gets or sets the anchor cell range.
        /// </summary>
        /// <value>The anchor cell range.</value>
        public SerializableCell AnchorCellRange { get; set; }

        /// <summary>
        /// Gets or sets the stored recorder. Static to allow access throughout the project.
        /// </summary>
        /// <value>The stored recorder.</value>
        public static TemplateRecorder StoredRecorder { get; set; }

        /// <summary>
        /// Builds the recorder for the given anchor
        /// </summary>
        /// <param name="anchor">The anchor.</param>
        /// <param name="newTemplate">The new template.</param>
        /// <returns>the fitting template recorder object.</returns>
        public static TemplateRecorder BuildRecorder(AnchorObject anchor, SerializableBBT newTemplate = null)
        {
            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();

                // Column is always fixed to 1. Only the row of the first cell of the table range
                // is taken from the anchor.
                CellPoint p = new CellPoint { Column = 1, Row = ExcelCOMMethods.Instance.GetRange(anchor.TableRange, 0, 1).Row };

                var recorder = new TemplateRecorder();
                // A failure while reading the cell above the table is ignored. AnchorCellRange and
                // AnchorText then stay null, and the recorder is still built.
                try
                {
                    recorder.AnchorCellRange = TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.CreateSerializableCell(anchor.TableRange[0, 1], p, ref dic, true);
                    recorder.AnchorText = anchor.TableRange[0, 1].Text;
                }
                catch (Exception)
                {
                }

                // A template passed in takes precedence over the one stored on the anchor.
                recorder.CurrentTemplate = (newTemplate != null) ? newTemplate : anchor.BuildingBlockTemplate;
                recorder.ElementsUnder = new List<ITableElementNode>();
                // Elements are added in the sorted order, so the insertion order follows the
                // model's ordering rather than the anchor's list order.
                foreach (IRequirement req in Globals.Ribbons.ExcelRibbon.SortElements(anchor.ItemsUnder, TaskPaneHelper.Instance.GetCurrentCache.Model))
                {
                    recorder.ElementsUnder.Add(TaskPaneHelper.Instance.GetCurrentCache.Roots[req.UUID]);
                }

                // With no elements under the anchor there is nothing to reinsert, so no recorder
                // is returned.
                if (recorder.ElementsUnder == null || recorder.ElementsUnder.Count == 0)
                {
                    return null;
                }

                recorder.AnchorNode = TaskPaneHelper.Instance.GetCurrentCache.Roots[anchor.UUID];
                if (recorder.AnchorNode == null)
                {
                    return null;
                }

                // Clears any earlier RangeData before the new range is recorded.
                recorder.InsertionRange = null;
                // The insertion point is the row directly after the anchor's start range.
                recorder.InsertionRange = anchor.RangeStart.Offset[1, 0];

                return recorder;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and null is returned, so callers must handle a null
                // recorder.
                ApplicationLogManager.ProcessError(ex, null, false);
            }

            return null;
        }
    }
}
