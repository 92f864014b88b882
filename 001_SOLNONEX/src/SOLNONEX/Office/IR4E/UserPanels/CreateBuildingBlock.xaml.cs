/*
 * Task-pane panel that turns a worksheet range into a stored building-block template. The user
 * picks a type and a stereotype, then drags stereotype cells from a list onto Excel cells. Each
 * drop writes a label into the active cell and gives it a workbook name made from a prefix and a
 * hash of the cell's identifier. That name is remembered in a dictionary. On save, the selected
 * range must contain one of those named cells. Each cell of the range is then captured with its
 * relative position, name-derived identifier, value and formatting, binary-serialized, and created
 * or updated as a building block through the application controller. After a successful save, the
 * template rows are deleted, the named cells are cleared and the ribbon's template combo is
 * rebuilt.
 */
using RenmeNia.API.icw2elem;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.IR4E.Utils.ComHelper;
using SOLNONEX.Office.IR4E.Utils.Data;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers;
using SOLNONEX.Office.IR4E.Windows;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Application = Microsoft.Office.Interop.Excel.Application;
using ExcelHelpers = SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers;

namespace SOLNONEX.Office.IR4E.UserPanels
{
    /// <summary>
    /// Interaction logic for CreateBuildingBlock.xaml
    /// </summary>
    public partial class CreateBuildingBlock : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Prefix of the Excel name given to a dropped property-name cell; value cells get "A"
        /// instead. CreateSerializableCell tests this prefix to set IsPropertyNameCell and then
        /// strips exactly one leading character from any name, so both prefixes must stay one
        /// character long.
        /// </summary>
        private const string PROP_PREFIX = "_";
        /// <summary>
        /// Taken from the controller singleton when the panel is constructed; the save button uses
        /// it to look up, create or update building blocks.
        /// </summary>
        private SOLNONEX.Office.ApplicationController.ApplicationController _appController = AppControllerHandlers.Instance.AppController;
        /// <summary>
        /// Drag box set on left-button press and reset to Rectangle.Empty on release; the
        /// mouse-move handler only starts a drag while it is not empty, that is between a press and
        /// its release.
        /// </summary>
        private Rectangle _mDragBoxFromMouseDown;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; used by the plain CLR properties
        /// below, while the dependency properties notify through WPF.
        /// </summary>
        private void NotifyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// Stereotypes offered for the template, held as a dependency property with a null default
        /// so XAML can bind it.
        /// </summary>
        public IEnumerable<IStereotype> TemplateStereotypes
        {
            get { return (IEnumerable<IStereotype>)GetValue(TemplateStereotypesProperty); }
            set { SetValue(TemplateStereotypesProperty, value); }
        }
        public static readonly DependencyProperty TemplateStereotypesProperty =
            DependencyProperty.Register("TemplateStereotypes", typeof(IEnumerable<IStereotype>), typeof(CreateBuildingBlock), new FrameworkPropertyMetadata((IEnumerable<IStereotype>)null));

