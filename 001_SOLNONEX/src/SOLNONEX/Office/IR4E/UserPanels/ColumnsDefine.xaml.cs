/*
 * A settings panel with a column-visibility list and host/port text boxes. InitializeDefaultValues
 * merges the caller's column map with the current model's columns and the stored defaults, then
 * binds the result to the list. Checkbox events record per-identifier choices in CheckedBoxes,
 * which the OK handler folds into DefaultValuesForComboBoxes before SaveSettings writes the host
 * and port. Cancel and unload rebind the list from the defaults, dropping unconfirmed ticks, and
 * reset rebuilds it from the model's columns. Tab visibility, set by MakeSettingsAvailableOffline,
 * decides whether OK touches columns and whether SaveSettings writes the host value.
 */
namespace SOLNONEX.Office.IR4E.UserPanels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;    
    using System.Windows;    
    using System.Windows.Controls;
    using System.Windows.Input;

    using RenmeNia.Windows.Controls;
    using RenmeNia.Util.RegistryManager;
    using SOLNONEX.Office.IR4E.Utils.Data;
    using SOLNONEX.Office.IR4E.Utils.Helpers;
    using SOLNONEX.Office.IR4E.Windows;
    using SOLNONEX.Office.Shared.ApplicationLog;
    using SOLNONEX.Office.Shared.Classes;
    using SOLNONEX.Office.Shared.Internationalization;
    using SOLNONEX.Office.Shared.Interfaces;

    /// <summary>
    /// Interaktionslogik für ColumnsDefine.xaml
    /// </summary>
    public partial class ColumnsDefine : System.Windows.Controls.UserControl
    {
        #region fields

        /// <summary>
        /// Pending checkbox states keyed by the checkbox Tag as a string. InitializeDefaultValues
        /// replaces it with an empty dictionary, and btnReset_Click replaces it with the model's
        /// states.
        /// </summary>
        private Dictionary<string, bool> _checkedBoxes = new Dictionary<string, bool>();

        /// <summary>
        /// Snapshot of the list's last confirmed column states. InitializeDefaultColumnsState fills
        /// it once, the OK handler rebuilds it, and cancel or unload copies it back into the list.
        /// </summary>
        private readonly List<GridColumn> _defaultValuesForComboBoxes = new List<GridColumn>();

        #endregion fields

        #region properties

        public Dictionary<string, bool> CheckedBoxes
        {
            get
            {
                return this._checkedBoxes;
            }

            // Replaces the whole dictionary, so a reference taken earlier no longer sees later
            // checkbox updates.
            set
            {
                this._checkedBoxes = value;
            }
        }

        public List<GridColumn> DefaultValuesForComboBoxes
        {
            // Returns the field itself, so changes a caller makes to the list change this
            // control's defaults.
            get
            {
                return this._defaultValuesForComboBoxes;
            }
        }

        #endregion properties

        public ColumnsDefine()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds the value as host + "." + port, so host "srv" and port "4711" give "srv.4711". It
        /// writes only when both boxes are non-empty and the value differs from
        /// RegistryManager.INOHOST, then shows a message. Errors are logged, not thrown.
        /// </summary>
        private void ChangeInoVariables()
        {
            try
            {
                if (!string.IsNullOrEmpty(this.txtInoHost.Text) && !string.IsNullOrEmpty(this.txtInoPort.Text))
                {
                    var ino = RegistryManager.INOHOST;
                    var newIno = this.txtInoHost.Text + "." + this.txtInoPort.Text;

                    if (newIno.Equals(ino))
                    {
                        return;
                    }

                    RegistryManager.SetINOHOST(newIno);
                    WindowManager.ShowInformation(SOLNONEX.Office.Shared.Internationalization.Resources.MessageChangeInoVariablesExcel, SOLNONEX.Office.Shared.Internationalization.Resources.RibbonFeaturesLblSettings);
                }
            }
            catch (Exception e)
            {
                ApplicationLogManager.ProcessError(e);
            }
        }
        private void GetInoVariables()
        {
            // Overwrites whatever the user typed with the stored host name and port.
            this.txtInoHost.Text = RegistryManager.INOHOSTNAME;
            this.txtInoPort.Text = RegistryManager.INOHOSTPORT.ToString();
        }

        /// <summary>
        /// With activate true, only the Lizenzserver tab stays visible and is selected, and reset
        /// is disabled. With false, the columns tab is shown and selected, and reset is enabled.
        /// Miscellaneous and settings stay collapsed in both branches, and this method never
        /// changes the Lizenzserver tab's visibility.
        /// </summary>
        public void MakeSettingsAvailableOffline(bool activate)
        {
            try
            {
                if (activate)
                {
                    this.tabLizenzserver.Focus();
                    this.tabLizenzserver.IsSelected = true;

                    this.tabColumns.Visibility = Visibility.Collapsed;
                    this.tabMiscellaneous.Visibility = Visibility.Collapsed;
                    this.tabSettings.Visibility = Visibility.Collapsed;

                    this.btnReset.IsEnabled = false;
                }
                else
                {
                    this.tabColumns.Focus();
                    this.tabColumns.IsSelected = true;

                    this.tabColumns.Visibility = Visibility.Visible;
                    this.tabMiscellaneous.Visibility = Visibility.Collapsed;
                    this.tabSettings.Visibility = Visibility.Collapsed;

                    this.btnReset.IsEnabled = true;
                }

                // Stored values are loaded only when a box is empty, so text typed earlier
                // survives repeated calls.
                if (string.IsNullOrEmpty(this.txtInoHost.Text) || String.IsNullOrEmpty(this.txtInoPort.Text))
                {
                    GetInoVariables();
                }
            }
            catch (Exception e)
            {
                ApplicationLogManager.ProcessError(e);
            }
        }

        public void InitializeDefaultColumnsState()
        {
            try
            {
                // Returns early when nothing is bound or a snapshot already exists, so the
                // snapshot is taken at most once per control.
                if (this.janusListBoxColumns.ItemsSource == null || this.DefaultValuesForComboBoxes.Count != 0)
                {
                    return;
                }

                // ItemsSource must be an ObservableCollection<GridColumn>. Otherwise the cast
                // yields null, and the resulting exception is logged.
                foreach (GridColumn gridCol in this.janusListBoxColumns.ItemsSource as ObservableCollection<GridColumn>)
                {
                    // Copies each column, so later edits to the bound items do not alter the
                    // snapshot.
                    this.DefaultValuesForComboBoxes.Add(new GridColumn(gridCol.Name, gridCol.Identifier, gridCol.Visible));
                }
            }
            catch (Exception e)
            {
                ApplicationLogManager.ProcessError(e);
            }
        }

        /// <summary>
        /// allColumns maps identifier to display name. The method drops identifiers missing from
        /// allColumns, adds new ones as hidden columns, then rebinds the list to the merged cache.
        /// </summary>
        public void InitializeDefaultValues(Dictionary<string, string> allColumns)
        {
            try
            {
                var windowHandle =     TaskPaneHelper.Instance.JanusControl.CurrentModel;
                this.GetInoVariables();
                // A duplicate identifier makes ToDictionary throw, which the catch logs. The
                // dictionary is a separate copy, so removing or adding keys here leaves
                // JanusColumns unchanged.
                var cachedColumns = LoggedInModels.Instance[windowHandle].JanusColumns.ToDictionary(p => p.Identifier, p => p);

                // On a first call with nothing bound, this does nothing, and the defaults are then
                // built only from allColumns below.
                this.InitializeDefaultColumnsState();

                var columnsForRemove = new Dictionary<string, GridColumn>();

                // Defaults are collected first, and cached keys only if not already listed, so the
                // dictionary Add never meets a duplicate key.
                foreach (var colToAdd in this.DefaultValuesForComboBoxes)
                {
                    if (!allColumns.ContainsKey(colToAdd.Identifier))
                    {
                        columnsForRemove.Add(colToAdd.Identifier, colToAdd);
                    }
                }

                foreach (var cachedCol in cachedColumns)
                {
                    if (!allColumns.ContainsKey(cachedCol.Key) && !columnsForRemove.ContainsKey(cachedCol.Key))
                    {
                        columnsForRemove.Add(cachedCol.Key, cachedCol.Value);
                    }
                }

                // An entry is dropped from either collection only if the model's JanusColumns
                // holds no column with that identifier.
                foreach (var remove in columnsForRemove)
                {
                    //remove from saved columns
                    if (cachedColumns.ContainsKey(remove.Key) && LoggedInModels.Instance[windowHandle].JanusColumns.Count(p=>p.Identifier.Equals(remove.Key))==0)
                    {
                        cachedColumns.Remove(remove.Key);
                    }

                    //remove from default columns
                    if (this.DefaultValuesForComboBoxes.Contains(remove.Value) && LoggedInModels.Instance[windowHandle].JanusColumns.Count(p => p.Identifier.Equals(remove.Key)) == 0)
                    {
                        this.DefaultValuesForComboBoxes.Remove(remove.Value);
                    }
                }

                //update the new leftover
                foreach (var item in allColumns)
                {
                    // Example: allColumns {"A":"Alpha","B":"Beta"} with defaults holding only A. B
                    // is not found, so a column "Beta" with Visible false is added to the cache
                    // and the defaults.
                    var found = false;
                    foreach (var col in this.DefaultValuesForComboBoxes)
                    {
                        if (col.Identifier.Equals(item.Key))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        var newCol = new GridColumn(item.Value, item.Key, false);
                        if (!cachedColumns.ContainsKey(newCol.Identifier))
                        {
                            cachedColumns.Add(newCol.Identifier, newCol);
                        }
                        if (!this.DefaultValuesForComboBoxes.Contains(newCol))
                        {
                            this.DefaultValuesForComboBoxes.Add(new GridColumn(item.Value, item.Key, false));
                        }
                    }
                }

                // Clearing ItemsSource before assigning the new collection makes the list drop its
                // old items. The new order follows the enumeration of cachedColumns.
                this.janusListBoxColumns.ItemsSource = null;

                var newSaveValues = new ObservableCollection<GridColumn>();
                foreach (var combo in cachedColumns)
                {
                    newSaveValues.Add(combo.Value);
                }

                this.janusListBoxColumns.ItemsSource = newSaveValues;

                // Discards pending ticks so they are not applied by a later OK.
                this.CheckedBoxes = new Dictionary<string,bool>();
            }
            catch (Exception e)
            {
                ApplicationLogManager.ProcessError(e, SOLNONEX.Office.Shared.Internationalization.Resources.RibbonFeaturesLblSettings);
            }
        }


        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                var senderPanel = sender as CheckBox;

                // One handler serves both checking and unchecking. It reads IsChecked and stores
                // the latest state, adding the key on first use.
                if (senderPanel.IsChecked == true)
                {
                    if (!this.CheckedBoxes.ContainsKey(Convert.ToString(senderPanel.Tag)))
                    {
                        this.CheckedBoxes.Add(Convert.ToString(senderPanel.Tag), true);
                    }
                    else
                    {
                        this.CheckedBoxes[Convert.ToString(senderPanel.Tag)] = true;
                    }
                }
                else
                {
                    if (!this.CheckedBoxes.ContainsKey(Convert.ToString(senderPanel.Tag)))
                    {
                        this.CheckedBoxes.Add(Convert.ToString(senderPanel.Tag), false);
                    }
                    else
                    {
                        this.CheckedBoxes[Convert.ToString(senderPanel.Tag)] = false;
                    }
                }
            }
            catch (Exception exception)
            {
                ApplicationLogManager.ProcessError(exception, SOLNONEX.Office.Shared.Internationalization.Resources.RibbonFeaturesLblSettings);
            }
        }

        /// <summary>
        /// Rebinds the list to fresh copies of the defaults, so unconfirmed ticks vanish from the
        /// display and edits to bound items cannot reach the snapshot. CheckedBoxes is left as it
        /// is.
        /// </summary>
        private void _SetDefaultCheckForColumns()
        {
            var newColums = new ObservableCollection<GridColumn>();
            foreach (var col in this.DefaultValuesForComboBoxes)
            {
                newColums.Add(new GridColumn(col.Name, col.Identifier, col.Visible));
            }
            this.janusListBoxColumns.ItemsSource = null;
            this.janusListBoxColumns.ItemsSource = newColums;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The list is restored before DialogResult is set. If Parent is not a
                // CustomWindow, the cast yields null and the exception is logged.
                this._SetDefaultCheckForColumns();
                ((this.Parent as CustomWindow) as CustomWindow).DialogResult = false;
            }
            catch (Exception exception)
            {
                ApplicationLogManager.ProcessError(exception, SOLNONEX.Office.Shared.Internationalization.Resources.RibbonFeaturesLblSettings);
            }
        }


        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Columns are rebuilt only when their tab is visible. Example: column B with
                // Visible false and CheckedBoxes {"B": true} becomes a default with Visible true.
                // Columns no checkbox reported keep their own Visible.
                if (this.tabColumns.Visibility != Visibility.Collapsed)
                {
                    // Clearing first makes the defaults mirror exactly the list's current items
                    // and order.
                    this.DefaultValuesForComboBoxes.Clear();

                    foreach (var gridCol in this.janusListBoxColumns.ItemsSource as ObservableCollection<GridColumn>)
                    {
                        if (this.CheckedBoxes.ContainsKey(gridCol.Identifier))
                        {
                            this._defaultValuesForComboBoxes.Add(new GridColumn(gridCol.Name, gridCol.Identifier, this.CheckedBoxes[gridCol.Identifier]));
                        }
                        else
                        {
                            this.DefaultValuesForComboBoxes.Add(new GridColumn(gridCol.Name, gridCol.Identifier, gridCol.Visible));
                        }
                    }
                }

                // An exception before this point skips both the save and the DialogResult
                // assignment, so this handler does not close the window.
                this.SaveSettings();
                ((this.Parent as CustomWindow) as CustomWindow).DialogResult = true;
            }
            catch (Exception exception)
            {
                ApplicationLogManager.ProcessError(exception, SOLNONEX.Office.Shared.Internationalization.Resources.RibbonFeaturesLblSettings);
            }
        }

        public void SaveSettings()
        {
            // The host value is written only when the Lizenzserver tab is visible. Column choices
            // are not persisted here; they stay in DefaultValuesForComboBoxes.
            if (this.tabLizenzserver.Visibility != Visibility.Collapsed)
            {
                this.ChangeInoVariables();
            }

        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // When columns are shown, the display is reset to the defaults, so reloading the
                // panel shows the last confirmed state rather than unconfirmed ticks.
                if (this.tabColumns.Visibility != Visibility.Collapsed)
                {
                    this._SetDefaultCheckForColumns();
                }
            }
            catch (Exception exception)
            {
                ApplicationLogManager.ProcessError(exception, SOLNONEX.Office.Shared.Internationalization.Resources.RibbonFeaturesLblSettings);                
            }
        }

        /// <summary>
        /// Binds the model's own JanusColumns objects rather than copies. CheckedBoxes is preset
        /// from each column's Visible, so a following OK applies exactly those states.
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            var windowHandle = TaskPaneHelper.Instance.JanusControl.CurrentModel;
            var newColumns  = new ObservableCollection<GridColumn>();
            var newCheckedList = new Dictionary<string, bool>();
            foreach (var col in LoggedInModels.Instance[windowHandle].JanusColumns)
            {
                newColumns.Add(col);
                newCheckedList.Add(col.Identifier, col.Visible);
            }

            this.CheckedBoxes = newCheckedList;

            this.janusListBoxColumns.ItemsSource = null;
            this.janusListBoxColumns.ItemsSource = newColumns;
        }

        private void txtInoPort_TextChanged(object sender, TextChangedEventArgs e)
        {
            var inoPort = (sender as TextBox).Text;

            // Only the first change's added text is examined. If it holds a non-digit, every
            // occurrence of that text is removed. Example: pasting "x" into "80" gives "80x", and
            // the text becomes "80" again. This covers input that PreviewTextInput does not block,
            // such as pasting.
            var added = inoPort.Substring(e.Changes.ElementAt(0).Offset, e.Changes.ElementAt(0).AddedLength);

            if (!IsNumber(added))
            {
                (sender as TextBox).Text = inoPort.Replace(added, "");
            }
        }

        private static bool IsNumber(string text)
        {
            // A match means at least one character outside 0-9, so "12" returns true and "1a"
            // returns false.
            var regex = new System.Text.RegularExpressions.Regex("[^0-9]");

            return !regex.IsMatch(text);
        }

        private void txtInoPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled stops typed input that is not all digits from reaching the
            // box.
            if (!IsNumber(e.Text))
            {
                e.Handled = true;
            }
        }
    }
}
