/*
 * Wraps the inner Janus grid control (janusUC) as a WPF user control that other threads can drive.
 * Most public operations check Dispatcher.CheckAccess and, when called off the UI thread, run
 * their private ...Invoke twin through the blocking Dispatcher.Invoke, so any result variable is
 * filled before the caller continues. Events from the grid and the inner control are raised again
 * as this class's own events. Column layout goes out as an XML string through SaveLayoutFile and
 * comes back through LoadLayoutFile. A loading animation replaces the grid host through
 * ShowLoading and HideLoading, driven by the inner control's loading and filter events and by
 * SuspendGridBinding and ResumeGridBinding; hiding waits until the controller reports idle workers
 * and IsStopAnimationAllowed is true.
 */
using Janus.Windows.GridEX;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.JanusView.Controls;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml;
using System.Xml.XPath;
namespace SOLNONEX.Office.JanusView
{
    /// <summary>
    /// Interaction logic for JanusUC.xaml
    /// </summary>
    public partial class JanusUC
    {

        /// <summary>
        /// Starts as true, so HideLoading may remove the animation unless a caller turns this off
        /// first.
        /// </summary>
        private bool _isStopAnimationAllowed = true;
        /// <summary>
        /// While false, HideLoading returns without touching the animation, so the overlay stays
        /// until this is true again and HideLoading runs once more; ShowLoading does not read it.
        /// </summary>
        public bool IsStopAnimationAllowed
        {
            get { return _isStopAnimationAllowed; }
            set { _isStopAnimationAllowed = value; }
        }

       #region Events

        /// <summary>
        /// Each of these is raised by a forwarding handler below only when it has subscribers, so
        /// an event with no handlers is simply skipped.
        /// </summary>
        public event JanusSelectedItemChangedHandler JanusSelectedItemChanged;
        public event JanusMouseUpHandler JanusMouseUp;
        public event JanusMouseDownHandler JanusMouseDown;
        public event JanusMouseMoveHandler JanusMouseMove;
        public event RowDoubleClickedHandler RowDoubleClicked;
        public event JanusMouseHoverChangedHandler MouseHoverChanged;
        public event EditMenuStripClickedHandler EditMenuItemClicked;
        public event ChangeMenuStripClickedHandler ChangeMenuItemClicked;
        public event CreateMenuStripClickedHandler CreateMenuItemClicked;
        public event ContextMenuStripClickedHandler ContextMenuOpeningHandler;
        public event JanusColumnVisibilityChangeHandler JanusColumnVisibilityChange;
        #endregion


        /// <summary>
        /// Passes straight through to the inner control, so reading or assigning here acts on the
        /// same ToolStripMenuItem the inner control holds.
        /// </summary>
        public ToolStripMenuItem CreateContextMenuItem //Add/- Duplicate
        {
            get { return this.janusUC.GetCreateContextMenuItem; }
            set { this.janusUC.GetCreateContextMenuItem = value; }
        }

        public ToolStripMenuItem ShowChangesContextMenuItem //Show changes
        {
            get { return this.janusUC.GetShowChangesContextMenuItem; }
            set { this.janusUC.GetShowChangesContextMenuItem = value; }
        }

        public ToolStripMenuItem EditContextMenuItem //Edit
        {
            get { return this.janusUC.GetEditContextMenuItem; }
            set { this.janusUC.GetEditContextMenuItem = value; }
        }

        #region Threads-wrapping methods

        /// <summary>
        /// Off the UI thread the read runs synchronously on the dispatcher; because Invoke blocks
        /// until the delegate finishes, res is set before it is returned, and on the UI thread the
        /// read runs directly.
        /// </summary>
        public IList<Object> SelectedRowObjects
        {
            get
            {
                IList<Object> res = null;
                if (!this.Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(delegate()
                    {
                        res = this.SelectedRowObjectsInvoke();
                    }), DispatcherPriority.Normal);
                }
                else
                {
                    res = this.SelectedRowObjectsInvoke();
                }
                return res;
            }
        }
        /// <summary>
        /// Builds a new list on each call in GridEX.SelectedItems order, taking each item's row
        /// DataRow; with nothing selected the list is empty, not null.
        /// </summary>
        private IList<Object> SelectedRowObjectsInvoke()
        {
            IList<Object> SelectedRowObjects = new List<Object>();
            foreach (GridEXSelectedItem item in this.janusUC.GridEX.SelectedItems)
            {
                SelectedRowObjects.Add(item.GetRow().DataRow);
            }
            return SelectedRowObjects;
        }




