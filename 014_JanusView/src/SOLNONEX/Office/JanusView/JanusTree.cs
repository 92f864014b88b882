/*
 * Shows a TableElementNodeList in a Janus GridEX, either as a flat list or as a tree built from
 * element UUIDs. FillMe binds the nodes, sets column captions, then calls SetupJanusControl to
 * store the parent and child settings and hook ApplyingFilter, and finally switches to List mode.
 * ShowTheseUUIDS, ClearFilterRow and the grid's ApplyingFilter event all go through ApplyFilter.
 * ApplyFilter rebuilds one condition from the filter row text plus the shared UUIDsToShow list.
 * While rows load, XHTML cells are flattened to plain text and element names get an image and a
 * hierarchy index. Menu clicks and column visibility changes are passed on as events. Most members
 * read RootTable or the bound list without a null check, so FillMe must have run first.
 */
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace SOLNONEX.Office.JanusView
{

    public partial class JanusTree : UserControl
    {
        /// <summary>
        /// Loading and Loaded bracket FillMe; StartedLoading raises Loading on its own without a
        /// matching Loaded.
        /// </summary>
        public event LoadedHandler Loaded;
        public event LoadingHandler Loading;
        /// <summary>
        /// Both are raised only when RootTable exists. Finished is also raised after a failed grid
        /// filter call, because that failure is caught and logged first.
        /// </summary>
        public event ApplyFilterFinishedHandler ApplyFilterFinished;
        public event ApplyFilterStartedHandler ApplyFilterStarted;
        /// <summary>
        /// The three menu events pass on the menu item's Click with the item as sender and the
        /// original EventArgs.
        /// </summary>
        public event EditMenuStripClickHandler EditMenuStripClick;
        public event ChangesMenuStripClickHandler ChangesMenuStripClick;
        public event CreationMenuStripClickHandler CreationMenuStripClick;
        /// <summary>
        /// Raised from the menu strip's Opening, not from a click, with the strip's
        /// CancelEventArgs.
        /// </summary>
        public event ContextMenuStripClickHandler ContextMenuStripClick;
        /// <summary>
        /// The grid's cancelable ColumnActionCancelEventArgs are handed through unchanged, so
        /// anything a handler sets on them reaches the grid.
        /// </summary>
        public event ColumnVisibilityChangeEventHandler ColumnVisibilityChange;

        private GridEXFilterCondition _filterByUuidCond;
        /// <summary>
        /// Rebuilt from scratch on every ApplyFilter call; it holds the last condition handed to
        /// the grid.
        /// </summary>
        private GridEXFilterCondition condition;

        /// <summary>
        /// Starts empty and is replaced only by ShowTheseUUIDS. ApplyFilter always adds it as a
        /// UUID In condition, including calls made before ShowTheseUUIDS has run.
        /// </summary>
        private List<string> UUIDsToShow = new List<string>();

        /// <summary>
        /// A new item assigned here changes only the field that CreateContextMenuItem enables. The
        /// item that InitializeComponent put into JanusMenuStrip stays in the strip.
        /// </summary>
        public ToolStripMenuItem GetCreateContextMenuItem
        {
            get { return createBuildingBlockTemplateToolStripMenuItem; }
            set { createBuildingBlockTemplateToolStripMenuItem = value; }
        }

        public ToolStripMenuItem GetShowChangesContextMenuItem
        {
            get;
            set;
        }

        public ToolStripMenuItem GetEditContextMenuItem
        {
            get;
            set;
        }

        /// <summary>
        /// Assigned once in InitializeComponent; the private setter keeps outside code from
        /// swapping the grid.
        /// </summary>
        public GridEX GridEX { get; private set; }

        /// <summary>
        /// TreeWithUUID and AlwaysShowAndExpand share Tree's value 2, so ChangeHierarchical treats
        /// them as Tree. Any other number cast to this type throws there.
        /// </summary>
        public enum HierarchicalType { List = 1, Tree = 2, TreeWithUUID = Tree, AlwaysShowAndExpand = Tree };

        public JanusTree()
        {
            InitializeComponent();

            // Replaces the grid's built-in group-by box prompt with the localized resource text.
            GridEX.BuiltInTexts[GridEXBuiltInText.GroupByBoxMessage] = Resources.GridExDragHereHeader;
        }



        /// <summary>
        /// Sets up the whole grid from roots; every method that reads RootTable or the bound
        /// BindingSource depends on this having run.
        /// </summary>
        public void FillMe(TableElementNodeList roots, bool isOffline)
        {
            Loading?.Invoke(this, new EventArgs());
            var bindingSource = new BindingSource();
            bindingSource.ResetBindings(false);
            bindingSource.DataSource = roots;
            GridEX.DataSource = bindingSource;
            // Creates the grid's columns from the bound list's members, so the caption loop below
            // has columns to walk.
            GridEX.RetrieveStructure();

            for (int i = 0; i < GridEX.RootTable.Columns.Count; i++)
            {
                try
                {
                    var col = GridEX.RootTable.Columns[i];

                    // The caption comes from the first node whose element has a cell for this
                    // column's DataMember; that cell's Name is used.
                    var cell = roots.FirstOrDefault(p => p.Element != null && p.Element.CellExists(col.DataMember));
                    if (cell != null)
                    {
                        col.Caption = cell.Element.GetCell(col.DataMember).Name;
                    }
                    else
                    {
                        // Fallback when no node has the cell: offline mode also maps ReqText to
                        // "Text", while online mode maps only ID and Name.
                        if (isOffline && cell == null)
                        {
                            if (col.DataMember.Equals(KVattrToString.ReqId))
                            {
                                col.Caption = "ID";
                            }
                            else if (col.DataMember.Equals(KVattrToString.ReqText))
                            {
                                col.Caption = "Text";
                            }
                            else if (col.DataMember.Equals(KVattrToString.ElNamedElementName))
                            {
                                col.Caption = "Name";
                            }
                        }
                        else if (!isOffline)
                        {
                            if (col.DataMember.Equals(KVattrToString.ReqId))
                            {
                                col.Caption = "ID";
                            }
                            else if (col.DataMember.Equals(KVattrToString.ElNamedElementName))
                            {
                                col.Caption = "Name";
                            }
                        }
                        // Runs for every column that found no cell and sets the same two captions
                        // each time. For example, "en-US" contains "en" and gives
                        // "Status"/"Action", while "de-DE" gives "Status"/"Aktion". Any exception
                        // for a column is swallowed by the empty catch, and the loop goes on to
                        // the next column.
                        if (Internationalization.CurrentCulture.Name.Contains("en"))
                        {
                            GridEX.RootTable.Columns["RequirementStatus"].Caption = "Status";
                            GridEX.RootTable.Columns["SyncrAction"].Caption = "Action";
                        }
                        else if(Internationalization.CurrentCulture.Name.Contains("de"))
                        {
                            GridEX.RootTable.Columns["SyncrAction"].Caption = "Aktion";
                            GridEX.RootTable.Columns["RequirementStatus"].Caption = "Status";
                        }
                    }
                }
                catch
                { }
            }
            GridEX.GroupByBoxVisible = false;
            // Order matters: SetupJanusControl turns on self-referencing mode and stores the
            // parent/child settings, then List turns the hierarchy off again. The stored settings
            // are kept for a later ChangeHierarchical(Tree).
            SetupJanusControl();
            ChangeHierarchical(HierarchicalType.List);
            Loaded?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Values of SyncronizationAction are translated through SyncrActionEnumConverter with the
        /// current culture. Any other enum uses its raw member names, for example an enum with
        /// members A and B gives "A" and "B".
        /// </summary>
        public void AddEnumValuesToCombo(string column, Type enumType)
        {
            var listOfEnumValues = new List<string>();

            if (enumType.Equals(typeof(SyncronizationAction)))
            {
                var converter = new SyncrActionEnumConverter();
                foreach (var en in Enum.GetValues(enumType))
                {
                    // If the converter returns something that is not a string, the as-cast adds
                    // null to the list.
                    listOfEnumValues.Add(converter.Convert(en, typeof(SyncronizationAction), null, Internationalization.CurrentCulture) as string);
                }
            }
            else
            {
                var enumValues = Enum.GetNames(enumType);
                listOfEnumValues.AddRange(enumValues.ToList());
            }

            AddListValuesToCombo(column, listOfEnumValues);
        }

        /// <summary>
        /// A column that cannot be found is silently skipped. A found column becomes a drop-down
        /// list that compares by its value list.
        /// </summary>
        public void AddListValuesToCombo(string column, List<string> possibleValues)
        {
            //Add Possible values to status combo box
            var col = GridEX.RootTable.Columns[column];
            if (col != null)
            {
                col.HasValueList = true;
                col.ValueList.PopulateValueList(possibleValues);
                col.EditType = EditType.DropDownList;
                col.CompareTarget = ColumnCompareTarget.ValueList;
                col.DefaultGroupInterval = GroupInterval.Date;
            }
        }

        public void SetFieldAsReadOnly(string column)
        {
            var col = GridEX.RootTable.Columns[column];
            if (col != null)
            {
                col.EditType = EditType.NoEdit;
            }
        }

        /// <summary>
        /// Makes every column whose Key is not in columns read-only, matching keys with
        /// List.Contains. Before that, the column's current EditType is copied to the matching
        /// FilterEditType so the filter row keeps the same editor.
        /// </summary>
        internal void SetAllReadOnlyExcept(List<string> columns)
        {

            for (int i = 0; i < GridEX.RootTable.Columns.Count; i++)
            {
                if (!columns.Contains(GridEX.RootTable.Columns[i].Key))
                {
                    // This must run before EditType is set to NoEdit below, or every filter editor
                    // would fall to the NoEdit case and become plain Text.
                    switch (GridEX.RootTable.Columns[i].EditType)
                    {
                        case EditType.CheckBox:
                            GridEX.RootTable.Columns[i].FilterEditType = FilterEditType.CheckBox;
                            break;
                        case EditType.Combo:
                            GridEX.RootTable.Columns[i].FilterEditType = FilterEditType.Combo;
                            break;
                        case EditType.DateTimePicker:
                            GridEX.RootTable.Columns[i].FilterEditType = FilterEditType.DateTimePicker;
                            break;
                        case EditType.Numeric:
                            GridEX.RootTable.Columns[i].FilterEditType = FilterEditType.Numeric;
                            break;
                        case EditType.TriStateCheckBox:
                            GridEX.RootTable.Columns[i].FilterEditType = FilterEditType.TriStateCheckBox;
                            break;
                        case EditType.DropDownList:
                            GridEX.RootTable.Columns[i].FilterEditType = FilterEditType.DropDownList;
                            break;
                        case EditType.NoEdit:
                            GridEX.RootTable.Columns[i].FilterEditType = FilterEditType.Text;
                            break;
                        case EditType.TextBox:
                            GridEX.RootTable.Columns[i].FilterEditType = FilterEditType.Text;
                            break;
                        default:
                            GridEX.RootTable.Columns[i].FilterEditType = FilterEditType.Text;
                            break;
                    }
                    GridEX.RootTable.Columns[i].EditType = EditType.NoEdit;
                }
            }
        }

        /// <summary>
        /// Needs columns named by ElNamedElementName and "UUID", or the indexers here fail.
        /// </summary>
        private void SetupJanusControl()
        {
            GridEX.RootTable.Columns[KVattrToString.ElNamedElementName].ColumnType = ColumnType.ImageAndText;
            GridEX.RootTable.HierarchicalMode = HierarchicalMode.SelfReferencing;
            GridEX.Hierarchical = true;
            GridEX.RootTable.SelfReferencingSettings.ParentRootMode = ParentRootMode.Value;
            // Each row's Element.UUID is matched against other rows' Parent.Element.UUID. With a
            // root value of null, rows whose parent UUID is null are top level. SetAsRoot changes
            // this value later.
            GridEX.RootTable.SelfReferencingSettings.ParentRootValue = null;
            GridEX.RootTable.SelfReferencingSettings.ParentDataMember = "Element.UUID";
            GridEX.RootTable.SelfReferencingSettings.ChildDataMember = "Parent.Element.UUID";
            _filterByUuidCond = new GridEXFilterCondition(GridEX.RootTable.Columns["UUID"], ConditionOperator.In, null);
            // Removing before adding keeps repeated FillMe calls from attaching the handler more
            // than once.
            GridEX.ApplyingFilter -= gridEX1_ApplyingFilter;
            GridEX.ApplyingFilter += gridEX1_ApplyingFilter;
        }

        public void ChangeColumnWidth(int index, int width)
        {
            GridEX.RootTable.Columns[index].Width = width;
        }

        /// <summary>
        /// Leaves e untouched and runs the combined filter built by ApplyFilter.
        /// </summary>
        private void gridEX1_ApplyingFilter(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ApplyFilter();
        }

        /// <summary>
        /// Clears the current filter, then applies one condition made of a Contains test for each
        /// non-empty filter row cell plus the UUID In test. For example, typing "abc" in the Name
        /// filter cell adds Name Contains "abc". A failure while removing or applying the filter is
        /// logged, and the steps after it still run.
        /// </summary>
        private void ApplyFilter()
        {
            try
            {
                if (GridEX.RootTable == null) return;
                ApplyFilterStarted?.Invoke(this, new EventArgs());
                try
                {
                    GridEX.RootTable.RemoveFilter();
                }
                catch (Exception exp2)
                {
                    ApplicationLogManager.AddInError_TaskPane("janusTree - ApplyFilter", exp2);
                }
                condition = new GridEXFilterCondition();
                for (var i = 0; i < GridEX.FilterRow.Cells.Count; i++)
                {
                    //apply filter to each column with a filter text
                    if (GridEX.FilterRow.Cells[i].Value != null && GridEX.FilterRow.Cells[i].Value.ToString() != "")
                    {
                        condition.AddCondition(new GridEXFilterCondition(GridEX.FilterRow.Cells[i].Column,
                                                                    ConditionOperator.Contains,
                                                                    GridEX.FilterRow.Cells[i].Value));
                    }
                }

                condition.AddCondition(new GridEXFilterCondition(GridEX.RootTable.Columns["UUID"], ConditionOperator.In, UUIDsToShow));
                try
                {
                    GridEX.RootTable.ApplyFilter(condition);
                }
                catch (Exception exp3)
                {
                    ApplicationLogManager.AddInError_TaskPane("janusTree - ApplyFilter", exp3);
                }
                ApplyFilterFinished?.Invoke(this, new EventArgs());
            }
            catch (Exception exp)
            {
                ApplicationLogManager.AddInError_TaskPane("JanusTree - ApplyFilter", exp);
            }

        }

        /// <summary>
        /// Puts the node's parent UUID in ParentRootValue so the node and its siblings show as
        /// top-level rows. A null node, or a node with no parent, sets it back to null for the full
        /// tree. Only the setting changes; nothing here refreshes the grid.
        /// </summary>
        public void SetAsRoot(ITableElementNode node)
        {
            if (node != null)
            {
                if (node.Parent != null)
                {
                    GridEX.RootTable.SelfReferencingSettings.ParentRootValue = node.Parent.Element.UUID;
                }
                else
                {
                    GridEX.RootTable.SelfReferencingSettings.ParentRootValue = null;
                }
            }
            else
            {
                GridEX.RootTable.SelfReferencingSettings.ParentRootValue = null;
            }
        }

        public void ChangeHierarchical(HierarchicalType type)
        {
            // Called from FillMe and from outside; before any data is bound, RootTable is null and
            // nothing changes.
            if (GridEX.RootTable == null) return;
            switch (type)
            {

                case HierarchicalType.List:

                    GridEX.GroupByBoxVisible = true;
                    GridEX.RootTable.HierarchicalMode = HierarchicalMode.None;
                    GridEX.Hierarchical = false;

                    break;
                case HierarchicalType.Tree:

                    GridEX.GroupByBoxVisible = false;
                    GridEX.RootTable.HierarchicalMode = HierarchicalMode.SelfReferencing;
                    GridEX.RootTable.SelfReferencingSettings.AutoSizeColumnOnExpand = true;
                    GridEX.Hierarchical = true;

                    break;
                default:
                    {
                        throw new ArgumentException("Cannot display this view!", "type");
                    }
            }
        }

        /// <summary>
        /// In tree mode every key is kept whatever its flag; in list mode only keys flagged true
        /// are kept. For example, {a:true, b:false} gives [a, b] in tree mode and [a] in list mode,
        /// and then the filter is reapplied.
        /// </summary>
        public void ShowTheseUUIDS(Dictionary<string, bool> UUID)
        {
            if (GridEX.RootTable == null) return;
            if (GridEX.RootTable.HierarchicalMode == HierarchicalMode.SelfReferencing)
            {

                UUIDsToShow = UUID.Keys.ToList();
            }
            else
            {
                UUIDsToShow = UUID.Where(o => o.Value).Select(p => p.Key).ToList();
            }
            ApplyFilter();
        }

        /// <summary>
        /// Both as-casts give null when the grid is not bound to a BindingSource over a
        /// TableElementNodeList, and the member access then throws NullReferenceException.
        /// </summary>
        private bool GridContainsUuid(string UUID)
        {
            return ((GridEX.DataSource as BindingSource).DataSource as TableElementNodeList).ContainsUUID(UUID);
        }

        /// <summary>
        /// Checks the bound list before the RootTable check, so the cast in GridContainsUuid runs
        /// first either way. It returns the result of Find, and false when the UUID is missing or
        /// Find throws.
        /// </summary>
        public bool FocusByUUID(string UUID)
        {
            var exists = GridContainsUuid(UUID);
            if (GridEX.RootTable != null && exists)
            {
                try
                {
                    return GridEX.Find(GridEX.RootTable.Columns["UUID"], ConditionOperator.Equal, UUID, -1, 1);
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Has no list check and no try/catch, so any exception from Find reaches the caller.
        /// </summary>
        public bool FocusByUUID(List<string> uuids)
        {
            var exists = false;
            if (GridEX.RootTable != null)
            {
                exists = GridEX.Find(GridEX.RootTable.Columns["UUID"], ConditionOperator.In, uuids, -1, 1);
            }
            return exists;
        }

        /// <summary>
        /// Clears only the cells that have text, then filters once. UUIDsToShow is kept, so the
        /// UUID condition still applies.
        /// </summary>
        public void ClearFilterRow()
        {
            for (var i = 0; i < GridEX.FilterRow.Cells.Count; i++)
            {
                if (!string.IsNullOrEmpty(GridEX.FilterRow.Cells[i].Text)) GridEX.FilterRow.Cells[i].Text = "";
            }
            ApplyFilter();
        }

        public void SetColWidth(string column, int width)
        {
            GridEX.RootTable.Columns[column].Width = width;
        }

        /// <summary>
        /// A missing column is added and given its caption from the bound list's Labels when a
        /// label exists. Otherwise it keeps the grid's default caption. This needs the same bound
        /// TableElementNodeList as GridContainsUuid.
        /// </summary>
        public void SetColVisibility(string Column, bool visible)
        {
            if (!GridEX.RootTable.Columns.Contains(Column))
            {
                var column = GridEX.RootTable.Columns.Add(Column);
                var dictionary = ((GridEX.DataSource as BindingSource).DataSource as TableElementNodeList).Labels;
                if (dictionary.ContainsKey(Column))
                {
                    column.Caption = dictionary[Column];
                }
            }
            GridEX.RootTable.Columns[Column].Visible = visible;
        }

        public bool HasColumn(string columnName)
        {
            return GridEX.RootTable.Columns.Contains(columnName);
        }


        /// <summary>
        /// Sets every existing column, with no add for missing names as the overload above does.
        /// </summary>
        public void SetColVisibility(bool visible)
        {
            for (var i = 0; i < GridEX.RootTable.Columns.Count; i++)
            {
                GridEX.RootTable.Columns[i].Visible = visible;
            }
        }

        public void StartedLoading()
        {
            if (Loading != null) Loading(this, new EventArgs());
        }


        private void gridEX1_LoadingRow(object sender, RowLoadEventArgs e)
        {
            try
            {
                if (GridEX.InvokeRequired)
                {
                    // Control.Invoke blocks until the UI thread has run the delegate, so e is
                    // still valid while LoadingRowInvoke reads and writes it.
                    GridEX.Invoke(new Action(() => { LoadingRowInvoke(e); }));
                }
                else
                {
                    LoadingRowInvoke(e);
                }
            }
            catch(Exception exp)
            {
                ApplicationLogManager.AddInError_TaskPane("janusTree", exp);
            }
        }

        /// <summary>
        /// Changes only the display text of record rows whose data is an ITableElementNode with an
        /// Element; the underlying cell values are not changed.
        /// </summary>
        private void LoadingRowInvoke (RowLoadEventArgs e)
        {
            if (e.Row.RowType == RowType.Record && e.Row.DataRow is ITableElementNode)
            {
                var row = (ITableElementNode)e.Row.DataRow;
                if(row.Element == null)
                {
                    return;
                }
                foreach (var cell in row.Element.Cells)
                {
                        var name = cell.Value.Identifier;
                        // Only XHTMLSTRING cells that have a column in CurrentTable are rewritten.
                        if (GridEX.CurrentTable.Columns.Contains(name) && cell.Value.Type == TYPE.XHTMLSTRING)
                        {
                            var text = cell.Value.Value;
                            if (!string.IsNullOrEmpty(text))
                            {
                                // Drops every character from '<' through the matching '>'
                                // inclusive. '<' sets the flag before the append test and '>'
                                // clears it after, so both brackets are dropped. For example,
                                // "<FlowDocument><Paragraph>Hi\tyou</Paragraph></FlowDocument>"
                                // becomes "Hi\tyou" and then "Hi you". Text after a '<' that is
                                // never closed is dropped.
                                if (text.StartsWith("<FlowDocument", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    var insideBrackets = false;
                                    var sb = new StringBuilder();
                                    for (var i = 0; i < text.Length; i++)
                                    {
                                        if (text[i].Equals('<'))
                                        {
                                            insideBrackets = true;
                                        }
                                        if (!insideBrackets)
                                        {
                                            sb.Append(text[i]);
                                        }
                                        if (text[i].Equals('>'))
                                        {
                                            insideBrackets = false;
                                        }
                                    }
                                    if (e.Row.Cells[name] != null)
                                        e.Row.Cells[name].Text =sb.Replace('\t', ' ').Replace('\n', ' ').Replace('\b', ' ').Replace('\r', ' ').ToString();
                                }
                                else
                                {
                                    // Plain XHTML text keeps its markup; only tab, newline,
                                    // backspace and carriage return become spaces.
                                    e.Row.Cells[name].Text = text.Replace('\t', ' ').Replace('\n', ' ').Replace('\b', ' ').Replace('\r', ' ');
                                }
                            }
                            else
                            {
                                // A null or empty text is written back unchanged.
                                e.Row.Cells[name].Text = text;
                            }
                        }
                    }
                //Set Image for Namedelement
                var namedelementnamecell = row.Element.GetCell(KVattrToString.ElNamedElementName);
                if (namedelementnamecell != null)
                {
                    var name = namedelementnamecell.Identifier;
                    // The element's Image object is cast to System.Drawing.Image and throws if it
                    // is of another type.
                    e.Row.Cells[name].Image = (Image)row.Element.Image;

                    if (row.Element.CellExists(KVattrToString.ReqIndexHierarchy))

                    {
                        // Runs after the XHTML loop, so the prefix goes in front of any flattened
                        // text. For example, an index that formats as "1.2" and the text "Motor"
                        // give "1.2 Motor".
                        e.Row.Cells[name].Text = string.Format("{0} {1}", row.Element.GetCell(KVattrToString.ReqIndexHierarchy).Value, e.Row.Cells[name].Text);
                    }
                }
            }
        }

        /// <summary>
        /// Write-only; it enables or disables whichever item the field holds at that moment.
        /// </summary>
        public bool CreateContextMenuItem
        {
            set
            {
                createBuildingBlockTemplateToolStripMenuItem.Enabled = value;
            }
        }



        private void JanusMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Setting Cancel on e in a handler stops the menu from opening; the sender is the menu
            // strip.
            ContextMenuStripClick?.Invoke(sender, e);
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditMenuStripClick?.Invoke(sender, e);
        }

        private void showIncomingChangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangesMenuStripClick?.Invoke(sender, e);
        }


        private void createBuildingBlockTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreationMenuStripClick?.Invoke(sender, e);
        }

        private void gridEX1_ColumnVisibleChanging(object sender, ColumnActionCancelEventArgs e)
        {
            ColumnVisibilityChange?.Invoke(sender, e);
        }
    }
}
