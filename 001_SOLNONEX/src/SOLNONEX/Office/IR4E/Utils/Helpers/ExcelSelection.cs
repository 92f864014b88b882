/*
 * Tracks Excel's current selection and answers questions about it. ChangeSelection takes a range,
 * works out its top-left and bottom-right cells, stores them as SelectionStart and SelectionEnd,
 * and raises SelectionChanged only when either corner moved. SelectedRange and SelectedSheet read
 * the live selection and active sheet from the application on each access and hand them to
 * COMObjectReleaser. The remaining methods compare range bounds, check whether a block of cells
 * all belong to one managed object by UUID, and select the cells of a requirement element on a
 * worksheet.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.IR4E.Utils.ComHelper;
using SOLNONEX.Office.IR4E.Utils.Data;


namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    public class ExcelSelection
    {
        #region Singleton
        private static ExcelSelection _instance;
        /// <summary>
        /// Top-left corner of the last range passed to ChangeSelection; null until the first call.
        /// </summary>
        private CellPoint _selectionStart;
        /// <summary>
        /// Bottom-right corner of that same range.
        /// </summary>
        private CellPoint _selectionEnd;
        public static ExcelSelection Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new ExcelSelection();
                }
                return _instance;
            }
        }

        #endregion
        #region Private
        private ExcelSelection()
        {

        }
        #endregion
        
        #region Events

        /// <summary>
        /// Handlers receive the new start and end corners together with the range itself.
        /// </summary>
        public event EventHandler<ExcelSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise handlers run synchronously before
        /// ChangeSelection returns.
        /// </summary>
        private void RaiseSelectionChanged(CellPoint newStart, CellPoint newEnd, Excel.Range newRange)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, new ExcelSelectionChangedEventArgs(newStart, newEnd, newRange));
            }
        }
        #endregion

        #region Public Properties
        public CellPoint SelectionStart
        {
            get {return _selectionStart;}
            // The stored point is replaced only when the new one is a different object with a
            // different row or column. Assigning an equal point keeps the old instance, while null
            // is accepted whenever the current point is not null.
            private set
            {
                if (!ReferenceEquals(_selectionStart, value))
                {
                    if (value != null && _selectionStart!= null)
                    {
                        if (value.Column == _selectionStart.Column && value.Row == _selectionStart.Row)
                        {
                            return;
                        }
                    }
                    _selectionStart = value;
                }
            }
        }

        public CellPoint SelectionEnd
        {
            get { return _selectionEnd; }
            // Same rule as SelectionStart: a point with equal row and column keeps the existing
            // instance.
            private set
            {
                if (!ReferenceEquals(_selectionEnd ,value))
                {
                    if (value != null && _selectionEnd != null)
                    {
                        if (value.Column == _selectionEnd.Column && value.Row == _selectionEnd.Row)
                        {
                            
                            return;
                        }
                    }
                    _selectionEnd = value;
                }
            }
        }

        /// <summary>
        /// Read fresh from Application.Selection on every access; the cast yields null when the
        /// selection is not a range, such as a selected shape or chart. Each returned range is
        /// registered with COMObjectReleaser for later release.
        /// </summary>
        public Excel.Range SelectedRange
        {
            get 
            { 
                Excel.Range range = ExcelCOMMethods.Instance.Application.Selection as Excel.Range;
                COMObjectReleaser.Instance.KeepForRelease(range);
                return range;
            }
            private set
            {
                //dont change selection this way!
            }
        }
        /// <summary>
        /// Null when the active sheet is a chart sheet rather than a worksheet; like SelectedRange,
        /// the object is registered for release.
        /// </summary>
        public Excel.Worksheet SelectedSheet
        {
            get
            {
                Excel.Worksheet ws = ExcelCOMMethods.Instance.Application.ActiveSheet as Excel.Worksheet;
                COMObjectReleaser.Instance.KeepForRelease(ws); 
                return ws;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Throws on null. For B2:D5 the start becomes row 2, column 2 and the end becomes row 5,
        /// column 4, taken from the cell at relative position (1,1) and the cell at (row count,
        /// column count). Each corner is replaced only when it differs from the stored one. The
        /// event fires once if either corner moved, so reselecting the same block raises nothing.
        /// </summary>
        public void ChangeSelection(Excel.Range newRange)
        {
            if (newRange == null)
            {
                throw new ArgumentNullException("newRange");
            }
            this.SelectedRange = newRange;
            int row1 = ExcelCOMMethods.Instance.GetRange(newRange, 1, 1).Row;
            int col1 = ExcelCOMMethods.Instance.GetRange(newRange, 1, 1).Column;
            // Indexing by the row and column counts reaches the bottom-right cell, which gives the
            // end corner.
            int row2 = ExcelCOMMethods.Instance.GetRange(newRange, ExcelCOMMethods.Instance.GetRowsCount(newRange), ExcelCOMMethods.Instance.GetColumnsCount(newRange)).Row;
            int col2 = ExcelCOMMethods.Instance.GetRange(newRange, ExcelCOMMethods.Instance.GetRowsCount(newRange), ExcelCOMMethods.Instance.GetColumnsCount(newRange)).Column;
            // Either corner branch below may set this, so one event covers a change to the start,
            // the end or both.
            bool changed = false;

            if (this.SelectionStart != null)
            {
                if (col1 != this.SelectionStart.Column || row1 != this.SelectionStart.Row)
                {
                    changed = true;
                    this.SelectionStart = new CellPoint()
                    {
                        Column = col1,
                        Row = row1
                    };

                }
            }
            else
            {
                this.SelectionStart = new CellPoint() 
                { 
                    Column = col1, 
                    Row = row1 
                };
                changed = true;
            }
            if (this.SelectionEnd != null) 
            {
                if (col2 != this.SelectionEnd.Column || row2 != this.SelectionEnd.Row)
                {
                    changed = true;
                    this.SelectionEnd = new CellPoint() 
                    { 
                        Column = col2,
                        Row = row2
                    };
                }
            }
            else
            {
                this.SelectionEnd = new CellPoint()
                {
                    Column = col2,
                    Row = row2
                };
                changed = true;
            }


                if (changed)
                {
                    RaiseSelectionChanged(SelectionStart, SelectionEnd, newRange);
                }
            
        }

        /// <summary>
        /// Returns false when the element's UUID is not tracked on the sheet, has no managed
        /// object, or is anchored to a model other than the task pane's current one. Otherwise it
        /// rebuilds the object's cell block from its stored start and end cells. It selects the
        /// block only if the current selection is missing or not wholly inside it, and returns true
        /// either way.
        /// </summary>
        public bool SelectRequirement(Excel.Worksheet workSheet, ITableElementNode element)
        {
            if (ExcelManagedObjects.Instance(workSheet).IsInDocument(element.Element.UUID))
            {
                BaseObject bo = ExcelManagedObjects.Instance(workSheet)[element.Element.UUID].ManagedObject;
                if (bo == null)
                {
                    return false;
                }
                ManagedObject mo = bo as ManagedObject;

                if (!mo.AnchorsModel.Equals(TaskPaneHelper.Instance.JanusControl.CurrentModel))
                {
                    return false;
                }
                // RangeStart and RangeEnd hold sheet row and column numbers; they are turned into
                // two corner cells and then one rectangular range.
                Excel.Range cellRange = ExcelCOMMethods.Instance.GetRange(ExcelCOMMethods.Instance.GetCell(workSheet, mo.RangeStart.Row, mo.RangeStart.Column), ExcelCOMMethods.Instance.GetCell(workSheet, mo.RangeEnd.Row, mo.RangeEnd.Column));

                Excel.Range currentSelection = ExcelSelection.Instance.SelectedRange;
                if (currentSelection == null || !ExcelSelection.Instance.IsInsideRange(currentSelection, cellRange))
                {
                    cellRange.Select();
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only when every cell is monitored under a name and maps to the same non-empty
        /// object UUID. For example, A1 and A2 tracked under one UUID give true, while one
        /// untracked or differently owned cell gives false. Ranges above IgnoreCellCount cells and
        /// empty ranges return false before any lookup.
        /// </summary>
        public bool AreCellsFromSameRequirement(Excel.Range range)
        {
            // CountLarge is read because Count can overflow for very large ranges such as whole
            // sheets.
            if ((long)range.CountLarge > ExcelMethods.IgnoreCellCount)
            {
                return false;
            }
            if (ExcelCOMMethods.Instance.GetCells(range).Count == 0)
            {
                return false;
            }
            String requirementId = null;
            foreach (Excel.Range cell in ExcelCOMMethods.Instance.GetCells(range))
            {
                if (cell == null)
                {
                    return false;
                }
                String cellName = ComProperty.GetExcelCellName(cell);
                if (String.IsNullOrEmpty(cellName))
                {
                    return false;
                }
                if (!ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range)).IsMonitoring(cellName))
                {
                    return false;
                }
                String reqUuid = ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[cellName].ObjectUuid;

                if (String.IsNullOrEmpty(reqUuid))
                {
                    return false;
                }
                // The first cell's UUID becomes the reference that every later cell is compared
                // against.
                if (requirementId == null)
                {
                    requirementId = reqUuid;
                }
                if (reqUuid != requirementId)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// True when selection encloses range: its first column and row are at or before range's,
        /// and its last column and row are at or after range's. Selection A1:D10 with range B2:C3
        /// gives true. Null arguments and any COM error give false, and errors are logged first.
        /// </summary>
        public bool IsInRange(Excel.Range selection, Excel.Range range)
        {
            try
            {
                

                if (range == null || selection == null)
                {
                    return false;
                }
                Excel.Range selCol1 = ExcelCOMMethods.Instance.GetColumn(selection, 1);
                Excel.Range selColCount = ExcelCOMMethods.Instance.GetColumn(selection, ExcelCOMMethods.Instance.GetColumnsCount(selection));
                Excel.Range selRow1 = ExcelCOMMethods.Instance.GetRow(selection, 1);
                Excel.Range selRowCount = ExcelCOMMethods.Instance.GetRow(selection, ExcelCOMMethods.Instance.GetRowsCount(selection));

                Excel.Range rangeCol1 = ExcelCOMMethods.Instance.GetColumn(range, 1);
                Excel.Range rangeColCount = ExcelCOMMethods.Instance.GetColumn(range, ExcelCOMMethods.Instance.GetColumnsCount(range));
                Excel.Range rangeRow1 = ExcelCOMMethods.Instance.GetRow(range, 1);
                Excel.Range rangeRowCount = ExcelCOMMethods.Instance.GetRow(range, ExcelCOMMethods.Instance.GetRowsCount(range));

                return
                    (selCol1.Column <= rangeCol1.Column  &&
                    selColCount.Column >= rangeColCount.Column &&
                    selRow1.Row <= rangeRow1.Row &&
                    selRowCount.Row >= rangeRowCount.Row);
            }
            catch (Exception exc)
            {
                Shared.ApplicationLog.ApplicationLogManager.ProcessError(exc, null, false);
            }
            return false;
        }
        /// <summary>
        /// The reverse test to IsInRange: true when selection lies within range, so selection B2:C3
        /// with range A1:D10 gives true, and equal bounds also count as inside. Null arguments
        /// throw instead of returning false.
        /// </summary>
        public bool IsInsideRange(Excel.Range selection, Excel.Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range");
            }
            if (selection == null)
            {
                throw new ArgumentNullException("selection");
            }
            Excel.Range selCol1 = ExcelCOMMethods.Instance.GetColumn(selection, 1);
            Excel.Range selColCount = ExcelCOMMethods.Instance.GetColumn(selection, ExcelCOMMethods.Instance.GetColumnsCount(selection));
            Excel.Range selRow1 = ExcelCOMMethods.Instance.GetRow(selection, 1);
            Excel.Range selRowCount = ExcelCOMMethods.Instance.GetRow(selection, ExcelCOMMethods.Instance.GetRowsCount(selection));
            
            Excel.Range rangeCol1 = ExcelCOMMethods.Instance.GetColumn(range, 1);
            Excel.Range rangeColCount = ExcelCOMMethods.Instance.GetColumn(range, ExcelCOMMethods.Instance.GetColumnsCount(range));
            Excel.Range rangeRow1 = ExcelCOMMethods.Instance.GetRow(range, 1);
            Excel.Range rangeRowCount = ExcelCOMMethods.Instance.GetRow(range, ExcelCOMMethods.Instance.GetRowsCount(range));

            return
                (selCol1.Column >= rangeCol1.Column &&
                selColCount.Column <= rangeColCount.Column &&
                selRow1.Row >= rangeRow1.Row &&
                selRowCount.Row <= rangeRowCount.Row);
        }

        /// <summary>
        /// Produces the same corners ChangeSelection stores, as new CellPoint objects on each call;
        /// for C3:E7 startCell is row 3, column 3 and endCell is row 7, column 5.
        /// </summary>
        public void GetLimits(Excel.Range range, out CellPoint startCell, out CellPoint endCell)
        {
            startCell = new CellPoint();
            endCell = new CellPoint();
            startCell.Column = ExcelCOMMethods.Instance.GetColumn(range, 1).Column;
            endCell.Column = ExcelCOMMethods.Instance.GetColumn(range, ExcelCOMMethods.Instance.GetColumnsCount(range)).Column;
            startCell.Row = ExcelCOMMethods.Instance.GetRow(range, 1).Row;
            endCell.Row = ExcelCOMMethods.Instance.GetRow(range, ExcelCOMMethods.Instance.GetRowsCount(range)).Row;
        }
        #endregion
    }
}