        /// <summary>
        /// Drop sources shown in the field list; PopulateControlForStereotype sets it to the
        /// selected stereotype's draggable cells, or to null when no stereotype is chosen.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ITableCell> SelectedTemplateStereotypeProperties
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<ITableCell>)GetValue(SelectedTemplateStereotypePropertiesProperty); }
            set { SetValue(SelectedTemplateStereotypePropertiesProperty, value); }
        }
        public static readonly DependencyProperty SelectedTemplateStereotypePropertiesProperty =
            DependencyProperty.Register("SelectedTemplateStereotypeProperties", typeof(IList<ITableCell>), typeof(CreateBuildingBlock), new FrameworkPropertyMetadata(null));

        private IStereotype _selectedTemplateStereotype;
        /// <summary>
        /// The private setter only acts on a real change: it rebuilds
        /// SelectedTemplateStereotypeProperties first and notifies afterwards, so bindings see the
        /// new list. Assigning the same instance again does not repopulate. CreateSerializableCell
        /// reads this stereotype's Cells to match cell names.
        /// </summary>
        public IStereotype SelectedTemplateStereotype
        {
            get { return _selectedTemplateStereotype; }
            private set
            {
                if (_selectedTemplateStereotype != value)
                {
                    _selectedTemplateStereotype = value;
                    PopulateControlForStereotype(value);
                    NotifyChanged("SelectedTemplateStereotype");
                }
            }
        }

        bool _isTableTemplate;
        /// <summary>
        /// The getter returns true whatever the setter stored; the setter still updates the field
        /// and raises the notification. buildBBT reads the getter, so its single-row check runs on
        /// every save.
        /// </summary>
        public bool IsTableTemplate
        {
            get
            {
                return true;
            }
            set
            {
                if (_isTableTemplate != value)
                {
                    _isTableTemplate = value;
                    NotifyChanged("IsTableTemplate");
                }
            }
        }
        public ITableCell selectedTemplateStereotypeCell;
        /// <summary>
        /// Item currently selected in the value-field list; a change raises the notification.
        /// </summary>
        public ITableCell SelectedTemplateStereotypeCell
        {
            get { return selectedTemplateStereotypeCell; }
            private set
            {
                if (selectedTemplateStereotypeCell != value)
                {
                    selectedTemplateStereotypeCell = value;
                    NotifyChanged("SelectedTemplateStereotypeCell");
                }
            }
        }

        /// <summary>
        /// Maps each Excel name assigned by a drop to the range it was put on. Dropping the same
        /// stereotype cell again with the same prefix replaces the entry, so only the newest range
        /// is kept. Save checks the selection against these ranges, and ClearUsedCells deletes them
        /// and starts a new dictionary.
        /// </summary>
        Dictionary<string, Microsoft.Office.Interop.Excel.Range> _cellNamesUsedInDocument = new Dictionary<string, Microsoft.Office.Interop.Excel.Range>();


        public CreateBuildingBlock()
        {
            InitializeComponent();
        }


        private void listViewValueFields_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A selected item that is not an ITableCell, or no selection, sets the property to
                // null.
                SelectedTemplateStereotypeCell = listViewValueFields.SelectedItem as ITableCell;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, Shared.Internationalization.Resources.CreateBBMessageTitle);
            }
        }

        private void PopulateControlForStereotype(IStereotype stereotype)
        {
            if (stereotype == null)
            {
                SelectedTemplateStereotypeProperties = null;
                return;
            }

            // Cells is a key/value collection; only the values are listed, leaving out cells typed
            // Picture, Header or Unspecified, so those are never offered for dragging.
            var dtoStereotypeItemList = stereotype.Cells
                .Where(o => !(o.Value.Type == TYPE.Picture || o.Value.Type == TYPE.Header || o.Value.Type == TYPE.Unspecified))
                .Select(o => o.Value).ToList();

            SelectedTemplateStereotypeProperties = new System.Collections.ObjectModel.ObservableCollection<ITableCell>(dtoStereotypeItemList);
        }

        private void labelItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // The Janus control for the selected sheet is fetched before the try so the catch can
            // still release its mouse hook after a failure.
            Microsoft.Office.Interop.Excel.Worksheet worksheet = ExcelSelection.Instance.SelectedSheet;
            JanusPanelControl janus = TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(worksheet);

            try
            {
                // A drag starts only after a press recorded by the button-down handler; the
                // release handler empties the box again, so moving without a press does nothing.
                if (e.LeftButton == MouseButtonState.Pressed && _mDragBoxFromMouseDown != Rectangle.Empty)
                {
                    // The pointer position relative to the window (null relative element) is given
                    // to the drag hook before input is hooked.
                    TaskPaneHelper.Instance.TaskPane.MouseDragHook.GridLocation =
                        new KeyValuePair<double, double>(e.GetPosition(null).X, e.GetPosition(null).Y);

                    janus.HookMouse();
                    janus.HookKeyboard();
                    // The escape flag is cleared before the keyboard hook is set, so a press left
                    // over from an earlier drag cannot cancel this one.
                    janus.IsEscBeenPressed = false;
                    janus.KeyboardHook.Hook();
                    // DoDragDrop blocks until the drop or cancel; its data is an empty string, and
                    // the real payload is the sender's DataContext read afterwards. The keyboard
                    // hook is removed as soon as it returns.
                    DragDrop.DoDragDrop(sender as System.Windows.Controls.TextBlock, "", DragDropEffects.Move);
                    janus.KeyboardHook.Unhook();

                    // Escape or a drop that the task pane judged invalid ends the operation with
                    // the mouse unhooked and the sheet unchanged.
                    if (TaskPaneHelper.Instance.JanusControl.IsEscBeenPressed)
                    {
                        TaskPaneHelper.Instance.JanusControl.UnHookMouse();
                        return;
                    }
                    else if (!TaskPaneHelper.Instance.TaskPane.IsDropValid)
                    {
                        TaskPaneHelper.Instance.JanusControl.UnHookMouse();
                        return;
                    }

                    TaskPaneHelper.Instance.JanusControl.UnHookMouse();
                    Application app = ExcelCOMMethods.Instance.Application;
                    // The drop target is Excel's active cell after the drop, not a coordinate
                    // taken from the drag.
                    Microsoft.Office.Interop.Excel.Range cell = ExcelCOMMethods.Instance.GetActiveCell(app);

                    // An occupied cell is not overwritten; the user is warned and no name is
                    // assigned.
                    if (!string.IsNullOrEmpty((string)ExcelMethods.Instance.GetValue(cell)))
                    {
                        WindowManager.ShowExclamation(Shared.Internationalization.Resources.ExcelCellNotEmpty, Shared.Internationalization.Resources.TmpltSelBtnInsert);
                        return;
                    }

                    var textBlock = sender as System.Windows.Controls.TextBlock;
                    if (textBlock == null)
                        return;
                    // Tag "Value" marks the value text block: the cell gets the stereotype cell's
                    // name and an "A" key. Other text blocks write the property-format text and
                    // use the "_" prefix. Example: an identifier hash of -5 cast to uint gives
                    // 4294967291, so the names are "A4294967291" and "_4294967291", with no minus
                    // sign in the digits.
                    if (textBlock.Tag != null && textBlock.Tag.Equals("Value"))
                    {
                        var tableCell = (sender as TextBlock).DataContext as ITableCell;
                        ExcelMethods.Instance.SetValue(cell, tableCell.Name);
                        string key = "A" + ((uint)tableCell.Identifier.GetHashCode()).ToString();

                        // A repeated drop of the same field overwrites the stored range with the
                        // newest cell; assigning cell.Name afterwards points the workbook name at
                        // that cell.
                        if (!_cellNamesUsedInDocument.ContainsKey(key))
                            _cellNamesUsedInDocument.Add(key, cell);
                        else
                            _cellNamesUsedInDocument[key] = cell;
                        cell.Name = key;
                    }
                    else
                    {
                        var tableCell = (sender as TextBlock).DataContext as ITableCell;
                        ExcelMethods.Instance.SetValue(cell, RequirementHelper.Instance.GetPropertyFormat(tableCell.Name));
                        string key = PROP_PREFIX + ((uint)tableCell.Identifier.GetHashCode()).ToString();
                        if (!_cellNamesUsedInDocument.ContainsKey(key))
                        {
                            _cellNamesUsedInDocument.Add(key, cell);
                        }
                        else
                        {
                            _cellNamesUsedInDocument[key] = cell;
                        }
                        cell.Name = key;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged under the panel's message title, and the sheet's Janus
                // mouse hook is released.
                ApplicationLogManager.ProcessError(ex, Shared.Internationalization.Resources.CreateBBMessageTitle);
                janus.UnHookMouse();
            }
        }

        /// <summary>
        /// Exposes the drop map; the setter replaces the dictionary instance that save and
        /// ClearUsedCells work on.
        /// </summary>
        public Dictionary<string, Microsoft.Office.Interop.Excel.Range> CellNamesUsedInDocument
        {
            get
            {
                return _cellNamesUsedInDocument;
            }
            set
            {
                _cellNamesUsedInDocument = value;
            }
        }

        /// <summary>
        /// Deletes every remembered range, shifting cells left, while DisableUpdate holds off
        /// screen updating. The finally block always starts a fresh, empty map, even when the loop
        /// fails. A range that can no longer be deleted is skipped silently, and an outer failure
        /// simply returns.
        /// </summary>
        public void ClearUsedCells()
        {
            try
            {
                using (new ExcelHelpers.DisableUpdate())
                {
                    foreach (var item in _cellNamesUsedInDocument)
                    {
                        try
                        {
                            // The per-range try lets the remaining ranges still be deleted when
                            // one of them fails.
                            item.Value.Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftToLeft);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (System.Exception)
            {

                return;
            }
            finally
            {
                _cellNamesUsedInDocument = new Dictionary<string, Microsoft.Office.Interop.Excel.Range>();
            }
        }

        private void comboBoxTableElements_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Index -1 means the combo has no selection, for example after its items are
                // replaced. In that case the chosen stereotype, all header fields and the name box
                // are reset.
                if (((System.Windows.Controls.ComboBox)sender).SelectedIndex == -1)
                {
                    SelectedTemplateStereotype = null;
                    headerNameValue.Content = "";
                    headerInfoValues.Content = "";
                    headerIsNullValue.IsChecked = false;
                    headerIsReadOnlyValue.IsChecked = false;
                    headerAcceptNewLineValue.IsChecked = false;
                    headerTypeValue.Content = "";
                    textBoxName.Text = null;
                }

                // A single stereotype in AddedItems becomes the selected stereotype, and its
                // setter refills the draggable field list.
                if (e.AddedItems.Count == 1 && e.AddedItems[0] is IStereotype)
                {
                    SelectedTemplateStereotype = (IStereotype)e.AddedItems[0];
                }
            }
            catch (Exception ex)
            {
                Shared.ApplicationLog.ApplicationLogManager.ProcessError(ex, Shared.Internationalization.Resources.CreateBBMessageTitle);
            }
        }

        private void labelItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Reset the drag drop boundary
                _mDragBoxFromMouseDown = Rectangle.Empty;
            }
            catch (Exception ex)
            {
                Shared.ApplicationLog.ApplicationLogManager.ProcessError(ex, Shared.Internationalization.Resources.CreateBBMessageTitle);
            }
        }

        private void labelItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Builds a box of the system drag size centred on the press point, with positions
                // truncated to int. Example: with a 4×4 drag size and a press at (100, 50), the
                // box spans (98, 48) to (102, 52).
                System.Drawing.Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
                _mDragBoxFromMouseDown = new Rectangle(new System.Drawing.Point(
                          (int)e.GetPosition(null).X - (dragSize.Width / 2), (int)e.GetPosition(null).Y - (dragSize.Height / 2)), dragSize);
            }
            catch (Exception ex)
            {
                Shared.ApplicationLog.ApplicationLogManager.ProcessError(ex, Shared.Internationalization.Resources.CreateBBMessageTitle);
            }
        }

        // The newly inserted Propertie of an Element after inserting an anchor ( for example: _Test.Name ) can't be found in the 
        // list of cells of a stereotype.
        private bool IsEqualWithCell(ITableCell cell, string templateCellName)
        {
            // templateCellName is an Excel name with its one-character prefix removed, e.g.
            // "4294967291". It matches when it equals the uint-cast hash text of either the cell's
            // Identifier, as written by a drop, or its UUID.
            if (((uint)cell.Identifier.GetHashCode()).ToString().Equals(templateCellName))
                return true;
            if (((uint)cell.UUID.GetHashCode()).ToString().Equals(templateCellName))
                return true;

            return false;
        }

        /// <summary>
        /// Creates a template for an BuildingBlockTemplate.
        /// </summary>
        /// <param name="cell">The cell to be serialized.</param>
        /// <param name="bbtStartPoint">The coordinates of the primary cell of the template.</param>
        /// <param name="cellOnly">If the template is created in a new worksheet(true), otherwise(false).</param>
        public SerializableCell CreateSerializableCell(Microsoft.Office.Interop.Excel.Range cell, CellPoint bbtStartPoint, ref Dictionary<string, string> templateMappings, bool cellOnly = false)
        {
            string name;
            // Builds the stored description of one cell. It records the cell's place relative to
            // the template's top-left cell, its row height and column width, and, unless cellOnly
            // is set, its identifier and value. Merge, wrap, shrink, fill, gradient, alignment,
            // font and border settings follow. templateMappings is shared by all cells of one
            // template and collects stereotype-cell key to UUID pairs.
            SerializableCell retVal = new SerializableCell();

            CellPoint cellStart, cellEnd;
            // GetLimits gives the first and last cell of the range, which differ for merged or
            // multi-cell ranges.
            ExcelSelection.Instance.GetLimits(cell, out cellStart, out cellEnd);

            // get relative upper left and lower right coordinates 
            retVal.RelativeStart = cellStart - bbtStartPoint;
            retVal.RelativeEnd = cellEnd - bbtStartPoint;

            // interior (background)
            retVal.Color = cell.Interior.Color.ToString();

            // top height & left width
            retVal.RowHeight = (double)cell.RowHeight;
            retVal.ColumnWidth = (double)cell.ColumnWidth;

            // saves only cell template
            if (!cellOnly)
            {
                // IsPropertyNameCell starts as false, so cells without a name count as value
                // cells.
                retVal.IsPropertyNameCell = false;
                try
                {
                    // The Excel name drives the identifier. Any failure here, including having no
                    // selected stereotype, is caught and leaves an empty identifier.
                    name = ComProperty.GetExcelCellName(cell);
                    if (name != null)
                    {
                        // get only identifier of cells
                        retVal.IsPropertyNameCell = name.StartsWith(PROP_PREFIX);
                        // The first character is dropped whatever it is, so both "A" and "_" names
                        // reduce to the hash digits that IsEqualWithCell compares.
                        name = name.Remove(0, 1);
                        // FirstOrDefault yields a default pair with null Key and Value when no
                        // stereotype cell matches, so the identifier stays unset and no mapping is
                        // added.
                        var pair = SelectedTemplateStereotype.Cells.FirstOrDefault(p => IsEqualWithCell(p.Value, name));
                        if (!string.IsNullOrEmpty(pair.Key))
                            retVal.Identifier = pair.Key;

                        if (pair.Value != null)
                        {
                            // Only the first cell seen for a key adds its mapping; the value cell
                            // and property-name cell of the same field share one entry.
                            if (!templateMappings.ContainsKey(pair.Key))
                                templateMappings.Add(pair.Key, pair.Value.UUID);
                        }
                    }
                    else
                    {
                        retVal.Identifier = string.Empty;
                    }
                }
                catch
                {
                    retVal.Identifier = string.Empty;
                }

                // A blank cell is stored as an empty string rather than null.
                object value = ExcelMethods.Instance.GetValue(cell);
                if (value == null)
                {
                    retVal.Value = "";
                }
                else
                {
                    retVal.Value = value.ToString();
                }
            }

            // merged
            retVal.Merged = cell.MergeCells;

            // text wrap
            retVal.Wraped = cell.WrapText;

            // text shrink (size of text / cell size)
            retVal.Shrink = cell.ShrinkToFit;

            // the following values are described in 
            // details InteriorClass C# documentation see MSDN "Borders Interior-Klasse" 

            // interior
            retVal.Interior_Color = (double)cell.Interior.Color;
            // Fill is stored both as an RGB colour and as palette index, pattern and theme values,
            // each cast from the COM variant.
            retVal.Interior_ColorIndex = (int)cell.Interior.ColorIndex;
            retVal.Interior_Pattern = (int)cell.Interior.Pattern;
            retVal.Interior_PatternColor = (int)cell.Interior.PatternColor;
            retVal.Interior_PatternColorIndex = (int)cell.Interior.PatternColorIndex;
            retVal.Interior_PatternThemeColor = (int)cell.Interior.PatternThemeColor;
            retVal.Interior_PatternTintAndShade = (double)cell.Interior.PatternTintAndShade;
            retVal.Interior_ThemeColor = (int)cell.Interior.ThemeColor;
            retVal.Interior_TintAndShade = (double)cell.Interior.TintAndShade;

            // Only the two gradient patterns carry colour stops; for any other pattern, ColorStops
            // and the gradient fields are not filled here.
            if ((Microsoft.Office.Interop.Excel.XlPattern)cell.Interior.Pattern == Microsoft.Office.Interop.Excel.XlPattern.xlPatternLinearGradient ||
                (Microsoft.Office.Interop.Excel.XlPattern)cell.Interior.Pattern == Microsoft.Office.Interop.Excel.XlPattern.xlPatternRectangularGradient)
            {
                if ((Microsoft.Office.Interop.Excel.XlPattern)cell.Interior.Pattern == Microsoft.Office.Interop.Excel.XlPattern.xlPatternLinearGradient)
                {
                    // Gradient class    
                    Microsoft.Office.Interop.Excel.LinearGradient linearGradient =
                        cell.Interior.Gradient as Microsoft.Office.Interop.Excel.LinearGradient;

                    foreach (Microsoft.Office.Interop.Excel.ColorStop color in
                        linearGradient.ColorStops)
                    {
                        // Each stop keeps its colour as text, its position along the gradient and
                        // its tint.
                        retVal.ColorStops.Add(new SColorStop
                        {
                            Color = color.Color.ToString(),
                            Position = color.Position,
                            TintAndShade = (double)color.TintAndShade
                        });
                    }

                    retVal.GradientDegree = linearGradient.Degree;
                    retVal.GradientIsLinear = true;
                    retVal.GradientIsRectangular = false;
                }
                else
                {
                    // Gradient class    
                    Microsoft.Office.Interop.Excel.RectangularGradient rectgularGradient =
                        cell.Interior.Gradient as Microsoft.Office.Interop.Excel.RectangularGradient;

                    foreach (Microsoft.Office.Interop.Excel.ColorStop color in
                        rectgularGradient.ColorStops)
                    {
                        retVal.ColorStops.Add(new SColorStop
                        {
                            Color = color.Color.ToString(),
                            Position = color.Position,
                            TintAndShade = (double)color.TintAndShade
                        });
                    }

                    // Rectangular gradients store the four edge positions instead of a degree.
                    retVal.GradientRectangleBottom = rectgularGradient.RectangleBottom;
                    retVal.GradientRectangleLeft = rectgularGradient.RectangleLeft;
                    retVal.GradientRectangleRight = rectgularGradient.RectangleRight;
                    retVal.GradientRectangleTop = rectgularGradient.RectangleTop;
                    retVal.GradientIsLinear = false;
                    retVal.GradientIsRectangular = true;
                }
            }

            // style
            object temp = cell.Style;
            // Style will not change to style when it is only serialized.

            // text format
            retVal.Style_HorrizontalAlignment = (int)cell.HorizontalAlignment;
            retVal.Style_NumberFormat = (string)cell.NumberFormat;
            retVal.Style_Orientation = (int)cell.Orientation;
            retVal.Style_ReadingOrder = (int)cell.ReadingOrder;
            retVal.Style_VerticalAlignment = (int)cell.VerticalAlignment;
            retVal.Style_IndentLevel = (int)cell.IndentLevel;

            // font
            retVal.fontSubscript = (bool)cell.Font.Subscript;
            retVal.fontSuperscript = (bool)cell.Font.Superscript;
            retVal.fontBold = (bool)cell.Font.Bold;
            retVal.fontColor = (double)cell.Font.Color;
            retVal.fontColorIndex = (int)cell.Font.ColorIndex;
            retVal.fontFontStyle = (string)cell.Font.FontStyle;
            retVal.fontItalic = (bool)cell.Font.Italic;
            retVal.fontName = cell.Font.Name.ToString();
            retVal.fontSize = (double)cell.Font.Size;
            retVal.fontStrikethrough = (bool)cell.Font.Strikethrough;
            retVal.fontUnderline = (int)cell.Font.Underline;

            // we are only aware of the following line styles that can be assiged using Excel
            // for further details see XlBordersIndex in Excel Doc.
            List<Microsoft.Office.Interop.Excel.XlBordersIndex> borderIndices = new List<Microsoft.Office.Interop.Excel.XlBordersIndex>();
            borderIndices.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalDown);
            borderIndices.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalUp);
            borderIndices.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom);
            borderIndices.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft);
            borderIndices.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight);
            borderIndices.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop);
            borderIndices.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideHorizontal);
            borderIndices.Add(Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideVertical);

            // Each of the eight border positions is read. Borders whose line style is none are
            // left out, and Type keeps the XlBordersIndex value so each saved border can be
            // matched to its side.
            foreach (Microsoft.Office.Interop.Excel.XlBordersIndex item in borderIndices)
            {
                // get border
                Microsoft.Office.Interop.Excel.Border border =
                    cell.Borders[item];

                // only add borders if enabled
                if ((Microsoft.Office.Interop.Excel.XlLineStyle)border.LineStyle !=
                    Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone)
                {
                    SBorder b = new SBorder()
                    {
                        // get color
                        Color = (double)border.Color,
                        ColorIndex = (int)border.ColorIndex,

                        // get thickness
                        LineStyle = (int)border.LineStyle,
                        Weight = (int)border.Weight,

                        // save type of border (bottom,left,top,right ...)
                        Type = (int)item
                    };
                    retVal.Borders.Add(b);
                }
            }

            // Additional attribute
            retVal.Merged = cell.MergeCells;
            return retVal;

        }

        private SerializableBBT buildBBT()
        {
            // Turns the current selection into a template, or returns null after showing an error
            // or logging. The selection must be one row tall and must not overlap any element
            // already placed on the sheet. No field may appear twice with the same property-name
            // flag.
            var bbt = new SerializableBBT();
            var r = ExcelSelection.Instance.SelectedRange;
            // Zero rows reports a missing range, and more than one row reports an invalid range.
            if (IsTableTemplate)
            {
                int rowCount = ExcelCOMMethods.Instance.GetRowsCount(r);
                if (rowCount == 0)
                {
                    WindowManager.ShowError(Shared.Internationalization.Resources.MessageSaveTemplateNoRange,
                        Shared.Internationalization.Resources.CreateBBMessageTitle);
                    return null;
                }
                if (rowCount > 1)
                {
                    WindowManager.ShowError(Shared.Internationalization.Resources.MessageSaveTemplateNoValidRange,
                        Shared.Internationalization.Resources.CreateBBMessageTitle);
                    return null;
                }
            }
            // Name of stereotype
            bbt.IsTableTemplate = IsTableTemplate;
            bbt.Name = textBoxName.Text;
            if (!CheckTemplateDestination(r))
                return null;
            // Coordinates of the left-top cell
            var bbtStartPoint = new CellPoint();
            // The selection's first cell is the origin for every RelativeStart and RelativeEnd.
            bbtStartPoint.Column = ExcelCOMMethods.Instance.GetRange(r, 1, 1).Column;
            bbtStartPoint.Row = ExcelCOMMethods.Instance.GetRange(r, 1, 1).Row;

            // One mapping dictionary is passed by ref to each cell and stored on the template at
            // the end.
            var templateMappings = new Dictionary<string, string>();
            foreach (Microsoft.Office.Interop.Excel.Range cell in ExcelCOMMethods.Instance.GetCells(r))
            {
                var sCell = CreateSerializableCell(cell, bbtStartPoint, ref templateMappings);
                // Leave the loop if there are multiple cells with the same columns.
                if (!string.IsNullOrEmpty(sCell.Identifier) &&
                    bbt.Cells.Where(p => p.Identifier == sCell.Identifier && p.IsPropertyNameCell == sCell.IsPropertyNameCell).Count() > 0)
                {
                    ApplicationLogManager.LogMessage("SerializableBBT buildBBT(): The same column is defined twice");
                    return null;
                }
                bbt.Cells.Add(sCell);
            }
            bbt.TemplateMappings = templateMappings;
            return bbt;
        }

        private bool CheckTemplateDestination(Microsoft.Office.Interop.Excel.Range placeToInsert)
        {
            // Rejects the range when it intersects any managed object registered for its
            // worksheet. Each object's range is rebuilt from its stored start and end coordinates
            // through Application.Cells, which refers to the active sheet. A non-null intersection
            // shows an error and returns false; with no managed objects the result is true.
            var excel = ExcelCOMMethods.Instance.Application;
            foreach (var mObj in ExcelManagedObjects.Instance(ExcelCOMMethods.Instance.GetWorksheet(placeToInsert)))
            {
                Microsoft.Office.Interop.Excel.Range inMObjRange = ExcelCOMMethods.Instance.GetRange(excel.Cells[mObj.RangeStart.Row, mObj.RangeStart.Column],
                excel.Cells[mObj.RangeEnd.Row, mObj.RangeEnd.Column]
                );
                if (ExcelCOMMethods.Instance.Intersect(placeToInsert, inMObjRange) != null)
                {
                    WindowManager.ShowError(Shared.Internationalization.Resources.ExcelElementAlreadyThere,
                       Shared.Internationalization.Resources.CreateBBMessageTitle);
                    return false;
                }
            }
            return true;
        }

        private void buttonSaveBuildingBlock_Click(object sender, RoutedEventArgs e)
        {
            // Steps run in order: name, stereotype, selection touching a dropped cell, buildBBT,
            // serialization, then create-or-update. Only wasSavingOk gates the cleanup in finally,
            // so a declined update or a failure leaves the sheet as it was.
            var wasSavingOk = false;
            if (string.IsNullOrEmpty(textBoxName.Text))
            {
                WindowManager.ShowError(Shared.Internationalization.Resources.MessageSaveTemplateNoName, Shared.Internationalization.Resources.CreateBBMessageTitle);
                return;
            }

            // The stereotype comes from the stereotype combo of the task pane's
            // CreateBuildingBlock panel, not from SelectedTemplateStereotype.
            IStereotype stereotype = TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.
                comboBoxStereoTypes.SelectedItem as IStereotype;
            if (stereotype == null)
            {
                WindowManager.ShowError(Shared.Internationalization.Resources.MessageSaveTemplateNoStereotype, Shared.Internationalization.Resources.CreateBBMessageTitle);
                return;
            }

            Microsoft.Office.Interop.Excel.Worksheet worksheet = ExcelSelection.Instance.SelectedSheet;
            Microsoft.Office.Interop.Excel.Range selectedCell = ExcelSelection.Instance.SelectedRange;
            bool cellInRange = false;

            try
            {
                // The selection must contain at least one cell named by a drop. An exception
                // during this check is logged and counts as no match.
                if (selectedCell.Cells.Count > 0)
                {
                    foreach (KeyValuePair<string, Microsoft.Office.Interop.Excel.Range> item in _cellNamesUsedInDocument)
                    {
                        if (ExcelSelection.Instance.IsInRange(selectedCell, item.Value))
                        {
                            cellInRange = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }

            if (!cellInRange)
            {
                WindowManager.ShowError(Shared.Internationalization.Resources.MessageSaveTemplateNoRange, Shared.Internationalization.Resources.CreateBBMessageTitle);
                return;
            }

            SerializableBBT sbbt = buildBBT();

            if (sbbt == null)
                return;

            // Creation time and the stereotype's name and UUID are stamped here, because buildBBT
            // only fills the name, table flag, cells and mappings.
            sbbt.DateCreated = DateTime.Now;
            sbbt.StereotypeName = stereotype.Name;
            sbbt.StereotypeUuid = stereotype.Uuid;

            System.IO.Stream s = null;
            IModel model = null;
            try
            {
                // The whole template object is binary-serialized into an in-memory stream, which
                // is the payload handed to the controller.
                BinaryFormatter serializer = new BinaryFormatter();
                s = new System.IO.MemoryStream();
                serializer.Serialize(s, sbbt);

                model = stereotype.Model;

                // An existing building block with this name for the stereotype and model in Excel
                // is replaced only after the user answers Yes; No leaves wasSavingOk false.
                IBuildingBlock bb = _appController.GetSpecificBuildingBlock(
                    stereotype,
                    model,
                    sbbt.Name,
                    K_OFFICE.OFFICE_EXCEL);

                if (bb != null)
                {
                    if (WindowManager.ShowQuestion(SOLNONEX.Office.Shared.Internationalization.Resources.
                        OtherMessageUpdateAnotherTemplate, MessageBoxButton.YesNo,
                        SOLNONEX.Office.Shared.Internationalization.Resources.MessageTitleUpdateBBTs)
                        == MessageBoxResult.Yes)
                    {
                        _appController.UpdateBuildingBlock(bb, sbbt.Name, s);
                        wasSavingOk = true;
                    }
                }
                else
                {
                    // A null result from CreateBuildingBlock counts as a failed save.
                    if (_appController.CreateBuildingBlock(
                        stereotype,
                        model,
                        s, // serialized object
                        sbbt.Name,
                        K_OFFICE.OFFICE_EXCEL) != null)
                        wasSavingOk = true;
                }
            }
            catch (Exception exceptionSaveModel)
            {
                ApplicationLogManager.ProcessError(exceptionSaveModel,
                    Shared.Internationalization.Resources.CreateBBMessageTitle, false);
            }
            finally
            {
                // The stream is closed after the controller calls, whether saving worked or not.
                if (s != null)
                {
                    s.Close();
                }

                // clear all values in template range
                if (wasSavingOk)
                {
                    // Excel alerts are switched off for the row deletion and restored from the
                    // saved state in the finally block, even on errors.
                    bool prevAlertState = Globals.ThisAddIn.Application.DisplayAlerts;
                    try
                    {
                        Globals.ThisAddIn.Application.DisplayAlerts = false;
                        selectedCell.UseStandardHeight = selectedCell.UseStandardWidth = true;

                        // Name with value of location of selected template
                        string obj = selectedCell.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);

                        selectedCell.EntireRow.Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftUp);

                        ExcelCOMMethods.Instance.GetRange(obj);
                        ExcelCOMMethods.Instance.GetRange(obj).ClearFormats();

                        try
                        {
                            // The dropped-cell ranges are deleted and the map reset. If a
                            // TemplateRecorder is waiting, it then receives the new template and
                            // the ribbon inserts it as an anchor with its elements. The recorder
                            // is cleared in finally in every case.
                            ClearUsedCells();

                            if (TemplateRecorder.StoredRecorder != null && sbbt != null)
                            {
                                TemplateRecorder.StoredRecorder.CurrentTemplate = sbbt;
                                Globals.Ribbons.ExcelRibbon.InsertAnchorWithElements(TemplateRecorder.StoredRecorder);
                            }
                        }
                        catch (Exception exceptionBBT)
                        {
                            ApplicationLogManager.ProcessError(exceptionBBT, null, false);
                        }
                        finally
                        {
                            TemplateRecorder.StoredRecorder = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        ApplicationLogManager.ProcessError(ex, null, false);
                    }
                    finally
                    {
                        Globals.ThisAddIn.Application.DisplayAlerts = prevAlertState;
                    }

                    // Resets the panel: the name box is emptied, the create tab is hidden, the
                    // settings tab is selected and both template ribbon buttons are enabled again.
                    textBoxName.Text = "";
                    // Hide CreateBuildinBlock AFTER inserting the BuildingBlock.
                    TaskPaneHelper.Instance.TaskPane.tabCreateBuildingBlock.Visibility = System.Windows.Visibility.Collapsed;
                    TaskPaneHelper.Instance.TaskPane.tabSettings.IsSelected = true;
                    Globals.Ribbons.ExcelRibbon.buttonRibbonCreateTemplate.Enabled = true;
                    Globals.Ribbons.ExcelRibbon.buttonRibbonEditTemplate.Enabled = true;

                    // model is always set when wasSavingOk is true; the model's templates are
                    // reloaded before the ribbon combo is rebuilt from them.
                    LoggedInModels.Instance[model].ReloadBuildingBlockTemplates(); // Force template reload after saving
                    PopulateBBTsCombo(model);
                }
            }
        }

        public void PopulateBBTsCombo(IModel model)
        {
            // Rebuilds the ribbon template combo for the model. Type entries are added first, then
            // each template is inserted just after the first type whose stereotype list contains
            // its stereotype UUID, and finally types with no template are removed. A model not in
            // LoggedInModels leaves the combo empty. The method also turns off Excel's cell
            // drag-and-drop.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            ExcelCOMMethods.Instance.Application.CellDragAndDrop = false;
            Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.Clear();
            bool isOfflineMode = false;

            if (!LoggedInModels.Instance.HasModel(model))
                isOfflineMode = true;

            if (!isOfflineMode)
            {
                PopulateRibbonWithMissingTypes(model);

                // Templates are inserted directly after their type, so several templates of one
                // type end up in reverse order. Example: types [T1, T2] with templates a then b
                // for T1 give [T1, a, T2], then [T1, b, a, T2]. A template whose stereotype UUID
                // is in no type's list is not shown.
                foreach (var bb in LoggedInModels.Instance[model].BuildingBlockTemplates)
                {
                    var item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                    item.Label = bb.Key.Name;
                    item.Tag = bb.Key.StereotypeUuid;
                    var r = Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.
                        FirstOrDefault(p => p.Tag is List<string> && (p.Tag as List<string>).Contains(bb.Key.StereotypeUuid));

                    if (r != null)
                    {
                        var index = Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.IndexOf(r);
                        Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.Insert(index + 1, item);
                    }
                }

               
                // ClearRibbonOfUnusedTypes recognises type entries by their image, which is why
                // template items get none.
                ClearRibbonOfUnusedTypes();
            }
        }

        /// <summary>
        /// Creates a RibbonItem for every type that can be used as a template in the stereotypeSet and
        /// adds it to the comboBox.
        /// </summary>
        /// <param name="model">Reference</param>
        private void PopulateRibbonWithMissingTypes(IModel model)
        {
            try
            {
                // Adds one entry for each type connection whose name is not yet a label in the
                // combo, tagged with the type's stereotype list and given its image. The image
                // marks the entry as a type for ClearRibbonOfUnusedTypes, and the tag is what
                // PopulateBBTsCombo matches template UUIDs against. Errors are logged and end the
                // loop.
                foreach (var type in LoggedInModels.Instance[model].GetTypeConnection)
                {
                    if (Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.
                        FirstOrDefault(p => p.Label.Equals(type.Name)) == null)
                    {
                        var item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                        item.Label = type.Name;
                        item.Tag = type.Stereotypes;
                        item.Image = ImageProvider.Instance.GetImage(type.AssociatedImage);
                        Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private void ClearRibbonOfUnusedTypes()
        {
            try
            {
                // An item with an image is a type entry. A type directly followed by another type
                // has no template under it and is marked, and a type in the last position is
                // marked too. Example: [T1, b, a, T2, T3] marks T2 at index 3 and T3 at index 4,
                // leaving [T1, b, a].
                List<int> indicesOfDuplicatesRaw = new List<int>();
                for (int i = 0; i < Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.Count - 1; i++)
                {
                    var a = Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items[i];
                    var b = Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items[i + 1];

                    // is the first object a type
                    if (a.Image != null)
                    {
                        if (b.Image != null)
                        {
                            // if the next one is also a type then add index
                            indicesOfDuplicatesRaw.Add(i);
                        }
                    }
                }
                // adds last object even if it is a type
                if (Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items[Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.Count - 1].Image != null)
                {
                    indicesOfDuplicatesRaw.Add(Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.Count - 1);
                }
                // Removal runs from the highest index down, so the earlier marked indices still
                // point to the same items. An empty combo makes the last-item lookup throw, which
                // the catch logs.
                for (int i = indicesOfDuplicatesRaw.Count - 1; i >= 0; i--)
                {
                    Globals.Ribbons.ExcelRibbon.ribbonCmbTemplates.Items.RemoveAt(indicesOfDuplicatesRaw[i]);
                }

            }
            catch (Exception ex) { ApplicationLogManager.ProcessError(ex, null, false); }
        }

        private void comboBoxTypes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<string> allowedStereotypes;
            IStereotype selectedStereotype;
            var comboBox = sender as System.Windows.Controls.ComboBox;

            // When the type combo selects a type, the stereotype combo is limited to the current
            // model's stereotypes whose UUID is in that type's list. A type with no stereotype
            // list, or an empty one, leaves the stereotype combo unchanged.
            if (comboBox?.SelectedItem != null)
            {
                selectedStereotype = comboBox.SelectedItem as IStereotype;
                allowedStereotypes = (comboBox.SelectedItem as TypeInterpreter)?.Stereotypes;
                if (allowedStereotypes != null && allowedStereotypes.Count > 0)
                {
                    var allowedStereoList = LoggedInModels.Instance.GetModelCache(
                        TaskPaneHelper.Instance.JanusControl.CurrentModel)
                        .Stereotypes.Where(p => allowedStereotypes.Contains(p.Uuid)).ToList();

                    // avoids dispatcherException while changing type
                    if (!comboBoxStereoTypes.Dispatcher.CheckAccess())
                    {
                        // Off the UI thread, the same update is queued on the stereotype combo's
                        // dispatcher and the handler returns at once; the queued work runs later.
                        comboBoxStereoTypes.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            comboBoxStereoTypes.SelectionChanged -= comboBoxTableElements_SelectionChanged;
                            try
                            {
                                comboBoxStereoTypes.ItemsSource = allowedStereoList;
                            }
                            finally
                            {
                                comboBoxStereoTypes.SelectionChanged += comboBoxTableElements_SelectionChanged;
                            }

                            if (allowedStereoList.Contains(selectedStereotype))
                            {
                                comboBoxStereoTypes.SelectedItem = selectedStereotype;
                                return;
                            }
                            comboBoxStereoTypes.SelectedIndex = 0;
                        }));
                        return;
                    }

                    // comboBoxTableElements_SelectionChanged is detached while ItemsSource is
                    // replaced, so the selection reset does not clear the stereotype and header
                    // fields. The finally block reattaches it even if the assignment throws.
                    comboBoxStereoTypes.SelectionChanged -= comboBoxTableElements_SelectionChanged;
                    try
                    {
                        comboBoxStereoTypes.ItemsSource = allowedStereoList;
                    }
                    finally
                    {
                        comboBoxStereoTypes.SelectionChanged += comboBoxTableElements_SelectionChanged;
                    }

                    // The earlier stereotype is kept when it is still allowed; otherwise the first
                    // entry is chosen. With the handler attached again, either choice sets
                    // SelectedTemplateStereotype.
                    if (allowedStereoList.Contains(selectedStereotype))
                    {
                        comboBoxStereoTypes.SelectedItem = selectedStereotype;
                        return;
                    }
                    comboBoxStereoTypes.SelectedIndex = 0;
                }
            }
        }
    }
}
