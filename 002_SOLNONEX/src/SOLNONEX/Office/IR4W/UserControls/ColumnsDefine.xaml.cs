/*
 * Lets the user pick which grid columns are visible and edit the sync, new-element window, grid
 * refresh and licence server host settings, then commits or discards them through the hosting
 * CustomWindow. Column state lives in two places: DefaultValuesForComboBoxes holds the committed
 * visibility per column identifier, while _checkedBoxes collects checkbox edits keyed by
 * identifier until OK copies them into the defaults. InitializeDefaultValues reconciles the list
 * with the model's current columns, takes a first snapshot of the defaults and loads the other
 * settings into the controls. OK saves only the tabs that are visible, and cancel or unload
 * rebuild the list from the defaults, which drops unsaved checkbox edits.
 */
namespace SOLNONEX.Office.IR4W.UserControls
{
    #region usings

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using RenmeNia.Util.RegistryManager;

    using Utils;

    using Shared.ApplicationLog;

    using Shared.Classes;

    using SOLNONEX.Office.IR4W.Properties;
    using SOLNONEX.Office.IR4W.Windows;

    #endregion

    /// <summary>
    /// Settings control for the grid columns, synchronization, refresh and license server.
    /// </summary>
    public partial class ColumnsDefine : UserControl
    {
        /// <summary>
        /// Boxes that are to be checked are contained in this list.
        /// </summary>
        private Dictionary<string, bool> _checkedBoxes;
        /// <summary>
        /// Exposes the live dictionary, not a copy; InitializeDefaultValues and btnReset_Click
        /// replace it with a new instance, so a reference a caller holds can go stale.
        /// </summary>
        public Dictionary<string, bool> CheckedBoxes { get { return _checkedBoxes; } }

        /// <summary>
        /// Committed column states: filled once from the list by InitializeDefaultColumnsState,
        /// rewritten on OK and read back by _SetDefaultCheckForColumns. The field is readonly, so
        /// the list is only ever changed in place.
        /// </summary>
        private readonly List<GridColumn> _defaultValuesForComboBoxes;
        public List<GridColumn> DefaultValuesForComboBoxes { get { return _defaultValuesForComboBoxes; } }
        /// <summary>
        /// Session of the document that was active when the control was built; SaveSettings, OK,
        /// reset and the column reconciliation use it, while LoadSettings uses the session passed
        /// to it.
        /// </summary>
        private Utils.PlugInClone _session;

        /// <summary>
        /// Default constructor.<br />
        /// This constructor is responsible for intialization of the components.
        /// </summary>
        public ColumnsDefine()
		{
            _checkedBoxes = new Dictionary<string, bool>();
            _defaultValuesForComboBoxes = new List<GridColumn>();
            InitializeComponent();
            // The session is resolved once here, so the control stays bound to that document's
            // task pane for its lifetime.
            string uuidOFDocument = Globals.ThisAddIn.GetUUIDOfDocument();
            Utils.PlugInClone foundSession = Utils.DocumentSessionManager.Instance.SessionGet(uuidOFDocument);
            _session = foundSession;
        }

