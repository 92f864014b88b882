/*
 * Writes building-block templates, anchors and requirement elements into an Excel worksheet and
 * records which cells belong to which object. The shared instance asks the user to pick an anchor
 * or template, checks the worksheet for room and for clashes with objects already placed, then
 * inserts rows or blocks. It registers each new object with the sheet's object registry, reserves
 * its cells with ReserveRange and fills them through ModifyCell. Table anchors grow one row per
 * inserted element: the first insert builds a header row and a first data row, and later inserts
 * place a row next to the nearest sibling and group it under its parent. The per-sheet registries
 * are what later lookups, refreshes and checks read back, so the register, reserve and modify
 * calls must stay in that order.
 */
using Microsoft.Office.Interop.Excel;
using SOLNONEX.Office.IR4E.Utils.Data;
using SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers;
using SOLNONEX.Office.IR4E.UserPanels;
using SOLNONEX.Office.IR4E.Windows;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.Shared.Interfaces.ExcelInterfaces;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.Controls.Template;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    public class RequirementHelper
    {
        /// <summary>
        /// Shared instance. It is created on the first read of Instance and kept for the life of
        /// the process.
        /// </summary>
        private static RequirementHelper _instance;

        /// <summary>
        /// Application controller, read once when the singleton is built. Only the anchor selection
        /// dialog uses it, to resolve the current model and list the containers that can hold an
        /// anchor.
        /// </summary>
        private readonly SOLNONEX.Office.ApplicationController.ApplicationController _app = AppControllerHandlers.Instance.AppController;

        /// <summary>
        /// Lazy accessor. The first call builds the helper, and every later call returns that same
        /// object.
        /// </summary>
        public static RequirementHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RequirementHelper();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Turns a property name into the label shown in property-name cells by adding a colon. For
        /// example, "Priority" becomes "Priority:".
        /// </summary>
        public string GetPropertyFormat(string str)
        {
            return $"{str}:";
        }

        /// <summary>
        /// Writes one template cell into range and then applies the template's formatting. When
        /// formatsOnly is false, the range must already have a name, and the value is written only
        /// when node has a matching cell. A null cell clears the value and skips formatting. An
        /// identifier that node's element lacks returns before any formatting. A null node skips
        /// value writing but still formats. Errors while formatting are logged, not thrown, so any
        /// properties after the failing one are left unapplied.
        /// </summary>
        public void ModifyCell(Microsoft.Office.Interop.Excel.Range range, SerializableCell cell, ITableElementNode node, bool formatsOnly = false)
        {
            if (formatsOnly == false)
            {
                // The name is the key into the sheet's managed-cell registry. The CellType and
                // PropertyName updates below would have no entry to change without it.
                string rangeName = ComHelper.ComProperty.GetExcelCellName(range);
                if (string.IsNullOrEmpty(rangeName))
                {
                    throw new ArgumentException("Cannot modify a cell that does not have a name set", "range");
                }

                // With no template cell there is nothing to format, so the target is only emptied.
                if (cell == null)
                {
                    ExcelMethods.Instance.SetValue(range, "");
                    return;
                }

                if (node != null)
                {
                    // An empty identifier, or one the element doesn't expose, leaves the cell
                    // untouched, formatting included.
                    if (string.IsNullOrEmpty(cell.Identifier) == true || node.Element.CellExists(cell.Identifier) == false)
                    {
                        return;
                    }

                    // Text format is set before the value is written so that Excel keeps the value
                    // as typed rather than converting it to a number or date.
                    range.NumberFormat = "@";

                    // Value cells get the element's live value and are registered as PropertyValue
                    // cells that carry the identifier. Insertion later uses that identifier to
                    // find the matching template cell in a table row.
                    if (cell.IsPropertyNameCell == false &&
                        node.Element.CellExists(cell.Identifier))
                    {
                        ITableCell tCell = node.Element.GetCell(cell.Identifier);
                        // A non-empty list of possible values turns the cell into a drop-down that
                        // is preset to the current value.
                        if (tCell.PossibleValues != null && tCell.PossibleValues.Count > 0)
                        {
                            ExcelMethods.Instance.CreateCombobox(range, tCell.PossibleValues, tCell.Value);
                        }

                        ExcelMethods.Instance.SetValue(range, tCell, cell.Wraped);
                        ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].CellType =
                            ManagedObjectCellType.PropertyValue;
                        ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].PropertyName =
                            cell.Identifier;
                    }
                    else
                    {
                        // Property-name cells show the template's own text and are registered as
                        // PropertyName with the identifier. This is how a table header column
                        // records which property it holds.
                        ExcelMethods.Instance.SetValue(range, cell.Value);
                        if (cell.IsPropertyNameCell)
                        {
                            ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].CellType =
                                ManagedObjectCellType.PropertyName;
                            ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].PropertyName =
                                cell.Identifier;
                        }
                        else
                        {
                            ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].CellType =
                                ManagedObjectCellType.Ignorable;
                        }
                    }
                }
            }
            else
            {
                range.NumberFormat = "@";
            }

            // Formatting starts here. The formatsOnly path only sets text format before reaching
            // it.
            try
            {
                // Interior values of 0 mean the template leaves that property unset, so the
                // sheet's current value stays. Writes are also skipped when the value already
                // matches, which saves a COM call.
                if (cell.Interior_Color != 0 && range.Interior.Color != cell.Interior_Color)
                {
                    range.Interior.Color = cell.Interior_Color;
                }

                if (cell.Interior_ColorIndex != 0 && range.Interior.ColorIndex != cell.Interior_ColorIndex)
                {
                    range.Interior.ColorIndex = cell.Interior_ColorIndex;
                }

                if (cell.Interior_Pattern != 0 && range.Interior.Pattern != cell.Interior_Pattern)
                {
                    range.Interior.Pattern = cell.Interior_Pattern;
                }

                if (cell.Interior_PatternColor != 0 && range.Interior.PatternColor != cell.Interior_PatternColor)
                {
                    range.Interior.PatternColor = cell.Interior_PatternColor;
                }

                if (cell.Interior_PatternColorIndex != 0 && range.Interior.PatternColorIndex != cell.Interior_PatternColorIndex)
                {
                    range.Interior.PatternColorIndex = cell.Interior_PatternColorIndex;
                }

                if (cell.Interior_PatternThemeColor != 0 && range.Interior.PatternThemeColor != cell.Interior_PatternThemeColor)
                {
                    range.Interior.PatternThemeColor = cell.Interior_PatternThemeColor;
                }

                if (cell.Interior_PatternTintAndShade != 0 && range.Interior.PatternTintAndShade != cell.Interior_PatternTintAndShade)
                {
                    range.Interior.PatternTintAndShade = cell.Interior_PatternTintAndShade;
                }

                // Alignment, wrapping, shrink, orientation, reading order and indent are copied as
                // they are, with no zero check, so the template always overrides these.
                range.WrapText = cell.Wraped;

                range.ShrinkToFit = cell.Shrink;

                range.HorizontalAlignment = cell.Style_HorrizontalAlignment;

                // The template number format applies only for the rest of this block. The last
                // statement in the try switches the cell back to text.
                range.NumberFormat = cell.Style_NumberFormat;

                range.Orientation = cell.Style_Orientation;

                range.ReadingOrder = cell.Style_ReadingOrder;

                range.VerticalAlignment = cell.Style_VerticalAlignment;

                range.IndentLevel = cell.Style_IndentLevel;

                // When both gradient flags are set, the linear branch wins. The existing color
                // stops are cleared before the template stops are added, so stops never pile up
                // across repeated calls.
                if (cell.GradientIsLinear ||
                    cell.GradientIsRectangular)
                {
                    if (cell.GradientIsLinear)
                    {
                        range.Interior.Pattern = XlPattern.xlPatternLinearGradient;
                        LinearGradient iGrad = range.Interior.Gradient;
                        iGrad.Degree = cell.GradientDegree;
                        iGrad.ColorStops.Clear();

                        foreach (SColorStop sCS in cell.ColorStops)
                        {
                            ColorStop tCS = iGrad.ColorStops.Add(sCS.Position);
                            tCS.Color = sCS.Color;
                            tCS.TintAndShade = sCS.TintAndShade;
                        }
                    }
                    else
                    {
                        range.Interior.Pattern = XlPattern.xlPatternRectangularGradient;
                        RectangularGradient iGrad = range.Interior.Gradient;
                        iGrad.RectangleBottom = cell.GradientRectangleBottom;
                        iGrad.RectangleLeft = cell.GradientRectangleLeft;
                        iGrad.RectangleRight = cell.GradientRectangleRight;
                        iGrad.RectangleTop = cell.GradientRectangleTop;
                        iGrad.ColorStops.Clear();

                        foreach (SColorStop sCS in cell.ColorStops)
                        {
                            ColorStop tCS = iGrad.ColorStops.Add(sCS.Position);
                            tCS.Color = sCS.Color;
                            tCS.TintAndShade = sCS.TintAndShade;
                        }
                    }
                }

                // Each template border is applied to the border of its own type. Border types that
                // the template doesn't list keep their current look.
                foreach (SBorder sb in cell.Borders)
                {
                    range.Borders[sb.Type].Color = sb.Color;
                    range.Borders[sb.Type].ColorIndex = sb.ColorIndex;
                    range.Borders[sb.Type].LineStyle = sb.LineStyle;
                    range.Borders[sb.Type].Weight = sb.Weight;
                }

                // Font settings are copied in full, including style and size, with no zero check.
                range.Font.Bold = cell.fontBold;
                range.Font.Color = cell.fontColor;
                range.Font.ColorIndex = cell.fontColorIndex;
                range.Font.FontStyle = cell.fontFontStyle;
                range.Font.Italic = cell.fontItalic;
                range.Font.Name = cell.fontName;
                range.Font.Size = cell.fontSize;
                range.Font.Strikethrough = cell.fontStrikethrough;
                range.Font.Underline = cell.fontUnderline;
                range.Font.Subscript = cell.fontSubscript;
                range.Font.Superscript = cell.fontSuperscript;

                // Text format is set last on purpose. It replaces the template number format
                // applied above, so later edits to this cell stay literal text.
                range.NumberFormat = "@";
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. Callers such as InsertRequirement go
                // on with the next cell.
                ApplicationLogManager.ProcessError(ex);
            }
        }

        /// <summary>
        /// Names range after the identifier's hash, fills it with the stereotype cell's display
        /// name as a placeholder, and copies the template formatting. It returns the new name, or
        /// null when the stereotype has no such cell. Unlike ModifyCell, it has no try block, so
        /// COM errors reach the caller.
        /// </summary>
        public string CreateCopyTemplate(Microsoft.Office.Interop.Excel.Range range, SerializableCell cell, IStereotype stereotype)
        {
            // The hash is cast to uint so the name has no minus sign, and the letter prefix keeps
            // the name from starting with a digit. For example, a hash of -5 becomes 4294967291,
            // giving "A4294967291".
            string newName = "A" + ((uint)cell.Identifier.GetHashCode());
            range.Name = newName;

            // The name has already been assigned at this point, so a null return still leaves the
            // range renamed.
            if (stereotype.Cells.ContainsKey(cell.Identifier) == false)
            {
                return null;
            }
            // Only value cells get a placeholder. Property-name cells keep whatever text the range
            // already holds.
            if (cell.IsPropertyNameCell == false &&
                stereotype.Cells.ContainsKey(cell.Identifier))
            {
                var tempStereotypeCell = stereotype.Cells.First(t => t.Key.Equals(cell.Identifier));
                ExcelMethods.Instance.SetValue(range, tempStereotypeCell.Value.Name);
            }

            // Same rule as in ModifyCell: an interior value of 0 is treated as unset and leaves
            // the existing property as it is.
            if (cell.Interior_Color != 0 && range.Interior.Color != cell.Interior_Color)
            {
                range.Interior.Color = cell.Interior_Color;
            }

            if (cell.Interior_ColorIndex != 0 && range.Interior.ColorIndex != cell.Interior_ColorIndex)
            {
                range.Interior.ColorIndex = cell.Interior_ColorIndex;
            }

            if (cell.Interior_Pattern != 0 && range.Interior.Pattern != cell.Interior_Pattern)
            {
                range.Interior.Pattern = cell.Interior_Pattern;
            }

            if (cell.Interior_PatternColor != 0 && range.Interior.PatternColor != cell.Interior_PatternColor)
            {
                range.Interior.PatternColor = cell.Interior_PatternColor;
            }

            if (cell.Interior_PatternColorIndex != 0 && range.Interior.PatternColorIndex != cell.Interior_PatternColorIndex)
            {
                range.Interior.PatternColorIndex = cell.Interior_PatternColorIndex;
            }

            if (cell.Interior_PatternThemeColor != 0 && range.Interior.PatternThemeColor != cell.Interior_PatternThemeColor)
            {
                range.Interior.PatternThemeColor = cell.Interior_PatternThemeColor;
            }

            if (cell.Interior_PatternTintAndShade != 0 && range.Interior.PatternTintAndShade != cell.Interior_PatternTintAndShade)
            {
                range.Interior.PatternTintAndShade = cell.Interior_PatternTintAndShade;
            }

            // Layout properties are copied without any zero check and always override the range.
            range.WrapText = cell.Wraped;

            range.ShrinkToFit = cell.Shrink;

            range.HorizontalAlignment = cell.Style_HorrizontalAlignment;

            range.NumberFormat = cell.Style_NumberFormat;

            range.Orientation = cell.Style_Orientation;

            range.ReadingOrder = cell.Style_ReadingOrder;

            range.VerticalAlignment = cell.Style_VerticalAlignment;

            range.IndentLevel = cell.Style_IndentLevel;

            // Gradient handling matches ModifyCell. Linear wins when both flags are set, and the
            // old color stops are cleared first.
            if (cell.GradientIsLinear ||
                cell.GradientIsRectangular)
            {
                if (cell.GradientIsLinear)
                {
                    range.Interior.Pattern = XlPattern.xlPatternLinearGradient;
                    LinearGradient iGrad = range.Interior.Gradient;
                    iGrad.Degree = cell.GradientDegree;
                    iGrad.ColorStops.Clear();

                    foreach (SColorStop sCS in cell.ColorStops)
                    {
                        ColorStop tCS = iGrad.ColorStops.Add(sCS.Position);
                        tCS.Color = sCS.Color;
                        tCS.TintAndShade = sCS.TintAndShade;
                    }
                }
                else
                {
                    range.Interior.Pattern = XlPattern.xlPatternRectangularGradient;
                    RectangularGradient iGrad = range.Interior.Gradient;
                    iGrad.RectangleBottom = cell.GradientRectangleBottom;
                    iGrad.RectangleLeft = cell.GradientRectangleLeft;
                    iGrad.RectangleRight = cell.GradientRectangleRight;
                    iGrad.RectangleTop = cell.GradientRectangleTop;
                    iGrad.ColorStops.Clear();

                    foreach (SColorStop sCS in cell.ColorStops)
                    {
                        ColorStop tCS = iGrad.ColorStops.Add(sCS.Position);
                        tCS.Color = sCS.Color;
                        tCS.TintAndShade = sCS.TintAndShade;
                    }
                }
            }

            // Each listed border type gets its color, color index, line style and weight from the
            // template.
            foreach (SBorder sb in cell.Borders)
            {
                range.Borders[sb.Type].Color = sb.Color;

                range.Borders[sb.Type].ColorIndex = sb.ColorIndex;

                range.Borders[sb.Type].LineStyle = sb.LineStyle;

                range.Borders[sb.Type].Weight = sb.Weight;
            }

            range.Font.Bold = cell.fontBold;
            range.Font.Color = cell.fontColor;
            range.Font.ColorIndex = cell.fontColorIndex;
            range.Font.FontStyle = cell.fontFontStyle;
            range.Font.Italic = cell.fontItalic;
            range.Font.Name = cell.fontName;
            range.Font.Size = cell.fontSize;
            range.Font.Strikethrough = cell.fontStrikethrough;
            range.Font.Underline = cell.fontUnderline;
            range.Font.Subscript = cell.fontSubscript;
            range.Font.Superscript = cell.fontSuperscript;
            // Ends in text format, so the template number format set above does not survive past
            // this method.
            range.NumberFormat = "@";

            return newName;
        }

        /// <summary>
        /// Blanks a template-sized block at startCell and leaves cells outside it where they were.
        /// It returns false when no template is given or when any COM call throws.
        /// </summary>
        public bool DeleteTemplateRange(SerializableBBT sBbt, Microsoft.Office.Interop.Excel.Range startCell, ITableElementNode node)
        {
            try
            {
                if (sBbt == null)
                {
                    return false;
                }

                // The block spans Rows+1 by Columns+1 cells from the start cell. For example,
                // Rows=2 and Columns=3 give a 3 by 4 block.
                var whole = ExcelCOMMethods.Instance.GetRange(startCell, 1, 1);
                Microsoft.Office.Interop.Excel.Range selection = ExcelCOMMethods.Instance.GetRange(whole, whole[sBbt.Rows + 1, sBbt.Columns + 1]);

                // The A1 address is saved before deleting, because the deleted range object can't
                // be used to find the same place again.
                var adress = selection.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
                // Deleting with a left shift pulls cells from the right into the block. Inserting
                // at the saved address with a right shift then pushes them back, so the net result
                // is an empty block of the same size with its right-hand neighbors in their old
                // columns.
                selection.Delete(XlDeleteShiftDirection.xlShiftToLeft);

                ExcelCOMMethods.Instance.GetRange(adress).Insert(XlInsertShiftDirection.xlShiftToRight);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Rewrites an element's already placed block from its current cell values. It does nothing
        /// when the element isn't on this sheet, isn't a managed object, or has no template under
        /// its stored model, name and stereotype.
        /// </summary>
        public void UpdateInDocumentChanges(ITableElementNode element, Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            if (ExcelManagedObjects.Instance(sheet).IsInDocument(element.Element.UUID) == false)
            {
                return;
            }

            BaseObjectResult obj = ExcelManagedObjects.Instance(sheet)[element.Element.UUID];
            if (obj.ManagedObject == null)
            {
                return;
            }

            // Only managed objects carry the model, template name, stereotype and start cell
            // needed to find the block and its template.
            ManagedObject objTemp = obj.ManagedObject as ManagedObject;

            SerializableBBT sBbt = LoggedInModels.Instance[objTemp.AnchorsModel].GetBuildingBlockTemplate(objTemp.Template,
                objTemp.StereotypeUuid);

            if (sBbt == null)
            {
                return;
            }

            // Any failure, such as a template identifier that the element lacks, ends the refresh
            // silently. Cells that were already written keep their new values.
            try
            {
                // Template positions are offset by 1 from this base cell, so a template cell at
                // relative (0,0) is written to cell (1,1) of the base.
                var whole = ExcelCOMMethods.Instance.GetRange(objTemp.RangeStart, 1, 1);
                // Value cells are refreshed first, and property-name cells afterwards with the
                // property name plus a colon.
                foreach (SerializableCell cell in sBbt.Cells.Where(p => p.IsPropertyNameCell == false))
                {
                    var target =
                        ExcelCOMMethods.Instance.GetRange(whole, cell.RelativeStart.Row + 1, cell.RelativeStart.Column + 1);
                    ExcelMethods.Instance.SetValue(target, element.Element.GetCell(cell.Identifier), cell.Wraped);
                }

                foreach (SerializableCell cell in sBbt.Cells.Where(p => p.IsPropertyNameCell == true))
                {
                    var target =
                        ExcelCOMMethods.Instance.GetRange(whole, cell.RelativeStart.Row + 1, cell.RelativeStart.Column + 1);
                    ExcelMethods.Instance.SetValue(target, GetPropertyFormat(element.Element.GetCell(cell.Identifier).Name));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checks that a template-sized block at the selection would not overlap a placed
        /// requirement. On overlap it undoes the user's last Excel action, shows an error and
        /// returns false. A template with no cells throws InvalidOperationException instead of
        /// returning.
        /// </summary>
        public bool IsSpaceAvailableForInsert(SerializableBBT sBbt, Microsoft.Office.Interop.Excel.Range selection)
        {
            if (sBbt.Cells == null || sBbt.Cells.Count == 0)
            {
                throw new InvalidOperationException(string.Format("The selected building block is not valid: {0}, for stereotype {1}"
                    , sBbt.Name, sBbt.StereotypeName));
            }

            // The application reference is needed for Undo, which reverts the user's last action
            // in Excel on a clash.
            var app = ExcelCOMMethods.Instance.Application;

            // The footprint is Rows+1 by Columns+1 cells from the selection's first cell, the same
            // size that InsertRequirement fills.
            var whole = ExcelCOMMethods.Instance.GetRange(selection, 1, 1);
            var target = ExcelCOMMethods.Instance.GetRange(whole, sBbt.Rows + 1, sBbt.Columns + 1);
            var selectedRange = ExcelCOMMethods.Instance.GetRange(selection, target);

            // Only ManagedObject entries are tested. Anchor entries on the sheet never block an
            // insert here.
            foreach (BaseObject sheetObject in ExcelManagedObjects.Instance(ExcelCOMMethods.Instance.GetWorksheet(selection)))
            {
                if (sheetObject.ItemType == ObjectType.ManagedObject)
                {
                    ManagedObject objTemp = sheetObject as ManagedObject;
                    var tempRange = ExcelCOMMethods.Instance.GetRange(objTemp.RangeStart, objTemp.RangeEnd);
                    // A non-null intersection means at least one cell is shared. The first clash
                    // found ends the loop.
                    if (ExcelCOMMethods.Instance.Intersect(selectedRange, tempRange) != null)
                    {
                        app.Undo();

                        WindowManager.ShowError(Resources.ExcelElementAlreadyThere, Resources.TmpltSelBtnInsert);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Lets the user pick a building-block template for a stereotype, limited to table or
        /// non-table templates. It returns null when the model isn't logged in, when no template
        /// matches, or when the dialog is cancelled or nothing is picked.
        /// </summary>
        public SerializableBBT ShowBbtWindow(IModel model, string stereotypeUuid, bool table)
        {
            if (LoggedInModels.Instance.HasModel(model) == false)
            {
                return null;
            }

            // Only template names are listed. The picked name is resolved back to a template,
            // together with the stereotype, after the dialog closes.
            var templatesTemp = LoggedInModels.Instance[model].BuildingBlockTemplates
                .Where(o => o.Key.IsTableTemplate == table && o.Key.StereotypeUuid.Equals(stereotypeUuid)).Select(o => o.Key.Name);

            // With no matching template, the user is warned and no dialog opens.
            if (templatesTemp.Count() < 1)
            {
                WindowManager.ShowWarning(Resources.MessageNoTemplates, Resources.OtherChangeTemplateWindowTitle);
                return null;
            }

            TemplateSelectionWindow selectionWindow = new TemplateSelectionWindow(true, null, null);
            selectionWindow.Templates = new System.Collections.ObjectModel.ObservableCollection<string>(templatesTemp);
            CustomWindow window = new CustomWindow(selectionWindow, Resources.OtherChangeTemplateWindowTitle);

            // The dialog must close with true and yield a string selection. Anything else counts
            // as a cancel.
            if (window.ShowDialog().GetValueOrDefault() == true &&
                selectionWindow.SelectedItem != null &&
                selectionWindow.SelectedItem is string tempSelItem)
            {
                string tempStr = tempSelItem;
                return LoggedInModels.Instance[model].GetBuildingBlockTemplate(tempStr, stereotypeUuid);
            }

            return null;
        }

        /// <summary>
        /// Decides whether the cells of range may be edited as a template region. It returns true
        /// only when at least one named cell belongs to an object with no anchor and the loop
        /// finishes without an early false. Ranges over 100 cells, failures, and ranges with no
        /// such cell return false.
        /// </summary>
        public bool DetermineInValidTemplateEditRange(Microsoft.Office.Interop.Excel.Range range)
        {
            // The caller's cursor is saved so that the finally block can restore it on every exit,
            // including the early returns inside the try.
            var currentCursor = Globals.ThisAddIn.Application.Cursor;
            try
            {
                Globals.ThisAddIn.Application.Cursor = XlMousePointer.xlWait;
                bool communAnchorReferenced = false;
                bool specificAnchorReferenced = false;

                List<Microsoft.Office.Interop.Excel.Range> cells = ExcelCOMMethods.Instance.GetCells(range);
                // Large selections are rejected at once instead of checking each cell through COM.
                // For example, a 10 by 11 range has 110 cells and returns false.
                if (cells.Count > 100)
                {
                    return false;
                }

                // The outcome depends on order. Cells from [no-anchor object, anchor object]
                // return false at the second cell, while [anchor object, no-anchor object] end the
                // loop and return true. Two cells from anchor objects always return false.
                foreach (Microsoft.Office.Interop.Excel.Range cell in cells)
                {
                    string cellName = ComHelper.ComProperty.GetExcelCellName(cell);
                    if (string.IsNullOrEmpty(cellName))
                    {
                        continue;
                    }

                    // Unnamed cells were skipped above, so the lookup uses a real name. A name
                    // with no registry entry means the registry is behind the sheet, and the
                    // removal check is run before moving on.
                    ManagedObjectCell managedCell = ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[cellName];
                    if (managedCell == null)
                    {
                        SheetWatcher.ExcellCellsRemovedNotifier.Instance.CheckForCellsRemoved(ExcelCOMMethods.Instance.GetWorksheet(range));
                        continue;
                    }
                    string uuid = managedCell.ObjectUuid;
                    if (string.IsNullOrEmpty(uuid))
                    {
                        continue;
                    }

                    BaseObjectResult result = ExcelManagedObjects.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[uuid];
                    // An object without an anchor sets the flag that the final true depends on.
                    if (result.AnchorObject == null)
                    {
                        communAnchorReferenced = true;
                        continue;
                    }

                    // Cells whose anchor isn't an AnchorObject are neither counted nor rejected.
                    if ((result.AnchorObject is AnchorObject) == false)
                    {
                        continue;
                    }

                    if (specificAnchorReferenced == true)
                    {
                        return false;
                    }

                    if (communAnchorReferenced == true)
                    {
                        return false;
                    }

                    specificAnchorReferenced = true;
                }

                // Reached only when the loop ran to the end. Without a no-anchor cell, control
                // falls through to the false after the finally block.
                if (communAnchorReferenced == true)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex);
            }
            finally
            {
                // Restored even after a logged exception, so the wait cursor never stays on.
                Globals.ThisAddIn.Application.Cursor = currentCursor;
            }
            return false;
        }

        /// <summary>
        /// Collects the distinct AnchorObjects on the worksheet that holds range, ordered by their
        /// first row. Every workbook name on that sheet is checked, not only those inside range. A
        /// null range returns null, and a sheet without anchors gives an empty list.
        /// </summary>
        public List<AnchorObject> GetAnchorsForInsert(Microsoft.Office.Interop.Excel.Range range)
        {
            if (range == null)
            {
                return null;
            }

            List<AnchorObject> anchors = new List<AnchorObject>();
            // A name with no registry entry triggers the removed-cells check on the sheet and is
            // then skipped.
            foreach (Microsoft.Office.Interop.Excel.Name nm in ExcelCOMMethods.Instance.GetNames(ExcelCOMMethods.Instance.GetWorksheet(range)))
            {
                ManagedObjectCell cell = ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[nm.Name];
                if (cell == null)
                {
                    SheetWatcher.ExcellCellsRemovedNotifier.Instance.CheckForCellsRemoved(ExcelCOMMethods.Instance.GetWorksheet(range));
                    continue;
                }
                string uuid = cell.ObjectUuid;
                if (string.IsNullOrEmpty(uuid))
                {
                    continue;
                }
                BaseObjectResult result = ExcelManagedObjects.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[uuid];
                if (result.AnchorObject == null)
                {
                    continue;
                }
                AnchorObject anchorFound = result.AnchorObject as AnchorObject;
                if (anchorFound == null)
                {
                    continue;
                }

                // An anchor owns many named cells. Checking by UUID adds it once, however many of
                // its cells are found.
                if (anchors.FirstOrDefault(p => p.UUID.Equals(anchorFound.UUID)) == null)
                {
                    anchors.Add(anchorFound);
                }
            }

            // Sorting by start row lets callers treat the first entry as the topmost anchor.
            return anchors.OrderBy(p => p.RangeStart.Row).ToList();
        }

        /// <summary>
        /// Picks the anchor that an insert at the current selection belongs to. It returns null
        /// when the sheet has no anchors.
        /// </summary>
        public AnchorObject GetAnchorForInsert()
        {
            Microsoft.Office.Interop.Excel.Range range = ExcelSelection.Instance.SelectedRange;
            List<AnchorObject> anchors = GetAnchorsForInsert(range);

            if (anchors == null || anchors.Count == 0)
            {
                return null;
            }

            // If the topmost anchor is a non-table anchor it is returned directly, whatever the
            // selection's position.
            AnchorObject result = anchors.First();
            if (result.TableFormat == false)
            {
                return result;
            }

            // For tables, the anchor used is the one ending closest above the selection. For
            // example, with anchors ending at rows 3 and 20 and the selection at row 10, the
            // anchor ending at row 3 is chosen. If none ends at or above the selection's row, the
            // result is null.
            result = anchors.OrderByDescending(p => p.RangeEnd.Row)
                .FirstOrDefault(x => x.RangeEnd.Row <= ExcelCOMMethods.Instance.GetRange(range, 1, 1).Row);

            return result;
        }

        /// <summary>
        /// Gathers the UUIDs of every descendant of node, excluding node itself. A null node gives
        /// an empty set.
        /// </summary>
        public HashSet<string> GetAllSubNodes(ITableElementNode node)
        {
            HashSet<string> res = new HashSet<string>();
            if (node != null)
            {
                foreach (ITableElementNode sNode in node.Sons)
                {
                    // Sons without an element are skipped together with their whole subtree. The
                    // set check stops an element from being walked twice.
                    if (sNode.Element != null && res.Contains(sNode.Element.UUID) == false)
                    {
                        res.Add(sNode.Element.UUID);
                        GetAllSubNodesRec(sNode, res);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Depth-first walk that adds to the shared set. Because an element already in the set is
        /// never entered again, a tree that reaches the same element twice still ends.
        /// </summary>
        private void GetAllSubNodesRec(ITableElementNode curNode, HashSet<string> res)
        {
            foreach (ITableElementNode sNode in curNode.Sons)
            {
                if (sNode.Element != null && res.Contains(sNode.Element.UUID) == false)
                {
                    res.Add(sNode.Element.UUID);
                    GetAllSubNodesRec(sNode, res);
                }
            }
        }

        /// <summary>
        /// Finds where a new table row for node should go among the rows already under the anchor.
        /// On success, whereToInsert is the row to insert next to, insertBeforeRange tells whether
        /// to go above it, isRightUnderAnchor marks a node whose parent has no row under the
        /// anchor, and parentObject is the parent's row object if one exists. It returns false when
        /// node can't be placed under this anchor.
        /// </summary>
        private bool GetClosestBrothers(AnchorObject aObj, ITableElementNode node,
            out bool insertBeforeRange,
            out Microsoft.Office.Interop.Excel.Range whereToInsert,
            out bool isRightUnderAnchor, out ManagedObject parentObject)
        {
            Microsoft.Office.Interop.Excel.Application app = ExcelCOMMethods.Instance.Application;

            //There must be a parent! (no floating excel requirements are allowed!)
            //This is more of a theoretical case. If we got here then the parent exist.
            //If my parent under an Anchor then just insert in the row after the last object under the anchor
            // else - go over the list and see if my closest brothers (in the right side) are in. If so , choose the closest one..

            string parentUuid = node.Parent.Element.UUID;


            // The sheet comes from the anchor's own start cell, so sibling lookups use the
            // registry of the sheet the anchor is on.
            var sheet = ExcelCOMMethods.Instance.GetWorksheet(aObj.RangeStart);

            // Out parameters get neutral values first, because several paths return early.
            isRightUnderAnchor = false;
            whereToInsert = null;
            insertBeforeRange = false;

            //try to find a parent inside the anchor
            parentObject = aObj.ItemsUnder.OfType<ManagedObject>().Where(p => p.UUID == parentUuid).FirstOrDefault();

            // Without a parent row, the node can go in only as a top-level item. For an empty
            // anchor it must be a descendant of the anchor's root. Otherwise it must be a sibling
            // of the anchor's first item.
            if (parentObject == null)
            {
                if (aObj.ItemsUnder.Count == 0)
                {
                    ITableElementNode mainNode = LoggedInModels.Instance[aObj.Model].Roots[aObj.UUID];
                    if (mainNode == null)
                    {
                        return false;
                    }

                    // The first element placed under an empty anchor may come from anywhere in the
                    // anchor root's subtree.
                    if (GetAllSubNodes(mainNode).Contains(node.Element.UUID))
                    {
                        isRightUnderAnchor = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (aObj.FirstItem != null && string.IsNullOrEmpty(aObj.FirstItem) == false)
                {
                    // When the first item's node or its parent can't be found, no check is made
                    // and isRightUnderAnchor stays false.
                    ITableElementNode mainNode = LoggedInModels.Instance[aObj.Model].Roots[aObj.FirstItem];
                    if (mainNode != null && mainNode.Parent != null)
                    {
                        if (mainNode.Parent.Sons
                            .Where(p => p.Element.UUID.Equals(node.Element.UUID)).Count<ITableElementNode>() == 0)
                        {
                            return false;
                        }
                        else
                        {
                            isRightUnderAnchor = true;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            // The parent's son order in the model decides the order of the rows. allSons keeps
            // only the siblings that already have rows under this anchor.
            List<string> sons = node.Parent.Sons.Select(p => p.Element.UUID).ToList();
            List<ManagedObject> allSons = aObj.ItemsUnder.OfType<ManagedObject>().Where(p => sons.Contains(p.UUID)).ToList();
            int indexOfInsertedSon = sons.IndexOf(node.Element.UUID);

            //this should not happen: if there's a parent BUT not right UNDER the anchor, there should be at ,least one son (the current insert) that is managed
            if (indexOfInsertedSon < 0)
            {
                // A negative index means node is missing from its own parent's son list.
                return false;
            }

            // The nearest earlier sibling with a row is the default place: the new row goes after
            // it. With no such sibling, the row goes after the parent's row or, for a top-level
            // item, after the table's header row.
            ManagedObject firstLeftSon = allSons.Where(p => sons.IndexOf(p.UUID) < indexOfInsertedSon).
                OrderByDescending(p => sons.IndexOf(p.UUID)).FirstOrDefault();

            if (firstLeftSon != null)
            {
                whereToInsert = ExcelCOMMethods.Instance.GetRange(firstLeftSon.RangeStart, firstLeftSon.RangeEnd);
            }
            else if (isRightUnderAnchor == false)
            {
                whereToInsert = ExcelCOMMethods.Instance.GetRange(parentObject.RangeStart, parentObject.RangeEnd);
            }
            else if (aObj.TableRange != null)
            {
                whereToInsert = ExcelCOMMethods.Instance.GetRange(ExcelCOMMethods.Instance.GetRange(aObj.TableRange, 1, 1),
                    ExcelCOMMethods.Instance.GetRange(aObj.TableRange, 1, ExcelCOMMethods.Instance.GetColumnsCount(aObj.TableRange)));
            }

            //cases when first managed right brother is not the closest one
            ManagedObject firstRightSon = allSons.Where(p => sons.IndexOf(p.UUID) > indexOfInsertedSon).
                OrderBy(p => sons.IndexOf(p.UUID)).FirstOrDefault();

            // A later sibling with a row overrides this, and the new row goes above it. For
            // example, with sons [a,b,c,d], inserting c while a and d have rows places c above d.
            if (firstRightSon != null)
            {
                insertBeforeRange = true;
                whereToInsert = ExcelCOMMethods.Instance.GetRange(firstRightSon.RangeStart, firstRightSon.RangeEnd);
            }
            else if (firstLeftSon == null)
            {
                // No sibling has a row, so the new row goes after the parent's row, or after the
                // table's header row for a top-level item.
                if (isRightUnderAnchor == false)
                {
                    whereToInsert = ExcelCOMMethods.Instance.GetRange(parentObject.RangeStart, parentObject.RangeEnd);
                }
                else if (aObj.TableRange != null)
                {
                    whereToInsert = ExcelCOMMethods.Instance.GetRange(ExcelCOMMethods.Instance.GetRange(aObj.TableRange, 1, 1),
                    ExcelCOMMethods.Instance.GetRange(aObj.TableRange, 1, ExcelCOMMethods.Instance.GetColumnsCount(aObj.TableRange)));
                }
            }
            else if (firstLeftSon != null)
            {
                //check the son's rightmost son then insert bellow it..
                ITableElementNode currentNode = LoggedInModels.Instance[node.Element.Model].Roots[firstLeftSon.UUID];
                // Only the left sibling has a row, so the new row must go after that sibling's own
                // descendants. Otherwise it would split the sibling's group.
                var subNodes = GetAllSubNodes(currentNode);

                // The intersection keeps the sibling's descendants that have objects under this
                // anchor. The row of the last UUID in it becomes the insert point when it is a
                // managed object.
                List<string> whereIAmConatined = subNodes.Intersect(aObj.ItemsUnder.Select(b => b.UUID)).ToList();
                if (whereIAmConatined.Count != 0)
                {
                    string lastSonInAnchor = whereIAmConatined.Last();
                    if (ExcelManagedObjects.Instance(sheet)[lastSonInAnchor].ManagedObject != null)
                    {
                        ManagedObject firstLeftSonObject = ExcelManagedObjects.Instance(sheet)[lastSonInAnchor].ManagedObject as ManagedObject;
                        whereToInsert = ExcelCOMMethods.Instance.GetRange(firstLeftSonObject.RangeStart, firstLeftSonObject.RangeEnd);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps offering the container dialog until the user picks an element that can be resolved
        /// and isn't already an anchor on the sheet, or until the user gives up. It returns the
        /// chosen element, or null on cancel or when the current model isn't known to the
        /// application controller.
        /// </summary>
        private ITableElement ShowAnchorSelectionWindow(Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            ITableElement elem = null;
            do
            {
                // The model is read on every pass, so each retry uses the task pane's current
                // cache.
                IModel model = TaskPaneHelper.Instance.GetCurrentCache.Model;
                RenmeNia.API.srv.Model cModel = _app.GetModel(model);
                if (cModel == null)
                {
                    return null;
                }

                // The dialog offers only the containers that the application controller allows as
                // anchor definitions for this model.
                var avilableElements = _app.GetPossibleContainersForAnchorDefinition(model, true);

                var caption = Resources.OtherAnchorTitle;
                var fileFilter = "*";

                var select = new RenmeNia.Dialog.Public.NamespaceSelection.NamespaceSelection();
                select.ShowInTaskBar = true;
                select.SelectSingle(
                    cModel.AsExcellenceModel.ModelRoot,
                    caption,
                    RenmeNia.Dialog.Public.NamespaceSelection.NamespacePurpose.ContainerFromList,
                    RenmeNia.Util.ListUtil.Filter<RenmeNia.API.icw2elem.ELElement>(avilableElements),
                    fileFilter);
                // A closed dialog ends the whole selection. A null SingleResult with no cancel
                // falls through and shows the dialog again.
                if (select.DialogResult == false)
                {
                    return null;
                }

                if (select.SingleResult != null)
                {
                    var neededUuid = select.SingleResult.Element.UUID;
                    // The element is looked up first in the model's cached roots, then among the
                    // task pane's current containers.
                    if (LoggedInModels.Instance[model].Roots.ContainsUUID(neededUuid))
                    {
                        elem = LoggedInModels.Instance[model].Roots[neededUuid].Element;
                    }
                    else
                    {
                        foreach (ITableElement tempElem in TaskPaneHelper.Instance.JanusControl.CurrentContainers)
                        {
                            if (tempElem is TableElement && (tempElem as TableElement).UUID.Equals(neededUuid))
                            {
                                elem = (tempElem as TableElement);
                            }
                        }
                    }

                    // Anchors already placed for this model on the sheet, used to refuse a second
                    // anchor for the same container.
                    var listOfAnchors = ExcelManagedObjects.Instance(sheet).GetAnchorsForModel(model);

                    // An element that can't be resolved gets a choose-again prompt. Any answer
                    // other than No shows the dialog again.
                    if (elem == null)
                    {
                        if (WindowManager.ShowCustomQuestionDialog(Resources.OtherAnchorContainerLocked
                            , Resources.OtherAnchorTitle, Resources.OtherAnchorBtnChoose, Resources.CancelButton) != MessageBoxResult.No)
                        {
                            continue;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else if (listOfAnchors != null && listOfAnchors.Count > 0 &&
                        listOfAnchors.FirstOrDefault(p => p.UUID.Equals(neededUuid)) != null)
                    {
                        // elem is cleared so that a duplicate choice is never returned. Any answer
                        // other than No to the duplicate question starts over.
                        elem = null;
                        if (WindowManager.ShowQuestion(Resources.OtherAnchorDuplicate
                            , MessageBoxButton.YesNo, Resources.OtherAnchorTitle) != MessageBoxResult.No)
                        {
                            continue;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        // A resolved element that isn't a duplicate ends the loop.
                        break;
                    }
                }
            } while (true);

            return elem;
        }

        /// <summary>
        /// Lets the user pick a container and inserts a table anchor for it at the selection. It
        /// first requires spacing from existing anchors, and any failure is logged and returns
        /// null.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range InsertAnchor(Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            try
            {
                ITableElement elem = null;
                ITableElementNode node = null;

                // The anchors come from the whole sheet, so the spacing rules below are checked
                // against every anchor on it.
                List<AnchorObject> anchList = GetAnchorsForInsert(ExcelSelection.Instance.SelectedRange);
                if (anchList != null)
                {
                    foreach (AnchorObject anch in anchList)
                    {
                        if (anch.TableRange != null)
                        {
                            // The selection may not be within two rows below a table's last row.
                            // For example, with a table ending at row 8, selection rows 8 to 10
                            // are refused and row 11 is allowed.
                            if (anch.TableRange[anch.TableRange.Rows.Count, 1].Row >= ExcelSelection.Instance.SelectedRange.Row - 2 &&
                                anch.TableRange[anch.TableRange.Rows.Count, 1].Row <= ExcelSelection.Instance.SelectedRange.Row)
                            {
                                WindowManager.ShowError(Resources.AnchorInsertSpacingError, Resources.MessageTitleInsertAnchor);
                                return null;
                            }
                        }

                        // An anchor header from the selection row up to two rows below it is
                        // refused.
                        if (anch.Cells.First().Range != null &&
                            anch.Cells.First().Range.Row <= ExcelSelection.Instance.SelectedRange.Row + 2 &&
                            anch.Cells.First().Range.Row >= ExcelSelection.Instance.SelectedRange.Row)
                        {
                            WindowManager.ShowError(Resources.AnchorInsertSpacingError2, Resources.MessageTitleInsertAnchor);
                            return null;
                        }

                        // An anchor header from two rows above the selection up to the selection
                        // row is also refused. Together with the check above, no header may lie
                        // within two rows either side.
                        if (anch.Cells.First().Range != null &&
                            anch.Cells.First().Range.Row + 2 >= ExcelSelection.Instance.SelectedRange.Row &&
                            anch.Cells.First().Range.Row <= ExcelSelection.Instance.SelectedRange.Row)
                        {
                            WindowManager.ShowError(Resources.AnchorInsertSpacingError2, Resources.MessageTitleInsertAnchor);
                            return null;
                        }
                    }
                }

                // The dialog runs only after the spacing checks pass, so the user isn't asked to
                // choose for a spot that would be refused anyway.
                elem = ShowAnchorSelectionWindow(sheet);
                if (elem == null)
                {
                    return null;
                }
                try
                {
                    string uuid = elem.UUID;
                    ModelCacheElement cache = TaskPaneHelper.Instance.GetCurrentCache;
                    if (cache == null)
                    {
                        return null;
                    }

                    // The chosen element must have a root node in the current cache. Without one,
                    // nothing is inserted.
                    if (cache.Roots.ContainsUUID(uuid))
                    {
                        node = cache.Roots[uuid];
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex);
                }
                if (node == null)
                {
                    return null;
                }
                // Anchors inserted through this path are always table anchors.
                return InsertAnchor(node, true);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, Resources.RibbonFeaturesLblAnchor);
            }

            return null;
        }

        /// <summary>
        /// Places an anchor for node at the current selection and returns its range, or null when
        /// refused. A non-table anchor merges the selection itself. A table anchor inserts a fresh
        /// row above the selection and merges it.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range InsertAnchor(ITableElementNode node, bool table)
        {
            if (node == null || node.Element.Model == null)
            {
                return null;
            }

            Microsoft.Office.Interop.Excel.Range selection = ExcelSelection.Instance.SelectedRange;

            if (selection == null)
            {
                return null;
            }

            Microsoft.Office.Interop.Excel.Worksheet sheet = ExcelCOMMethods.Instance.GetWorksheet(selection);

            List<AnchorObject> anchList = GetAnchorsForInsert(selection);

            //found an requirement anchor
            if (anchList.FirstOrDefault(p => p.TableFormat == false) != null)
            {
                // Any non-table anchor already on the sheet blocks every new anchor.
                return null;
            }

            //found a table (we didn't check yet if the requested anchor is a table)
            if (anchList.FirstOrDefault(p => p.TableFormat == true) != null && table == false)
            {
                // A table anchor already on the sheet allows only another table anchor.
                return null;
            }

            List<ManagedObjectCell> allCells = ExcelManagedObjectCells.Instance(sheet).ToList();
            // First and last row of the selection. For example, a selection of rows 5 to 7 gives 5
            // and 7.
            int referencedRange1 = selection.Row;
            int referencedRange2 = selection.Row + selection.Rows.Count - 1;

            // The insert is refused when the selection's first or last row falls inside the rows
            // of any managed cell. For example, selection rows 5 to 7 and a cell spanning rows 7
            // to 9 give an error, because 7 is in 7 to 9.
            foreach (ManagedObjectCell oCell in allCells)
            {
                try
                {
                    int localRange1 = oCell.Range.Row;
                    int localRange2 = oCell.Range.Row + oCell.Range.Rows.Count - 1;

                    if (referencedRange1 >= localRange1 && referencedRange1 <= localRange2)
                    {
                        WindowManager.ShowError(Resources.ExcelAnchorCannotInsert, MessageBoxButton.OK, Resources.MessageTitleInsertAnchor);
                        return null;
                    }

                    if (referencedRange2 >= localRange1 && referencedRange2 <= localRange2)
                    {
                        WindowManager.ShowError(Resources.ExcelAnchorCannotInsert, MessageBoxButton.OK, Resources.MessageTitleInsertAnchor);
                        return null;
                    }

                    // Cells owned by an anchor also block the full row span of the anchor's table.
                    if (oCell.ParentObject.ItemType == ObjectType.AnchorObject)
                    {
                        AnchorObject anch = oCell.ParentObject as AnchorObject;
                        if (anch != null)
                        {
                            localRange1 = anch.TableRange.Row;
                            localRange2 = anch.TableRange.Row + anch.TableRange.Rows.Count - 1;

                            if (referencedRange1 >= localRange1 && referencedRange1 <= localRange2)
                            {
                                WindowManager.ShowError(Resources.ExcelAnchorCannotInsert, MessageBoxButton.OK, Resources.MessageTitleInsertAnchor);
                                return null;
                            }

                            if (referencedRange2 >= localRange1 && referencedRange2 <= localRange2)
                            {
                                WindowManager.ShowError(Resources.ExcelAnchorCannotInsert, MessageBoxButton.OK, Resources.MessageTitleInsertAnchor);
                                return null;
                            }
                        }
                    }
                }
                catch { }
            }

            // Every return below, including the exception thrown on a missing name, leaves through
            // this using block, so the disable scope is always disposed.
            using (new ExcelHelpers.DisableUpdate())
            {
                // Non-table anchor: every cell of the selection must still be unnamed, or nothing
                // is changed.
                if (table == false)
                {
                    Microsoft.Office.Interop.Excel.Range range = selection;
                    foreach (Microsoft.Office.Interop.Excel.Range cell in ExcelCOMMethods.Instance.GetCells(range))
                    {
                        if (ComHelper.ComProperty.GetExcelCellName(cell) != null)
                        {
                            return null;
                        }
                    }

                    // The merge comes first so that the anchor's start and end both refer to the
                    // merged selection when it is registered.
                    ExcelCOMMethods.Instance.Merge(range);
                    ExcelManagedObjects.Instance(sheet).AddedInDocument(node.Element.UUID, new AnchorObject(node.Element.UUID, range, range, node.Element.Model, false));

                    // Reserving the first cell gives it a name and a registry entry. The name
                    // lookup below depends on that and throws without it.
                    ReserveRange(ExcelCOMMethods.Instance.GetRange(range, 1, 1), ExcelManagedObjects.Instance(sheet)[node.Element.UUID].AnchorObject);

                    var rangeName = ComHelper.ComProperty.GetExcelCellName(ExcelCOMMethods.Instance.GetRange(range, 1, 1));
                    if (string.IsNullOrEmpty(rangeName))
                    {
                        throw new ArgumentException("Cannot modify a cell that does not have a name set", "range");
                    }
                    // The anchor shows the element's name and is marked Ignorable, so it never
                    // counts as a property cell.
                    ExcelMethods.Instance.SetValue(range, node.Element.StrName);
                    ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(selection))[rangeName].CellType =
                                ManagedObjectCellType.Ignorable;

                    // The template combo is refilled for this model so that it reflects the new
                    // anchor.
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.PopulateBBTsCombo(node.Element.Model);
                    return ExcelCOMMethods.Instance.GetRange(range, range);
                }
                else
                {
                    // Table anchor: a new row is inserted above the selection's row, so the anchor
                    // header never overwrites existing content.
                    Microsoft.Office.Interop.Excel.Range range = ExcelCOMMethods.Instance.GetEntireRow(selection, 1);
                    range = InsertNewRow(range, true);

                    ExcelCOMMethods.Instance.Merge(range);
                    ExcelManagedObjects.Instance(sheet).AddedInDocument(node.Element.UUID, new AnchorObject(node.Element.UUID, range, range, node.Element.Model, true));
                    ReserveRange(ExcelCOMMethods.Instance.GetRange(range, 1, 1), ExcelManagedObjects.Instance(sheet)[node.Element.UUID].AnchorObject);

                    string rangeName = ComHelper.ComProperty.GetExcelCellName(ExcelCOMMethods.Instance.GetRange(range, 1, 1));
                    if (string.IsNullOrEmpty(rangeName))
                    {
                        throw new ArgumentException("Cannot modify a cell that does not have a name set", "range");
                    }
                    ExcelMethods.Instance.SetValue(range, node.Element.StrName);
                    ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range))[rangeName].CellType =
                        ManagedObjectCellType.Ignorable;
                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.PopulateBBTsCombo(node.Element.Model);
                    range = ExcelCOMMethods.Instance.GetRange(range, range);

                    // The range is returned only if the registry entry for this UUID is still an
                    // AnchorObject after registration.
                    return ExcelManagedObjects.Instance(sheet)[node.Element.UUID].AnchorObject.ItemType != ObjectType.AnchorObject ? null : range;
                }
            }
        }

        /// <summary>
        /// Chooses the building-block template for node under the given anchor and then places it.
        /// A table anchor keeps the template it already has, which must match node's stereotype. A
        /// table anchor without one uses enforcedTemplate when it is given, and otherwise asks the
        /// user. A non-table anchor always asks and ignores enforcedTemplate.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range InsertRequirement(ITableElementNode node, IModel model, IAnchor anchor, string enforcedTemplate)
        {
            AnchorObject aObj = (AnchorObject)anchor;
            SerializableBBT sBbt = null;
            if (aObj.TableFormat == true)
            {
                sBbt = aObj.BuildingBlockTemplate;
                if (aObj.BuildingBlockTemplate == null)
                {
                    //SerializableBBT would be the same selected by a user
                    if (string.IsNullOrEmpty(enforcedTemplate) == false)
                    {
                        // Looks the enforced template up by name and node's stereotype. A name
                        // that matches nothing leaves sBbt null, and the method stops below.
                        sBbt = LoggedInModels.Instance[model].BuildingBlockTemplates.
                                FirstOrDefault(o => o.Key.StereotypeUuid.Equals(node.ElementStereotype.Uuid) &&
                                    o.Key.Name.Equals(enforcedTemplate)).Key;
                    }
                    else
                    {
                        sBbt = ShowBbtWindow(model, node.ElementStereotype.Uuid, aObj.TableFormat);
                    }

                    if (sBbt == null)
                    {
                        return null;
                    }
                }
                else
                {
                    sBbt = aObj.BuildingBlockTemplate;
                    // Every row of a table uses one template, so an element of a different
                    // stereotype can't be added to it.
                    if (node.ElementStereotype.Uuid.Equals(sBbt.StereotypeUuid) == false)
                    {
                        WindowManager.ShowInformation(Resources.MessageDiffStereotypeTemplateInDoc,
                            Resources.TmpltSelBtnInsert);
                        return null;
                    }
                }
            }
            else
            {
                sBbt = ShowBbtWindow(model, node.ElementStereotype.Uuid, aObj.TableFormat);
                if (sBbt == null)
                {
                    return null;
                }
            }

            // The chosen template goes to the overload that does the actual placing.
            return Instance.InsertRequirement(node, model, sBbt, anchor);
        }

        /// <summary>
        /// Convenience overload that takes the model from node's own element. It returns null when
        /// node or its model is missing.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range InsertRequirement(ITableElementNode node, IAnchor anchor, string enforcedTemplate = null)
        {
            // Both node and its model must be present before the template is chosen.
            if (node != null && node.Element.Model != null)
            {
                return InsertRequirement(node, node.Element.Model, anchor, enforcedTemplate);
            }
            return null;
        }

        /// <summary>
        /// Inserts one whole row above, or below the first row of, insertRange. It returns the new
        /// row from column 1 to the column count of the range it got, or null for a null range.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range InsertNewRow(Microsoft.Office.Interop.Excel.Range insertRange, bool before)
        {
            if (insertRange == null)
            {
                return null;
            }

            Microsoft.Office.Interop.Excel.Range range = null;
            Microsoft.Office.Interop.Excel.Range protectionSingleMergedCell = null;

            //Work around Excel's bug of making a merge cell apear at the side of the added row instead of the correct position
            try
            {
                // An empty first cell gets a temporary space for the insert. If it already holds a
                // value, the reference is cleared, so that value is never wiped afterwards.
                protectionSingleMergedCell = ExcelCOMMethods.Instance.GetCell(insertRange, 1, 1);
                object valueOfCell = ExcelMethods.Instance.GetValue(protectionSingleMergedCell);
                if (valueOfCell == null || string.IsNullOrEmpty(valueOfCell.ToString()))
                {
                    ExcelMethods.Instance.SetValue(protectionSingleMergedCell, " ");
                }
                else
                {
                    protectionSingleMergedCell = null;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, "", false);
            }

            // before inserts at the range's first row and returns the row that is pushed in above
            // it. Otherwise the row is inserted at the second row offset, which yields a row
            // directly below the first.
            if (before)
            {
                ExcelCOMMethods.Instance.GetEntireRow(insertRange, 1).Insert(XlInsertShiftDirection.xlShiftDown);
                range = ExcelCOMMethods.Instance.GetEntireRow(insertRange, 0);
            }
            else
            {
                ExcelCOMMethods.Instance.GetEntireRow(insertRange, 2).Insert(XlInsertShiftDirection.xlShiftDown);
                range = ExcelCOMMethods.Instance.GetEntireRow(insertRange, 2);
            }

            // The temporary space is removed only if this method wrote it. Failures are logged and
            // don't stop the insert.
            if (protectionSingleMergedCell != null)
            {
                try
                {
                    ExcelMethods.Instance.SetValue(protectionSingleMergedCell, "");
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.ProcessError(ex, "", false);
                }
            }

            // The returned row is cut to the width of the range that was passed in, not the whole
            // sheet row.
            return ExcelCOMMethods.Instance.GetRange(ExcelCOMMethods.Instance.GetCell(range, 1, 1),
                ExcelCOMMethods.Instance.GetCell(range, 1, ExcelCOMMethods.Instance.GetColumnsCount(range)));
        }

        /// <summary>
        /// Places node under anchor with template sBbt and returns the filled range, or null when
        /// refused. For a non-table anchor the whole template block goes at the selection. For a
        /// table anchor one row is added, and the first insert also builds the header. Both paths
        /// register the object, reserve its cells, fill them through ModifyCell and record the
        /// element in the workbook's custom XML parts.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range InsertRequirement(ITableElementNode node, IModel model, SerializableBBT sBbt, IAnchor anchor)
        {
            // Screen updates stay disabled on every exit from the using block.
            using (new ExcelHelpers.DisableUpdate())
            {
                Microsoft.Office.Interop.Excel.Application app = ExcelCOMMethods.Instance.Application;

                if (anchor == null)
                {
                    return null;
                }

                if (model == null)
                {
                    return null;
                }

                AnchorObject aObj = (AnchorObject)anchor;

                // Non-table anchor: the block is placed at the current selection, not at a
                // position chosen from the anchor.
                if (aObj.TableFormat == false)
                {
                    Microsoft.Office.Interop.Excel.Range selection = ExcelSelection.Instance.SelectedRange;
                    Microsoft.Office.Interop.Excel.Worksheet sheet = ExcelCOMMethods.Instance.GetWorksheet(selection);

                    if (sBbt == null)
                    {
                        return null;
                    }

                    // The element must be in the subtree of the anchor's root element in the
                    // model.
                    var mainNode = LoggedInModels.Instance[aObj.Model].Roots[aObj.UUID];
                    if (mainNode == null)
                    {
                        return null;
                    }

                    if (GetAllSubNodes(mainNode).Contains(node.Element.UUID) == false)
                    {
                        return null;
                    }

                    // A clash with a placed requirement also undoes the user's last Excel action
                    // before this returns null.
                    if (IsSpaceAvailableForInsert(sBbt, selection) == false)
                    {
                        return null;
                    }

                    // The block runs from the selection's first cell to offset (Rows+1,
                    // Columns+1), the same footprint that the space check measured.
                    Microsoft.Office.Interop.Excel.Range whole = ExcelCOMMethods.Instance.GetRange(selection, 1, 1);
                    Microsoft.Office.Interop.Excel.Range target = ExcelCOMMethods.Instance.GetRange(whole, sBbt.Rows + 1, sBbt.Columns + 1);
                    Microsoft.Office.Interop.Excel.Range selectedRange = ExcelCOMMethods.Instance.GetRange(whole, target);

                    // The object is registered before ReserveRange, because reserving reads it
                    // back by UUID as the owner of each cell.
                    ExcelManagedObjects.Instance(ExcelCOMMethods.Instance.GetWorksheet(aObj.RangeStart)).AddedInDocument(node.Element.UUID,
                        new ManagedObject(node.Element.UUID, sBbt.Name, node.ElementStereotype.Uuid, whole, target, anchor));

                    // Every cell in the block is named and monitored as Ignorable. ModifyCell then
                    // changes value and name cells to their real types.
                    ReserveRange(selectedRange, ExcelManagedObjects.Instance(ExcelCOMMethods.Instance.GetWorksheet(aObj.RangeStart))[node.Element.UUID].ManagedObject);

                    // Template cells with Merged set cover RelativeStart to RelativeEnd, and that
                    // span is merged before the cell is written.
                    foreach (SerializableCell cell in sBbt.Cells)
                    {
                        Microsoft.Office.Interop.Excel.Range range = null;
                        if (cell.Merged == false)
                        {
                            range =
                                ExcelCOMMethods.Instance.GetRange(whole, cell.RelativeStart.Row + 1, cell.RelativeStart.Column + 1);
                        }
                        else
                        {
                            var singleRange =
                                ExcelCOMMethods.Instance.GetRange(whole, cell.RelativeStart.Row + 1, cell.RelativeStart.Column + 1);

                            var singleRange2 = ExcelCOMMethods.Instance.GetRange(whole, cell.RelativeEnd.Row + 1, cell.RelativeEnd.Column + 1);
                            range = ExcelCOMMethods.Instance.GetRange(singleRange, singleRange2);
                            range.MergeCells = true;
                        }

                        // ModifyCell needs the names that ReserveRange just gave these cells, so
                        // the two must stay in this order.
                        ModifyCell(range, cell, node);
                    }

                    TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.PopulateBBTsCombo(node.Element.Model);
                    // The element is added to the workbook's custom XML parts, which record what
                    // the document contains.
                    DocumentStatusRecorder.AddElementInDocumentToXml(node, model, app.ActiveWorkbook.CustomXMLParts);
                    return ExcelCOMMethods.Instance.GetRange(whole, target);
                }
                else
                {
                    // Table anchor: a missing template falls through to the final null.
                    if (sBbt != null)
                    {
                        // Table rows are placed relative to the node's parent, so a node without a
                        // parent element can't be placed.
                        if (node.Parent == null || node.Parent.Element == null)
                        {
                            return null;
                        }

                        // Once the table has items, new elements must come from the subtree of the
                        // first item's parent.
                        if (aObj.ItemsUnder.Count > 0)
                        {
                            var mainNode = LoggedInModels.Instance[aObj.Model].Roots[aObj.FirstItem];
                            if (mainNode == null)
                            {
                                WindowManager.ShowError(Resources.ExcelFirstItemInAchorIsNull, MessageBoxButton.OK, Resources.TmpltSelBtnInsert);
                                return null;
                            }

                            if (GetAllSubNodes(mainNode.Parent).Contains(node.Element.UUID) == false)
                            {
                                WindowManager.ShowError(Resources.ExcelNotChildOfAnchor, MessageBoxButton.OK, Resources.TmpltSelBtnInsert);
                                return null;
                            }
                        }

                        Microsoft.Office.Interop.Excel.Range whereToInsert;

                        bool isRightUnderAnchor, insertBeforeRange;
                        ManagedObject parentObject;
                        // Works out the row to insert next to and whether the new row goes above
                        // it.
                        if (GetClosestBrothers(aObj, node, out insertBeforeRange, out whereToInsert, out isRightUnderAnchor, out parentObject) == false)
                        {
                            WindowManager.ShowError(Resources.MissingParent, MessageBoxButton.OK, Resources.TmpltSelBtnInsert);
                            return null;
                        }

                        Microsoft.Office.Interop.Excel.Range selectedRange = null;
                        Microsoft.Office.Interop.Excel.Range entireRow = null;

                        // The first template used in a table becomes the table's template for all
                        // later rows.
                        if (aObj.BuildingBlockTemplate == null)
                        {
                            aObj.BuildingBlockTemplate = sBbt;
                        }

                        // First row in the table. A header row is inserted below the anchor and a
                        // data row below that, both cut to one column per template cell. For
                        // example, a template with 4 cells gives a table 4 columns wide.
                        if (aObj.TableRange == null)
                        {
                            int tableWidth = aObj.BuildingBlockTemplate.Cells.Count;
                            entireRow = InsertNewRow(aObj.RangeEnd, false);
                            selectedRange = InsertNewRow(entireRow, false);

                            selectedRange = ExcelCOMMethods.Instance.GetRange(selectedRange[1, 1], selectedRange[1, tableWidth]);
                            entireRow = ExcelCOMMethods.Instance.GetRange(entireRow[1, 1], entireRow[1, tableWidth]);

                            // Each template cell becomes a header column, in template order. count
                            // is the one-based column being filled.
                            int count = 1;
                            foreach (SerializableCell cell in aObj.BuildingBlockTemplate.Cells)
                            {
                                ReserveRange(ExcelCOMMethods.Instance.GetRange(entireRow, 1, count), aObj);
                                // The cell is flagged as a property name only for the ModifyCell
                                // call, so the header shows the name and is registered as
                                // PropertyName. The flag is cleared afterwards because the
                                // template object is shared with later inserts.
                                cell.IsPropertyNameCell = true;
                                ModifyCell(ExcelCOMMethods.Instance.GetRange(entireRow, 1, count), cell, node);
                                cell.IsPropertyNameCell = false;

                                count++;
                            }

                            // The table spans the header and the first data row.
                            aObj.TableRange = ExcelCOMMethods.Instance.GetRange(entireRow[1, 1], selectedRange[1, tableWidth]);

                            ExcelMethods.Instance.ToTable(aObj.TableRange);
                        }
                        else
                        {
                            // Existing table: the current last row is used as the model for
                            // naming. Its cells carry the property identifiers that ModifyCell
                            // stored.
                            entireRow = ExcelCOMMethods.Instance.GetRange(aObj.TableRange[ExcelCOMMethods.Instance.GetRowsCount(aObj.TableRange), 1]
                                , aObj.TableRange[ExcelCOMMethods.Instance.GetRowsCount(aObj.TableRange), ExcelCOMMethods.Instance.GetColumnsCount(aObj.TableRange)]);

                            // The new row is inserted next to the sibling or parent row found
                            // above, then cut to the table's width.
                            Microsoft.Office.Interop.Excel.Range range = InsertNewRow(whereToInsert, insertBeforeRange);
                            range = ExcelCOMMethods.Instance.GetRange(ExcelCOMMethods.Instance.GetRange(range, 1, 1),
                                ExcelCOMMethods.Instance.GetRange(range, 1, ExcelCOMMethods.Instance.GetColumnsCount(aObj.TableRange)));

                            selectedRange = range;

                            // The table range is widened to cover the new row, so later inserts
                            // and the spacing checks see it.
                            aObj.TableRange = app.Union(aObj.TableRange, range, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                                , Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                                , Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                                , Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                                , Type.Missing, Type.Missing, Type.Missing);
                        }

                        Microsoft.Office.Interop.Excel.Worksheet sheet = ExcelCOMMethods.Instance.GetWorksheet(selectedRange);

                        // The row's object runs from the first to the last cell of the new row. No
                        // template name is stored for it.
                        ExcelManagedObjects.Instance(sheet).AddedInDocument(node.Element.UUID, new ManagedObject(node.Element.UUID, null, node.ElementStereotype.Uuid,
                            ExcelCOMMethods.Instance.GetRange(selectedRange, 1, 1),
                            ExcelCOMMethods.Instance.GetRange(selectedRange, 1, ExcelCOMMethods.Instance.GetColumnsCount(selectedRange)), anchor));

                        int countForInsert = 1;
                        // The model row and the new row match column by column. Each model cell's
                        // stored property identifier selects the template cell for the new cell at
                        // the same column.
                        foreach (Microsoft.Office.Interop.Excel.Range orgCell in entireRow)
                        {
                            string cellName = ComHelper.ComProperty.GetExcelCellName(orgCell);
                            // An unnamed cell in the model row means the column can't be mapped,
                            // and the new row is deleted again.
                            if (string.IsNullOrEmpty(cellName))
                            {
                                selectedRange.Delete();
                                return null;
                            }

                            ReserveRange(ExcelCOMMethods.Instance.GetRange(selectedRange, 1, countForInsert), ExcelManagedObjects.Instance(sheet)[node.Element.UUID].ManagedObject);

                            SerializableCell tempCell = aObj.BuildingBlockTemplate.GetTemplateCell(ExcelManagedObjectCells.Instance(sheet)[cellName].PropertyName);
                            ModifyCell(ExcelCOMMethods.Instance.GetRange(selectedRange, 1, countForInsert), tempCell, node);
                            countForInsert++;
                        }

                        //for the grouping

                        ManagedObject managedObj = ExcelManagedObjects.Instance(sheet)[node.Element.UUID].ManagedObject as ManagedObject;
                        // The new row is grouped under its parent's row. When no parent row
                        // exists, or the node is a top-level item, it is grouped under the
                        // anchor's row.
                        if (isRightUnderAnchor == false)
                        {
                            if (parentObject != null)
                            {
                                ExcelTableManager.Instance.Group(ExcelCOMMethods.Instance.GetEntireRow(managedObj.RangeStart, 1),
                                    ExcelCOMMethods.Instance.GetEntireRow(parentObject.RangeStart, 1));
                            }
                            else
                            {
                                ExcelTableManager.Instance.Group(ExcelCOMMethods.Instance.GetEntireRow(managedObj.RangeStart, 1),
                                    ExcelCOMMethods.Instance.GetEntireRow(aObj.RangeStart, 1));
                            }
                        }
                        else
                        {
                            ExcelTableManager.Instance.Group(ExcelCOMMethods.Instance.GetEntireRow(managedObj.RangeStart, 1),
                                ExcelCOMMethods.Instance.GetEntireRow(aObj.RangeStart, 1));
                        }

                        // As in the non-table path, the inserted element is recorded in the
                        // workbook's custom XML parts.
                        DocumentStatusRecorder.AddElementInDocumentToXml(node, model, app.ActiveWorkbook.CustomXMLParts);
                        return selectedRange;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Puts every cell of range under monitoring as an Ignorable cell owned by parent, with no
        /// property name. ModifyCell later sets the real type and property of the cells it writes.
        /// </summary>
        public void ReserveRange(Microsoft.Office.Interop.Excel.Range range, BaseObject parent)
        {
            foreach (Microsoft.Office.Interop.Excel.Range cell in ExcelCOMMethods.Instance.GetCells(range))
            {
                // Monitoring is keyed by the owner's UUID. Later registry lookups and the template
                // edit check find the owning object through that UUID.
                ExcelManagedObjectCells.Instance(ExcelCOMMethods.Instance.GetWorksheet(range)).StartMonitor(parent.UUID, cell, ManagedObjectCellType.Ignorable
                    , string.Empty, parent);
            }
        }
    }
}