        /// <summary>
        /// Same marshalling as SelectedRowObjects: the id is handed to GridEX.GetRow and that row's
        /// DataRow is returned once the blocking invoke has set res.
        /// </summary>
        public Object GetFromID(int id)
        {
            Object res = null;
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    res = this.GetFromIDInvoke(id);
                }), DispatcherPriority.Normal);
            }
            else
            {
                res = this.GetFromIDInvoke(id);
            }
            return res;
        }
        private Object GetFromIDInvoke(int id)
        {
            return this.janusUC.GridEX.GetRow(id).DataRow;
        }




        /// <summary>
        /// Gives the WinForms grid keyboard focus; after a marshalled call the method returns at
        /// once, so the direct call below only runs on the UI thread.
        /// </summary>
        public void FocusGrid()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new MethodDelegate(this.FocusGridInvoke));
                return;
            }
            this.FocusGridInvoke();
        }
        /// <summary>
        /// Parameterless delegate used to hand the ...Invoke methods to Dispatcher.Invoke as method
        /// groups.
        /// </summary>
        public delegate void MethodDelegate();
        private void FocusGridInvoke()
        {
            this.janusUC.GridEX.Focus();
        }





        /// <summary>
        /// Follows host.Visibility through the binding set in the constructor, so it turns Hidden
        /// under ShowLoading and Visible under HideLoading; the Collapsed metadata default applies
        /// only until the binding supplies a value.
        /// </summary>
        public System.Windows.Visibility HostVisibility
        {
            get { return (Visibility)GetValue(HostVisibilityProperty); }
            set { SetValue(HostVisibilityProperty, value); }
        }
        // Using a DependencyProperty as the backing store for HostVisibility.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HostVisibilityProperty =
            DependencyProperty.Register("HostVisibility", typeof(Visibility), typeof(JanusUC), new UIPropertyMetadata(Visibility.Collapsed));

        #endregion;


        /// <summary>
        /// Wires the grid's and the inner control's events to the forwarding handlers, allows drag
        /// and drop and column dragging on the grid, and binds HostVisibility to the host element.
        /// </summary>
        public JanusUC()
        {
            InitializeComponent();

            janusUC.GridEX.SelectionChanged += new EventHandler(GridEX_SelectionChanged);
            janusUC.GridEX.MouseDown += new MouseEventHandler(GridEX_MouseDown);
            janusUC.GridEX.MouseUp += new MouseEventHandler(GridEX_MouseUp);
            janusUC.GridEX.MouseMove += new MouseEventHandler(GridEX_MouseMove); 

            // Loading and filter start show the animation; filter finish asks HideLoading to
            // remove it, which only happens when the controller's workers are idle.
            janusUC.Loading += new LoadingHandler(janusUC_Loading);
            janusUC.ApplyFilterFinished += new ApplyFilterFinishedHandler(janusUC_ApplyFilterFinished);
            janusUC.ApplyFilterStarted += new ApplyFilterStartedHandler(janusUC_ApplyFilterStarted);

            janusUC.GridEX.RowDoubleClick += new RowActionEventHandler(GridEX_RowDoubleClick);
            janusUC.GridEX.MouseHover += new EventHandler(GridEX_MouseHover);

            this.janusUC.GridEX.AllowDrop = true;
            this.janusUC.GridEX.AllowColumnDrag = true;

            janusUC.ChangesMenuStripClick += new ChangesMenuStripClickHandler(janusUC_ChangesMenuStripClick);
            janusUC.EditMenuStripClick += new EditMenuStripClickHandler(janusUC_EditMenuStripClick);
            janusUC.CreationMenuStripClick += new CreationMenuStripClickHandler(janusUC_CreationMenuStripClick);
            janusUC.ContextMenuStripClick += new ContextMenuStripClickHandler(janusUC_ContextMenuStripClick);
            janusUC.ColumnVisibilityChange += new ColumnVisibilityChangeEventHandler(janusUC_ColumnVisibilityChange);

            // Path Visibility on source host makes HostVisibility track the host element whenever
            // ShowLoading or HideLoading change it.
            System.Windows.Data.Binding b = new System.Windows.Data.Binding("Visibility");
            b.Source = host;
            this.SetBinding(HostVisibilityProperty, b);
        }

        /// <summary>
        /// Passes the inner control's argument object itself rather than a new one, so what a
        /// subscriber changes on it is visible to the code that raised it.
        /// </summary>
        private void janusUC_ColumnVisibilityChange(object sender, ColumnActionCancelEventArgs e)
        {
            if (this.JanusColumnVisibilityChange != null)
            {
                this.JanusColumnVisibilityChange(sender, e);
            }
        }

        /// <summary>
        /// A subscriber can set Cancel on the very CancelEventArgs the inner control raised.
        /// </summary>
        private void janusUC_ContextMenuStripClick(object sender, CancelEventArgs e)
        {
            if (this.ContextMenuOpeningHandler != null)
            {
                this.ContextMenuOpeningHandler(sender, e);
            }
        }

        /// <summary>
        /// This forward and the edit and changes forwards pass the GridEX as sender instead of the
        /// inner control, so handlers reach the grid and its selection directly.
        /// </summary>
        private void janusUC_CreationMenuStripClick(object sender, EventArgs e)
        {
            if (this.CreateMenuItemClicked != null)
            {
                this.CreateMenuItemClicked(this.janusUC.GridEX, e);
            }
        }

        #region Columns persistence methods

        /// <summary>
        /// Writes one Column element per name in the bound list's Columns, not per grid column;
        /// returns null while the grid has no root table.
        /// </summary>
        public string SaveLayoutFile()
        {
            if (this.janusUC.GridEX.RootTable == null) return null;

            XmlDocument doc = new XmlDocument();
            XmlElement nodeRoot = doc.CreateElement("Columns");
            doc.AppendChild(nodeRoot);

            // The names come from the list behind the grid's BindingSource, which has to be a
            // TableElementNodeList for this to work.
            TableElementNodeList tenl = (this.janusUC.GridEX.DataSource as BindingSource).DataSource as TableElementNodeList;
            // Names the grid lacks are numbered after every existing column: with 5 grid columns,
            // two unknown names are written at positions 5 and 6.
            int firstPos = this.janusUC.GridEX.RootTable.Columns.Count;
            foreach (String s in tenl.Columns)
            {
                String position;
                String width;
                String visible;
                String identifier;
                if (this.janusUC.GridEX.RootTable.Columns.Contains(s))
                {
                    // Values come from the live column, but the identifier written is its
                    // DataMember while LoadLayoutFile matches identifiers against the column Key,
                    // so a saved entry is reapplied only to a column whose DataMember equals its
                    // Key.
                    GridEXColumn col = this.janusUC.GridEX.RootTable.Columns[s];
                    width = col.Width.ToString();
                    visible = col.Visible.ToString();
                    position = col.Position.ToString();
                    identifier = col.DataMember;
                }
                else
                {
                    // Columns absent from the grid are still written, hidden with width 50, so the
                    // file lists every name from the data list.
                    position = (firstPos++).ToString();
                    width = "50";
                    visible = "false";
                    identifier = s;
                }

                // Child names here are exactly the ones LoadLayoutFile selects; bool.ToString
                // writes True or False, which Boolean.Parse reads back.
                XmlElement nodeColumn = doc.CreateElement("Column");

                XmlElement nodeId = doc.CreateElement("Identifier");
                XmlElement nodePosition = doc.CreateElement("Position");
                XmlElement nodeVisibility = doc.CreateElement("Visibility");
                XmlElement nodeWidth = doc.CreateElement("Width");

                nodeId.InnerText = identifier;
                nodePosition.InnerText = position;
                nodeVisibility.InnerText = visible;
                nodeWidth.InnerText = width;

                nodeColumn.AppendChild(nodeId);
                nodeColumn.AppendChild(nodePosition);
                nodeColumn.AppendChild(nodeVisibility);
                nodeColumn.AppendChild(nodeWidth);

                nodeRoot.AppendChild(nodeColumn);
            }
            // Only the element tree is returned, since no XML declaration was added to the
            // document.
            return doc.InnerXml;
        }

        /// <summary>
        /// Scans the root table's columns one by one with string.Equals, an ordinal and
        /// case-sensitive comparison against each Key.
        /// </summary>
        private bool GridContainsColumn(String name)
        {
            foreach (GridEXColumn c in this.janusUC.GridEX.RootTable.Columns)
            {
                if (c.Key.Equals(name)) return true;
            }
            return false;
        }

        /// <summary>
        /// Applies a layout string in SaveLayoutFile's format to the root table; returns false on
        /// malformed XML, no Column elements, or any exception, and true once each listed column
        /// found in the grid has been set.
        /// </summary>
        public bool LoadLayoutFile(String stream)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs and external entities named in the string are not fetched
                // while parsing.
                doc.XmlResolver = null;
                doc.LoadXml(stream);
                XPathNavigator nav = doc.CreateNavigator();
                // Compile a standard XPath expression
                XPathExpression expr = nav.Compile("/Columns/Column");
                XPathNodeIterator iterator = nav.Select(expr);
                // Iterate on the node set
                if (iterator.Count == 0) return false; // Schwerer Datei-Fehler
                // A Column lacking a child keeps an empty string for it, which makes Int32.Parse
                // or Boolean.Parse throw and the load return false.
                List<GridColumnFromFile> newColumns = new List<GridColumnFromFile>();
                while (iterator.MoveNext())
                {
                    XPathNodeIterator itId = iterator.Current.Select("Identifier");
                    String uuid = String.Empty;
                    if (itId.MoveNext())
                        uuid = itId.Current.Value;

                    XPathNodeIterator itPo = iterator.Current.Select("Position");
                    String pos = String.Empty;
                    if (itPo.MoveNext())
                        pos = itPo.Current.Value;

                    XPathNodeIterator itVi = iterator.Current.Select("Visibility");
                    String vis = String.Empty;
                    if (itVi.MoveNext())
                        vis = itVi.Current.Value;

                    XPathNodeIterator itWi = iterator.Current.Select("Width");
                    String wid = String.Empty;
                    if (itWi.MoveNext())
                        wid = itWi.Current.Value;


                    GridColumnFromFile newCol = new GridColumnFromFile(uuid, Int32.Parse(pos), Boolean.Parse(vis), Int32.Parse(wid));
                    newColumns.Add(newCol);
                }

                // Liste für ausstehende columns aufbauen
                // verschiebt position anhand der in der datei vorgegebenen position
                Dictionary<String, int> missingColumns = new Dictionary<String, int>();
                // Counts, for each identifier, the missing columns placed before it in the file; a
                // duplicate identifier in the file makes Add throw, which also ends in false.
                Dictionary<String, int> countColumnsLessThan = new Dictionary<String, int>();
                foreach (GridColumnFromFile col in newColumns)
                {
                    // Missing means no grid column has this Key; such entries are dropped below
                    // and only serve to shift the others.
                    if (!GridContainsColumn(col.Identifier))
                        missingColumns.Add(col.Identifier, col.Position);

                    countColumnsLessThan.Add(col.Identifier, 0);
                }

                // verschiebt position anhand der vorhanden columns
                foreach (KeyValuePair<String, int> missingCol in missingColumns)
                {
                    // The missing entry is removed first, then every remaining column with a
                    // higher file position is counted as sitting after it.
                    int missingColPos = missingCol.Value;
                    newColumns.RemoveAll(p => p.Identifier.Equals(missingCol.Key));

                    foreach (GridColumnFromFile col in newColumns)
                    {
                        // Example: file positions A=0, B=1, C=2 with B missing from the grid give
                        // C a count of 1 and A a count of 0.
                        if (col.Position > missingColPos)
                        {
                            countColumnsLessThan[col.Identifier]++;
                        }
                    }
                }

                // verschiebung neu berechnen
                foreach (GridColumnFromFile col in newColumns)
                {
                    if (countColumnsLessThan.ContainsKey(col.Identifier))
                    {
                        // Subtracting the count closes the gaps left by missing columns: in the
                        // example C moves from 2 to 1 while A stays at 0.
                        col.Position = col.Position - countColumnsLessThan[col.Identifier];
                    }
                    //Set Values
                    this.janusUC.GridEX.RootTable.Columns[col.Identifier].Position = col.Position;
                    // Visibility and width are taken from the file as parsed, with no range check
                    // on the width.
                    this.janusUC.GridEX.RootTable.Columns[col.Identifier].Visible = col.Visibility;
                    this.janusUC.GridEX.RootTable.Columns[col.Identifier].Width = col.Width;
                }

                return true;
            }
            catch
            {
                // Every exception lands here as false, including one thrown partway through the
                // loop above, and columns already set keep their new values.
                return false;
            }
        }

        /* (englisch)
        !!! Caption = optionsname !!!
        Key = Identifier
        System.Collections.ObjectModel.ObservableCollection 
        * (deutsch)
        !!! Caption = optionsname !!!
        Key = Identifier
        */
        public ObservableCollection<GridColumn> GetVisibleColumnAndName()
        {
            // Lists every column of the current table, hidden ones included, as caption, key and
            // Visible flag; with no current table the collection is returned empty.
            ObservableCollection<GridColumn> c = new ObservableCollection<GridColumn>();
            if (janusUC.GridEX.CurrentTable == null) return c;
            foreach (GridEXColumn gxc in janusUC.GridEX.CurrentTable.Columns)
            {
                c.Add(new GridColumn(gxc.Caption, gxc.Key, gxc.Visible));
            }

            return c;
        }
        #endregion


        #region Bind To EditMenuItem

        /// <summary>
        /// Raises EditMenuItemClicked with the grid as sender and the original arguments.
        /// </summary>
        private void janusUC_EditMenuStripClick(object sender, EventArgs e)
        {
            if (this.EditMenuItemClicked != null)
            {
                this.EditMenuItemClicked(this.janusUC.GridEX, e);
            }
        }

        #endregion

        #region Bind To ChangeMenuItem

        /// <summary>
        /// Raises ChangeMenuItemClicked with the grid as sender and the original arguments.
        /// </summary>
        private void janusUC_ChangesMenuStripClick(object sender, EventArgs e)
        {
            if (this.ChangeMenuItemClicked != null)
            {
                this.ChangeMenuItemClicked(this.janusUC.GridEX, e);
            }
        }

        #endregion

        #region Bind To MouseHover

        /// <summary>
        /// Forwards the grid's hover event with its sender and arguments unchanged.
        /// </summary>
        private void GridEX_MouseHover(Object sender, EventArgs e)
        {
            if (this.MouseHoverChanged != null)
            {
                this.MouseHoverChanged(sender, e);
            }
        }

        #endregion

        #region Bind To BeginUpdate,EndUpdate

        /// <summary>
        /// Shows the animation and sets the host to Hidden rather than Collapsed, so the host keeps
        /// its layout space; unlike HideLoading it has no guard and acts on every call.
        /// </summary>
        private void ShowLoading()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate()
                {
                    loadAnimation.Visibility = Visibility.Visible;
                    host.Visibility = Visibility.Hidden;
                }));
                return;
            }
            loadAnimation.Visibility = Visibility.Visible;
            host.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Returns without change while instance.WorkersIdle is false or IsStopAnimationAllowed is
        /// false, so a load ending while other workers still run leaves the animation up until a
        /// later call finds them idle.
        /// </summary>
        public void HideLoading(ApplicationController.ApplicationController instance)
        {
            if (!instance.WorkersIdle || !IsStopAnimationAllowed)
                return;

            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate()
                {
                    // Reverse of ShowLoading: the animation is collapsed and the host shown again,
                    // and HostVisibility follows through its binding.
                    loadAnimation.Visibility = Visibility.Collapsed;
                    host.Visibility = Visibility.Visible;
                }));
                return;
            }
            loadAnimation.Visibility = Visibility.Collapsed;
            host.Visibility = Visibility.Visible;
        }

        #endregion

        #region Bind to Janus methods

        /// <summary>
        /// Filter start and Loading both show the animation; filter finish hides it through the
        /// controller's Instance, subject to HideLoading's guard.
        /// </summary>
        private void janusUC_ApplyFilterStarted(object sender, EventArgs e)
        {
            ShowLoading();
        }
        private void janusUC_ApplyFilterFinished(object sender, EventArgs e)
        {
            HideLoading(ApplicationController.ApplicationController.Instance);
        }

        private void janusUC_Loading(object sender, EventArgs e)
        {
            ShowLoading();
        }


        #endregion

        #region Bind to Grid methods

        /// <summary>
        /// Wraps the double-clicked row's DataRow in RowEventArgs and raises RowDoubleClicked with
        /// this control, not the grid, as sender.
        /// </summary>
        private void GridEX_RowDoubleClick(object sender, RowActionEventArgs e)
        {
            if (this.RowDoubleClicked != null)
            {
                this.RowDoubleClicked(this, new RowEventArgs((Object)e.Row.DataRow));
            }
        }

        /// <summary>
        /// Mouse events are passed on with the grid's sender and arguments unchanged.
        /// </summary>
        private void GridEX_MouseMove(Object sender, MouseEventArgs e)
        {
            if (this.JanusMouseMove != null)
            {
                this.JanusMouseMove(sender, e);
            }
        }

        private void GridEX_MouseUp(Object sender, MouseEventArgs e)
        {
            if (this.JanusMouseUp != null)
            {
                this.JanusMouseUp(sender, e);
            }
        }
        private void GridEX_MouseDown(Object sender, MouseEventArgs e)
        {
            if (this.JanusMouseDown != null)
            {
                this.JanusMouseDown(sender, e);
            }
        }

        /// <summary>
        /// Forwarded unchanged; subscribers can read the new selection through SelectedRowObjects.
        /// </summary>
        private void GridEX_SelectionChanged(Object sender, EventArgs e)
        {
            if (this.JanusSelectedItemChanged != null)
            {
                this.JanusSelectedItemChanged(sender, e);
            }
        }

        /// <summary>
        /// Replaces the grid content: FillInvoke first runs Clear, which removes filters and the
        /// grid structure, and only then hands the list and offline flag to the inner control's
        /// FillMe, so the cleared state cannot wipe the new data.
        /// </summary>
        public void Fill(TableElementNodeList roots, bool isOffline)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.FillInvoke(roots, isOffline);
                }), DispatcherPriority.Normal);
                return;
            }
            this.FillInvoke(roots, isOffline);
        }
        private void FillInvoke(TableElementNodeList roots, bool isOffline)
        {
            // Already on the UI thread here, so Clear runs its body directly instead of
            // marshalling again.
            Clear();
            this.janusUC.FillMe(roots, isOffline);
        }


        /// <summary>
        /// Passes the hierarchy mode to the inner control on the UI thread, blocking a calling
        /// worker thread until it is applied.
        /// </summary>
        public void ChangeHierarchical(JanusTree.HierarchicalType type)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.ChangeHierarchicalInvoke(type);
                }), DispatcherPriority.Normal);
                return;
            }
            this.ChangeHierarchicalInvoke(type);
        }
        private void ChangeHierarchicalInvoke(JanusTree.HierarchicalType type)
        {
            this.janusUC.ChangeHierarchical(type);
        }


        /// <summary>
        /// This and the following column wrappers forward to the inner control's method of the same
        /// name on the UI thread and block a calling worker until it returns.
        /// </summary>
        public void AddEnumValuesToCombo(String column, Type enumType)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.AddEnumValuesToComboInvoke(column, enumType);
                }), DispatcherPriority.Normal);
                return;
            }
            this.AddEnumValuesToComboInvoke(column, enumType);
        }
        private void AddEnumValuesToComboInvoke(String column, Type enumType)
        {
            this.janusUC.AddEnumValuesToCombo(column, enumType);
        }


        public void AddListValuesToCombo(String column, List<String> possibleValues)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.AddListValuesToComboInvoke(column, possibleValues);
                }), DispatcherPriority.Normal);
                return;
            }
            this.AddListValuesToComboInvoke(column, possibleValues);
        }
        private void AddListValuesToComboInvoke(String column, List<String> possibleValues)
        {
            this.janusUC.AddListValuesToCombo(column, possibleValues);
        }


        public void SetFieldAsReadOnly(String column)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.SetFieldAsReadOnlyInvoke(column);
                }), DispatcherPriority.Normal);
                return;
            }
            this.SetFieldAsReadOnlyInvoke(column);
        }
        private void SetFieldAsReadOnlyInvoke(String column)
        {
            this.janusUC.SetFieldAsReadOnly(column);
        }
        /// <summary>
        /// The list names the columns passed to the inner control's SetAllReadOnlyExcept; its
        /// contents are not checked here.
        /// </summary>
        public void SetAllReadOnlyExcept(List<String> columns)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.SetAllReadOnlyExceptInvoke(columns);
                }), DispatcherPriority.Normal);
                return;
            }
            this.SetAllReadOnlyExceptInvoke(columns);
        }
        private void SetAllReadOnlyExceptInvoke(List<String> columns)
        {
            this.janusUC.SetAllReadOnlyExcept(columns);
        }






        /// <summary>
        /// The dictionary is handed to the inner control as it is, on the UI thread.
        /// </summary>
        public void ShowTheseUUIDS(Dictionary<String, bool> UUID)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.ShowTheseUUIDSInvoke(UUID);
                }), DispatcherPriority.Normal);
                return;
            }
            this.ShowTheseUUIDSInvoke(UUID);
        }
        private void ShowTheseUUIDSInvoke(Dictionary<String, bool> UUID)
        {
            this.janusUC.ShowTheseUUIDS(UUID);
        }

        public void ClearFilterRow()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new MethodDelegate(this.ClearFilterRowInvoke));
                return;
            }
            this.ClearFilterRowInvoke();
        }
        private void ClearFilterRowInvoke()
        {
            this.janusUC.ClearFilterRow();
        }

        public void SetColVisibility(String column, bool visible)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.SetColVisibilityInvoke(column, visible);
                }), DispatcherPriority.Normal);
                return;
            }
            this.SetColVisibilityInvoke(column,visible);
        }
        private void SetColVisibilityInvoke(String column, bool visible)
        {
            this.janusUC.SetColVisibility(column, visible);
        }

        public void SetColWidth(String column, int Width)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.SetColWidthInvoke(column, Width);
                }), DispatcherPriority.Normal);
                return;
            }
            this.SetColWidthInvoke(column, Width);
        }
        private void SetColWidthInvoke(String column, int Width)
        {
            this.janusUC.SetColWidth(column, Width);
        }

        /// <summary>
        /// Result is marshalled back like SelectedRowObjects; res stays false until the invoke sets
        /// it.
        /// </summary>
        public bool HasColumn(String columnName)
        {
            bool res = false;
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    res = HasColumnInvoke(columnName);
                }), DispatcherPriority.Normal);
            }
            else
            {
                res = HasColumnInvoke(columnName);
            }
            return res;
        }
        private bool HasColumnInvoke(String columnName)
        {
            return janusUC.HasColumn(columnName);
        }

        /// <summary>
        /// Write-only, and unlike the methods around it makes no dispatcher check before setting
        /// the inner control's flag.
        /// </summary>
        public bool ContextMenuCreateItemStatus
        {
            set
            {
                this.janusUC.CreateContextMenuItem = value;
            }
        }

        /// <summary>
        /// Overload without a column name: only the flag is forwarded to the inner control's
        /// SetColVisibility(bool).
        /// </summary>
        public void SetColVisibility(bool visible)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.SetColVisibilityInvoke(visible);
                }), DispatcherPriority.Normal);
                return;
            }
            this.SetColVisibilityInvoke(visible);
        }
        private void SetColVisibilityInvoke(bool visible)
        {
            this.janusUC.SetColVisibility(visible);
        }

        public void StartedLoading()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new MethodDelegate(this.StartedLoadingInvoke));
                return;
            }
            this.StartedLoadingInvoke();
        }

        /// <summary>
        /// Reads loadAnimation's visibility through that element's own dispatcher; Hidden and
        /// Collapsed both report false, only Visible reports true.
        /// </summary>
        public bool IsLoadingAnimation
        {
            get
            {
                bool result = false;
                if (!loadAnimation.Dispatcher.CheckAccess())
                {
                    loadAnimation.Dispatcher.Invoke(new Action(delegate()
                    {
                        result = loadAnimation.Visibility == System.Windows.Visibility.Visible;
                    }));
                }
                else
                {
                    result = loadAnimation.Visibility == System.Windows.Visibility.Visible;
                }
                return result;
            }
        }
        private void StartedLoadingInvoke()
        {
            this.janusUC.StartedLoading();
        }

        /// <summary>
        /// Passes the node to the inner control's SetAsRoot on the UI thread.
        /// </summary>
        public void SetAsRoot(TableElementNode node)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.SetAsRootInvoke(node);
                }), DispatcherPriority.Normal);
                return;
            }
            this.SetAsRootInvoke(node);
        }
        private void SetAsRootInvoke(TableElementNode node)
        {
            this.janusUC.SetAsRoot(node);
        }

        /// <summary>
        /// Returns the inner control's answer for the UUID; val starts false and is set by the
        /// blocking invoke before it is returned.
        /// </summary>
        public bool FocusByUUID(String UUID)
        {
            bool val = false;
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    val = this.FocusByUUIDInvoke(UUID);
                }), DispatcherPriority.Normal);
            }
            else
            {
                val = this.FocusByUUIDInvoke(UUID);
            }
            return val;
        }
        private bool FocusByUUIDInvoke(String UUID)
        {
            return this.janusUC.FocusByUUID(UUID);
        }

        /// <summary>
        /// List overload with the same marshalling, returning the inner control's answer for the
        /// whole list.
        /// </summary>
        public bool FocusByUUID(List<String> uuids)
        {
            bool val = false;
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    val = this.FocusByUUIDInvoke(uuids);
                }), DispatcherPriority.Normal);
            }
            else
            {
                val = this.FocusByUUIDInvoke(uuids);
            }
            return val;
        }
        private bool FocusByUUIDInvoke(List<String> uuids)
        {
            return this.janusUC.FocusByUUID(uuids);
        }

        /// <summary>
        /// Finds the grid row bound to the given object and runs BeginEdit then EndEdit on it with
        /// no change in between; if the grid has no row for the object nothing happens.
        /// </summary>
        public void UpdateRow(Object rowData)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.UpdateRowInvoke(rowData);
                }), DispatcherPriority.Normal);
                return;
            }
            this.UpdateRowInvoke(rowData);
        }
        private void UpdateRowInvoke(Object rowData)
        {
            GridEXRow row = this.janusUC.GridEX.GetRow(rowData);
            if (row != null)
            {
                row.BeginEdit();
                row.EndEdit();
            }
        }

        /// <summary>
        /// Deletes the grid row bound to the object when one is found; this invoke names no
        /// priority, so the dispatcher's default applies instead of Normal.
        /// </summary>
        public void RemoveRowFromJanus(Object rowData)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.RemoveRowFromJanusInvoke(rowData);
                }));
                return;
            }
            this.RemoveRowFromJanusInvoke(rowData);
        }
        private void RemoveRowFromJanusInvoke(Object rowData)
        {
            GridEXRow row = this.janusUC.GridEX.GetRow(rowData);
            if (row != null)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Index overload: after the same edit cycle it also resets that row's entry in the bound
        /// list.
        /// </summary>
        public void UpdateRow(int i)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.UpdateRowInvoke(i);
                }), DispatcherPriority.Normal);
                return;
            }
            this.UpdateRowInvoke(i);
        }
        private void UpdateRowInvoke(int i)
        {
            GridEXRow row = this.janusUC.GridEX.GetRow(i);
            if (row != null)
            {
                row.BeginEdit();
                row.EndEdit();
            }
            // Without a row there is no DataRow to look up, so the method stops before touching
            // the binding list.
            if (row == null) return;
            // Needs the grid's DataSource to be a BindingSource over a TableElementNodeList that
            // is also a BindingList<ITableElementNode>; ResetItem then raises a ListChanged item
            // change at the row object's index.
            TableElementNodeList bindingsSource = (this.janusUC.GridEX.DataSource as BindingSource).DataSource as TableElementNodeList;
            (bindingsSource as BindingList<ITableElementNode>).ResetItem(bindingsSource.IndexOf(row.DataRow as ITableElementNode)); 
        }

        /// <summary>
        /// Rebinds the grid to a fresh BindingSource around the same underlying list.
        /// </summary>
        public void ClearBinginds()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new MethodDelegate(this.ClearBindingsInvoke));
                return;
            }
            this.ClearBindingsInvoke();
        }
        private void ClearBindingsInvoke()
        {
            // The new BindingSource takes the current one's list, ResetBindings(false) signals
            // that all items should be reread with an unchanged schema, and assigning it makes the
            // grid bind again; the grid's current DataSource has to be a BindingSource.
            BindingSource b = new BindingSource();
            b.DataSource = (this.janusUC.GridEX.DataSource as BindingSource).DataSource;
            b.ResetBindings(false);
            this.janusUC.GridEX.DataSource = b;
        }

        /// <summary>
        /// Removes filters, clears the grid structure and redraws; FillInvoke calls this before
        /// binding new data.
        /// </summary>
        public void Clear()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new MethodDelegate(this.ClearInvoke));
                return;
            }
            this.ClearInvoke();
        }
        private void ClearInvoke()
        {
            this.janusUC.GridEX.RemoveFilters();

            BindingSource b = new BindingSource();
            if (this.janusUC.GridEX.DataSource != null)
            {
                b.DataSource = (this.janusUC.GridEX.DataSource as BindingSource).DataSource;
                b.ResetBindings(false);
            }

            this.janusUC.GridEX.ClearStructure();

            this.janusUC.GridEX.Refresh();
        }

        /// <summary>
        /// Clears the selection and refetches rows; an exception is written to the task pane log
        /// and not rethrown, so callers get no sign of a failure.
        /// </summary>
        public void Refresh()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new MethodDelegate(this.RefreshInvoke));
                return;
            }
            this.RefreshInvoke();
        }
        private void RefreshInvoke()
        {
            try
            {
                janusUC.GridEX.SelectedItems.Clear();

                janusUC.GridEX.Refetch();
            }
            catch (Exception e)
            {
                // Workaround für unbekannte exception losgelöst von Application
                ApplicationLogManager.AddInError_TaskPane("janus refresh", e, false);
            }
        }

        /// <summary>
        /// Clears the grid's selected items on the UI thread without touching the data.
        /// </summary>
        public void DeselectItems()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new MethodDelegate(this.DeselectItemInvoke));
                return;
            }
            this.DeselectItemInvoke();
        }
        private void DeselectItemInvoke()
        {
            this.janusUC.GridEX.SelectedItems.Clear();
        }



        /// <summary>
        /// Counterpart of SuspendGridBinding: resumes binding, logs any exception to the ribbon log
        /// instead of throwing, and in finally calls HideLoading with the given controller so the
        /// hide is tried even after a failure.
        /// </summary>
        public void ResumeGridBinding(ApplicationController.ApplicationController Instance)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(delegate()
                {
                    this.ResumeGridBindingInvoke(Instance);
                }), DispatcherPriority.Normal);
                return;
            }
            this.ResumeGridBindingInvoke(Instance);
        }
        private void ResumeGridBindingInvoke(ApplicationController.ApplicationController Instance)
        {
            try
            {
                janusUC.GridEX.ResumeBinding();
            }
            catch (Exception e)
            {
                // Workaround für unbekannte exception losgelöst von Application
                ApplicationLogManager.AddInError_Ribbon(e, false);
            }
            finally
            {
                HideLoading(Instance);
            }
        }

        /// <summary>
        /// Shows the animation first and then suspends binding; each call should be matched by
        /// ResumeGridBinding, which resumes the grid and tries to hide the animation again.
        /// </summary>
        public void SuspendGridBinding()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new MethodDelegate(this.SuspendGridBindingInvoke));
                return;
            }
            this.SuspendGridBindingInvoke();
        }
        private void SuspendGridBindingInvoke()
        {
            ShowLoading();
            janusUC.GridEX.SuspendBinding();
        }

        #endregion
    }
}