        private void ChangeInoVariables()
        {
            try
            {
                // Nothing is saved while either field is empty.
                if (!string.IsNullOrEmpty(txtInoHost.Text) && !string.IsNullOrEmpty(txtInoPort.Text))
                {
                    string oldHostName = RegistryManager.INOHOST;
                    // The stored value joins host and port with a dot, e.g. host "srv" and port
                    // "8080" give "srv.8080". An unchanged value returns before anything is
                    // written or shown.
                    string newHostName = txtInoHost.Text + "." + txtInoPort.Text;

                    if (newHostName.Equals(oldHostName))
                        return;

                    RegistryManager.SetINOHOST(newHostName);
                    WindowManager.ShowInformation(Office.Shared.Internationalization.Resources.MessageChangeInoVariablesWord, Office.Shared.Internationalization.Resources.RibbonFeaturesLblSettings, MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {

                ApplicationLogManager.AddInError_TaskPane("ColumnsDefine", ex, false);
            }
        }

        private void GetInoVariables()
        {
            // Host and port are read as two separate registry values, while ChangeInoVariables
            // writes one combined value.
            txtInoHost.Text = RegistryManager.INOHOSTNAME;
            txtInoPort.Text = RegistryManager.INOHOSTPORT.ToString();
        }

        public void MakeAvailableForOffline()
        {
            // Focus goes to the licence server tab first when it is not selected, then moves to
            // the columns tab before that tab may be collapsed.
            if (!tabLizenzserver.IsSelected)
                tabLizenzserver.Focus();

            #region selectedItemsColumnsAndSettings

            tabColumns.Focus();

            // Every change below is a toggle, so a second call restores the three tabs and the
            // reset button to their earlier state. The licence server tab is never hidden here.
            tabColumns.Visibility = tabColumns.Visibility != System.Windows.Visibility.Collapsed ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            tabMiscellaneous.Visibility = tabMiscellaneous.Visibility != System.Windows.Visibility.Collapsed ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            tabSettings.Visibility = tabSettings.Visibility != System.Windows.Visibility.Collapsed ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

            btnReset.IsEnabled = !btnReset.IsEnabled;

            // The fields are filled from the registry only when one of them is still empty, so
            // text the user typed is kept.
            if(String.IsNullOrEmpty(txtInoHost.Text) || String.IsNullOrEmpty(txtInoPort.Text))
                GetInoVariables();

            #endregion
        }


        /// <summary>
        /// Initializes the default columns value.<br />
        /// The default values can be changed from the ColumnDefinitions popup window.
        /// </summary>
        public void InitializeDefaultColumnsState()
        {
            try
            {
                // The snapshot happens only once: while the defaults hold entries the list is not
                // copied again. Each entry is a new GridColumn, so later edits to the list items
                // do not change the defaults.
                if (janusListBoxColumns.ItemsSource != null && this.DefaultValuesForComboBoxes.Count == 0)
                {
                    foreach (GridColumn column in janusListBoxColumns.ItemsSource as ObservableCollection <GridColumn>)
                    {
                        this.DefaultValuesForComboBoxes.Add(new GridColumn(column.Name, column.Identifier, column.Visible));
                    }
                }
            }
            catch (Exception ex)
            {

                ApplicationLogManager.AddInError_TaskPane("ColumnsDefine", ex, false);
            }
        }

        public void InitializeDefaultValues(PlugInClone session, Dictionary<string, string> allColumns)
        {
            try
            {
                GetInoVariables();
                Dictionary<string, GridColumn> listBoxItems = new Dictionary<string, GridColumn>();

				// The following code removes the columns that are not any more in the data model
                // and it will add the new ones at the end.
                if (janusListBoxColumns.ItemsSource != null)
                {
                    foreach (var item in (janusListBoxColumns.ItemsSource as ObservableCollection<GridColumn>))
                    {
                        // Keys are column identifiers. A duplicate identifier in the list makes
                        // Add throw, and the whole call ends in the catch.
                        listBoxItems.Add(item.Identifier, item);

                        #region Check if columns are checked. Check the box if necessary

                        // Each list item takes the visibility of the first default with the same
                        // identifier, so the committed state wins over what the list currently
                        // shows.
                        if (this.DefaultValuesForComboBoxes != null && this.DefaultValuesForComboBoxes.Count > 0)
                        {
                            List<GridColumn> columnList = this.DefaultValuesForComboBoxes.Where(p => p.Identifier.Equals(item.Identifier)).ToList();
                            if (columnList != null && columnList.Count > 0)
                                listBoxItems[item.Identifier].Visible = columnList[0].Visible;
                        }

                        #endregion
                    }
                }

                // Runs after the loop above, so a first-time snapshot copies the list as it was
                // bound.
                this.InitializeDefaultColumnsState();

                // Removal candidates are identifiers the model no longer reports: first those in
                // the defaults, then list-only ones not yet collected. Example: allColumns {A, B},
                // list {A, C} and defaults {A, C} give the single candidate C.
                Dictionary<string, GridColumn> temporaryDefaultsCheckBoductsBox = new Dictionary<string, GridColumn>();
                foreach (GridColumn itemToRemove in this.DefaultValuesForComboBoxes)
                {
                    if (!allColumns.ContainsKey(itemToRemove.Identifier))
                        temporaryDefaultsCheckBoductsBox.Add(itemToRemove.Identifier, itemToRemove);
                }

                foreach (KeyValuePair<string, GridColumn> itemToRemove in listBoxItems)
                {
                    if (!allColumns.ContainsKey(itemToRemove.Key) && !temporaryDefaultsCheckBoductsBox.ContainsKey(itemToRemove.Key))
                        temporaryDefaultsCheckBoductsBox.Add(itemToRemove.Key, itemToRemove.Value);
                }

                // A candidate stays when the session's CheckedColumns still has its key; otherwise
                // it leaves both the list and the defaults. In the example, C is dropped unless
                // CheckedColumns contains C.
                foreach (KeyValuePair<string, GridColumn> itemToRemove in temporaryDefaultsCheckBoductsBox)
                {
                    if (listBoxItems.ContainsKey(itemToRemove.Key) && !_session.TaskPane.Settings.CheckedColumns.ContainsKey(itemToRemove.Key))
                        listBoxItems.Remove(itemToRemove.Key);

                    if (this.DefaultValuesForComboBoxes.Contains(itemToRemove.Value) && !_session.TaskPane.Settings.CheckedColumns.ContainsKey(itemToRemove.Key))
                        this.DefaultValuesForComboBoxes.Remove(itemToRemove.Value);
                }

				//Add missing columns to listbox

                foreach (KeyValuePair<string, string> pair in allColumns)
                {
                    // Each model column with no default is added hidden, with the dictionary value
                    // as its name and the key as its identifier. In the example, B is appended
                    // hidden to the list and the defaults, giving A, B.
                    bool existInDefaultsCheckBoxList = false;
                    foreach (GridColumn e in this.DefaultValuesForComboBoxes)
                    {
                        if (e.Identifier.Equals(pair.Key))
                        {
                            existInDefaultsCheckBoxList = true;
                            break;
                        }
                    }
                    if (!existInDefaultsCheckBoxList)
                    {
                        GridColumn newGridColumnForMissingColumn = new GridColumn(pair.Value, pair.Key, false);
                        if (!listBoxItems.ContainsKey(newGridColumnForMissingColumn.Identifier))
                            listBoxItems.Add(newGridColumnForMissingColumn.Identifier, newGridColumnForMissingColumn);
                        if (!this.DefaultValuesForComboBoxes.Contains(newGridColumnForMissingColumn))
                            this.DefaultValuesForComboBoxes.Add(new GridColumn(pair.Value, pair.Key, false));
                    }
                }


				//Apply changes in listbox
                janusListBoxColumns.ItemsSource = null;
                // The list is rebuilt from the dictionary rather than edited in place, and
                // ItemsSource was cleared first so the ListBox rebinds to the new collection.
                ObservableCollection<GridColumn> collection = new ObservableCollection<GridColumn>();
                foreach (var item in listBoxItems)
                {
                    collection.Add(item.Value);
                }
                janusListBoxColumns.ItemsSource = collection;

				//If user selected some values and click "OK"
                //we should load the boxes' states according to to latest values
                _checkedBoxes = new Dictionary<string, bool>();
                // Pending checkbox edits were dropped just above. The sync, refresh and interval
                // controls are then loaded from the current model settings, and the passed
                // session's timer is switched to match.
                LoadSettings(session);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("ColumnsDefine", ex, true);
            }
            
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Handles both states: the checkbox Tag, as a string, keys the dictionary, and its
                // current IsChecked value adds or overwrites the entry, so only the last click per
                // column counts. These values take effect only when OK rebuilds the defaults.
                CheckBox selectedCheckBox = sender as CheckBox;
                // A null IsChecked counts as unchecked.
                if (selectedCheckBox.IsChecked.GetValueOrDefault())
                {
                    if (!this._checkedBoxes.ContainsKey(Convert.ToString(selectedCheckBox.Tag)))
                        this._checkedBoxes.Add(Convert.ToString(selectedCheckBox.Tag), true);
                    else
                        this._checkedBoxes[Convert.ToString(selectedCheckBox.Tag)] = true;
                }
                else
                {
                    if (!this._checkedBoxes.ContainsKey(Convert.ToString(selectedCheckBox.Tag)))
                        this._checkedBoxes.Add(Convert.ToString(selectedCheckBox.Tag), false);
                    else
                        this._checkedBoxes[Convert.ToString(selectedCheckBox.Tag)] = false;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("ColumnDefinitions", ex, true);
            }
        }

        private void _SetDefaultCheckForColumns()
        {
            // Copies are bound rather than the default objects, so edits in the list never touch
            // the committed state until OK.
            ObservableCollection<GridColumn> comboBoxDefinition = new ObservableCollection<GridColumn>();
            foreach (GridColumn defaultValue in this.DefaultValuesForComboBoxes)
            {
                comboBoxDefinition.Add(new GridColumn(defaultValue.Name, defaultValue.Identifier, defaultValue.Visible));
            }
            janusListBoxColumns.ItemsSource = null;
            janusListBoxColumns.ItemsSource = comboBoxDefinition;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancel: the list is restored from the committed defaults before the dialog
                // result is set to false. Parent must be a CustomWindow, or the call ends in the
                // catch.
                this._SetDefaultCheckForColumns();
                ((Parent as CustomWindow)).DialogResult = false;
            }
            catch (Exception ex)
            {

                ApplicationLogManager.AddInError_TaskPane("ColumnsDefine", ex, true);
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Column defaults are rebuilt only while the columns tab is shown. In offline mode
                // it is collapsed, and the defaults stay as they were.
                if (tabColumns.Visibility != Visibility.Collapsed)
                {
                    this.DefaultValuesForComboBoxes.Clear();
                    foreach (GridColumn column in
                             ((ObservableCollection<GridColumn>)this.janusListBoxColumns.ItemsSource))
                    {
                        // A pending checkbox state wins over the item's own Visible value; columns
                        // that were never clicked keep their bound visibility.
                        if (this._checkedBoxes.ContainsKey(column.Identifier))
                            this.DefaultValuesForComboBoxes.Add(new GridColumn(column.Name, column.Identifier,
                                this._checkedBoxes[column.Identifier]));
                        else
                            this.DefaultValuesForComboBoxes.Add(new GridColumn(column.Name, column.Identifier, column.Visible));
                    }
                }

                // Settings are saved before the dialog result is set. The refresh timer below is
                // changed after that, and only when the miscellaneous tab is shown.
                this.SaveSettings();
                ((Parent as CustomWindow)).DialogResult = true;

                if (tabMiscellaneous.Visibility != Visibility.Collapsed)
                {
                    double refreshInterval = this.nbRefreshTime.Value.Value;
                    // With refresh checked, the timer gets the new interval and is started;
                    // otherwise it is stopped.
                    if (checkBoxRefresh.IsChecked.GetValueOrDefault())
                        _session.TaskPane.SetTimerDuration(refreshInterval, true);
                    else
                        _session.TaskPane.StateOfTimer(false);
                }
            }
            catch (Exception ex)
            {

                ApplicationLogManager.AddInError_TaskPane("ColumnsDefine", ex, true);
            }
            
        }


        private void LoadSettings(PlugInClone session)
        {
            // Values come from the add-in's current model settings, not from the session passed
            // in; the session is used only to start or stop its timer.
            ThisAddIn.ModelSettings model = Globals.ThisAddIn.CurrentModelSettings;

            this.checkBoxSyncAfter.IsChecked = model.SyncAfterEditor;
            this.checkBoxSyncBefore.IsChecked = model.SyncBeforeEditor;
            this.checkBoxSyncEveryTime.IsChecked = model.SyncEverytime;
            this.checkBoxNewTemplate.IsChecked = model.HideNewElementWindow;
            this.checkBoxRefresh.IsChecked = model.RefreshGrid;
            this.nbRefreshTime.Value = model.RefreshInterval;
            if (checkBoxRefresh.IsChecked.GetValueOrDefault())
                session.TaskPane.StateOfTimer(true);
            else
                session.TaskPane.StateOfTimer(false);
        }

        public void SaveSettings()
        {
            // Each group is written only when its tab is visible, so after MakeAvailableForOffline
            // hides the other tabs only the licence server values are saved. Boolean settings pass
            // -1 as the third argument.
            if (tabSettings.Visibility != Visibility.Collapsed)
            {
                _session.TaskPane.Settings.UpdateModelSetting(ModelProperties.SyncAfter,
                            this.checkBoxSyncAfter.IsChecked.GetValueOrDefault(), -1);
                _session.TaskPane.Settings.UpdateModelSetting(ModelProperties.SyncBefore,
                            this.checkBoxSyncBefore.IsChecked.GetValueOrDefault(), -1);
                _session.TaskPane.Settings.UpdateModelSetting(ModelProperties.SyncEveryChange,
                            this.checkBoxSyncEveryTime.IsChecked.GetValueOrDefault(), -1);
            }

            if (tabMiscellaneous.Visibility != Visibility.Collapsed)
            {
                _session.TaskPane.Settings.UpdateModelSetting(ModelProperties.NewTemplate,
                    this.checkBoxNewTemplate.IsChecked.GetValueOrDefault(), -1);
                _session.TaskPane.Settings.UpdateModelSetting(ModelProperties.Refresh,
                    this.checkBoxRefresh.IsChecked.GetValueOrDefault(), -1);
                double refreshIntervalValue = 0;
                // When there is no interval value, -1 is passed in place of the number.
                if (this.nbRefreshTime.Value.HasValue && this.nbRefreshTime.Value is double)
                {
                    refreshIntervalValue = (double) this.nbRefreshTime.Value.Value;
                    _session.TaskPane.Settings.UpdateModelSetting(ModelProperties.RefreshInterval, true,
                        refreshIntervalValue);
                }
                else
                    _session.TaskPane.Settings.UpdateModelSetting(ModelProperties.RefreshInterval, true, -1);
            }

            // MakeAvailableForOffline never toggles this tab, so this branch runs on every save
            // unless the tab is collapsed elsewhere.
            if (tabLizenzserver.Visibility != Visibility.Collapsed)
            {
                ChangeInoVariables();
            }
        }

        /// <summary>
        /// Resets the check for columns if the user is closing the columnsdefine window.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // After OK the defaults already hold the saved state, and after cancel the list
                // was already restored, so this mainly covers a window closed without either
                // button.
                if (tabColumns.Visibility != Visibility.Collapsed)
                {
                    this._SetDefaultCheckForColumns();
                }
            }
            catch (Exception ex)
            {

                ApplicationLogManager.AddInError_TaskPane("ColumnsDefine", ex, true);
            }
            
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Reset changes only the controls and the pending state; nothing is stored until OK.
            // The interval goes back to 5, and the list is rebuilt from the session's
            // CheckedColumns, with each column's Visible value recorded as a pending checkbox
            // state.
            checkBoxSyncBefore.IsChecked = false;
            checkBoxSyncAfter.IsChecked = false;
            checkBoxNewTemplate.IsChecked = false;
            checkBoxSyncEveryTime.IsChecked = false;
            checkBoxRefresh.IsChecked = false;
            nbRefreshTime.Value = 5;

            ObservableCollection<GridColumn> griddefinition = new ObservableCollection<GridColumn>();
            Dictionary<string, bool> checkBoxes = new Dictionary<string, bool>();
            foreach (KeyValuePair<string, GridColumn> column in _session.TaskPane.Settings.CheckedColumns)
            {
                // The GridColumn objects from CheckedColumns are bound directly, not copied.
                griddefinition.Add(column.Value);
                checkBoxes.Add(column.Key, column.Value.Visible);
            }
            _checkedBoxes = checkBoxes;
            janusListBoxColumns.ItemsSource = null;
            janusListBoxColumns.ItemsSource = griddefinition;
        }

        private void txtInoPort_TextChanged(object sender, TextChangedEventArgs e)
        {
            var fieldNumber = (sender as TextBox).Text;
            // Only the first change is inspected: its added text is cut out of the new value.
            // Typing "a" after "80" adds "a", which is not a number, so "80a" becomes "80". A
            // deletion adds nothing, and an empty string counts as a number, so it is left alone.
            var fieldNumberChange =
                fieldNumber.Substring(e.Changes.ElementAt(0).Offset, e.Changes.ElementAt(0).AddedLength);
            // Replace removes every occurrence of the rejected text, not just the one that was
            // inserted.
            if (!IsNumber(fieldNumberChange))
            {
                (sender as TextBox).Text = fieldNumber.Replace(fieldNumberChange, "");
            }
        }

        private static bool IsNumber(String text)
        {
            // True when the text has no character outside 0 to 9, so an empty string is accepted
            // too.
            Regex regex = new Regex("[^0-9]");
            return !regex.IsMatch(text);
        }

        private void txtInoPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks typed non-digit input before it reaches the box; the TextChanged handler
            // above filters the text once it has changed.
            if (!IsNumber(e.Text))
            {
                e.Handled = true;
            }
        }
    }
}
