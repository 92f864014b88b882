using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Office.Interop.Excel;
using SOLNONEX.Office.IR4E.Utils.Data;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.JanusView;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;
using ComboBox = System.Windows.Controls.ComboBox;

namespace SOLNONEX.Office.IR4E.UserPanels
{
    /// <summary>
    /// The task pane's view of one sheet: a type filter, a container filter and the model's
    /// elements as tree and as grid. Selecting an element selects its cells in the sheet; an
    /// element dragged from the tree is dropped at the sheet's active cell.
    /// </summary>
    public class JanusPanelControl : UserControl
    {
        private readonly Worksheet _sheet;
        private readonly ComboBox _cbContainers = new ComboBox { Margin = new Thickness(2) };
        private bool _isMouseHooked;

        public JanusPanelControl(Worksheet sheet)
        {
            _sheet = sheet;
            cbTypeFilter = new ComboBox { Margin = new Thickness(2), Visibility = Visibility.Collapsed };
            treeView = new JanusUC();
            gridView = new JanusUC();
            KeyboardHook = new KeyboardHook(this);

            var tabs = new TabControl();
            tabs.Items.Add(new TabItem { Header = Shared.Internationalization.Resources.JanusHeaderTree, Content = treeView });
            tabs.Items.Add(new TabItem { Header = Shared.Internationalization.Resources.JanusHeaderList, Content = gridView });
            var panel = new DockPanel();
            DockPanel.SetDock(cbTypeFilter, Dock.Top);
            DockPanel.SetDock(_cbContainers, Dock.Top);
            panel.Children.Add(cbTypeFilter);
            panel.Children.Add(_cbContainers);
            panel.Children.Add(tabs);
            Content = panel;

            cbTypeFilter.SelectionChanged += (s, e) => OnTypeFilterChanged();
            _cbContainers.SelectionChanged += (s, e) => OnContainerChanged();
            // The views raise the event with their grid as sender, so each names its own view.
            treeView.JanusSelectedItemChanged += (s, e) => OnJanusSelectedItemChanged(treeView);
            gridView.JanusSelectedItemChanged += (s, e) => OnJanusSelectedItemChanged(gridView);
            treeView.JanusMouseDown += OnJanusMouseDown;
        }

        public JanusUC treeView { get; }

        public JanusUC gridView { get; }

        public ComboBox cbTypeFilter { get; }

        private IModel _currentModel;

        /// <summary>
        /// The model shown for this sheet; another model is filled into the panel.
        /// </summary>
        public IModel CurrentModel
        {
            get { return _currentModel; }
            set
            {
                if (!Equals(_currentModel, value))
                    ForceModelChange(value, _sheet);
            }
        }

        /// <summary>
        /// UUIDs of the elements the filters let through; the value tells whether the element is supported.
        /// </summary>
        public Dictionary<string, bool> VisibleItems { get; set; } = new Dictionary<string, bool>();

        /// <summary>
        /// The containers offered in the container filter (without the entry for all of them).
        /// </summary>
        public List<ITableElement> CurrentContainers { get; private set; } = new List<ITableElement>();

        /// <summary>
        /// Set when Esc is pressed while an element is dragged from the pane.
        /// </summary>
        public bool IsEscBeenPressed { get; set; }

        public KeyboardHook KeyboardHook { get; }

        public void RefreshJanus()
        {
            RefreshJanus(null);
        }

        public void RefreshJanus(object sender)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => RefreshJanus(sender)));
                return;
            }
            treeView.Refresh();
            gridView.Refresh();
        }

        public void SelectInTreeRowWithUUID(string uuid)
        {
            if (!string.IsNullOrEmpty(uuid))
            {
                treeView.FocusByUUID(uuid);
            }
        }

        public void StartLoading(bool canStopLoading)
        {
            treeView.IsStopAnimationAllowed = canStopLoading;
            gridView.IsStopAnimationAllowed = canStopLoading;
            treeView.StartedLoading();
            gridView.StartedLoading();
        }

        public void StopLoading()
        {
            treeView.IsStopAnimationAllowed = true;
            gridView.IsStopAnimationAllowed = true;
            treeView.HideLoading(ApplicationController.ApplicationController.Instance);
            gridView.HideLoading(ApplicationController.ApplicationController.Instance);
        }

        /// <summary>
        /// Shows another model for this sheet: its types, its containers and its elements. The
        /// ribbon follows the shown panel's model.
        /// </summary>
        public void ForceModelChange(IModel model, Worksheet sheet)
        {
            _currentModel = model;
            VisibleItems.Clear();
            cbTypeFilter.Tag = null;
            if (model != null)
            {
                ExcelGridLayoutHelper.PopulateJanusTypesList(model, this);
                TaskPaneHelper.Instance.Fill(model, sheet);
            }
            if (TaskPaneHelper.Instance.JanusControl == this)
                Globals.Ribbons.ExcelRibbon.SetEnabled(model != null, model != null);
        }

        /// <summary>
        /// The type filter as stored with the layout: each stereotype UUID followed by a dot.
        /// </summary>
        public string GetFilterDataForXML()
        {
            var filter = cbTypeFilter.Tag as List<string>;
            return filter == null ? string.Empty : string.Concat(filter.Select(s => s + "."));
        }

        /// <summary>
        /// Marks the element as placed in the document.
        /// </summary>
        public void SetElementNodeToInWordMode(ITableElementNode element)
        {
            treeView.UpdateRow(element);
            gridView.UpdateRow(element);
        }

        public void SetItemSourceForContainersList(IModel model)
        {
            CurrentContainers = ApplicationController.ApplicationController.Instance.GetPossibleContainers(model) ?? new List<ITableElement>();
            var items = new List<object> { Shared.Internationalization.Resources.OtherAllElements };
            items.AddRange(CurrentContainers);
            _cbContainers.ItemsSource = items;
            _cbContainers.SelectedIndex = 0;
        }

        public void ComboBoxForTypes_Populate(List<TypeInterpreter> types)
        {
            cbTypeFilter.ItemsSource = types;
        }

        public void ComboBoxForTypesChange_SelectedItem(object type)
        {
            if (type is int index)
                cbTypeFilter.SelectedIndex = index;
            else
                cbTypeFilter.SelectedItem = type;
        }

        /// <summary>
        /// Follows the pointer while an element is dragged from the pane: the drop is valid once
        /// the pointer has left the pane. The drag starts on any of the pane's tabs, so the pane
        /// itself is followed.
        /// </summary>
        public void HookMouse()
        {
            if (_isMouseHooked) return;
            _isMouseHooked = true;
            TaskPaneHelper.Instance.TaskPane.IsDropValid = false;
            TaskPaneHelper.Instance.TaskPane.QueryContinueDrag += OnQueryContinueDrag;
        }

        public void HookKeyboard()
        {
            IsEscBeenPressed = false;
        }

        public void UnHookMouse()
        {
            if (!_isMouseHooked) return;
            _isMouseHooked = false;
            TaskPaneHelper.Instance.TaskPane.QueryContinueDrag -= OnQueryContinueDrag;
        }

        private void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.EscapePressed)
            {
                IsEscBeenPressed = true;
                e.Action = DragAction.Cancel;
                return;
            }
            if (!e.KeyStates.HasFlag(DragDropKeyStates.LeftMouseButton))
            {
                // Mouse.GetPosition is not kept up to date while a drag runs; the cursor is.
                var pane = TaskPaneHelper.Instance.TaskPane;
                var cursor = System.Windows.Forms.Control.MousePosition;
                var position = pane.PointFromScreen(new Point(cursor.X, cursor.Y));
                pane.IsDropValid =
                    position.X < 0 || position.Y < 0 || position.X > pane.ActualWidth || position.Y > pane.ActualHeight;
            }
        }

        private void OnTypeFilterChanged()
        {
            try
            {
                var type = cbTypeFilter.SelectedItem as TypeInterpreter;
                cbTypeFilter.Tag = type == null || type.Stereotypes == null || type.Stereotypes.Count == 0 ? null : type.Stereotypes;
                ApplyFilters();
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private void OnContainerChanged()
        {
            try
            {
                if (_cbContainers.SelectedIndex < 0) return;
                ApplyFilters();
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private void ApplyFilters()
        {
            // The container filter acts on the shown panel: a hidden panel's filling leaves it alone.
            if (TaskPaneHelper.Instance.JanusControl != this || CurrentModel == null || !LoggedInModels.Instance.HasModel(CurrentModel) || LoggedInModels.Instance[CurrentModel].Roots == null)
                return;
            var container = _cbContainers.SelectedItem as ITableElement;
            TaskPaneHelper.Instance.ApplyContainerFilter(_sheet, container?.UUID, _cbContainers, true);
        }

        private void OnJanusSelectedItemChanged(JanusUC view)
        {
            try
            {
                var node = view.SelectedRowObjects?.FirstOrDefault() as ITableElementNode;
                if (node != null && node.Element != null)
                {
                    ExcelSelection.Instance.SelectRequirement(_sheet, node);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private void OnJanusMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TaskPaneHelper.Instance.TaskPane.ElementBeingMoved = treeView.SelectedRowObjects?.FirstOrDefault() as ITableElementNode;
        }
    }

    /// <summary>
    /// Watches Esc on the pane while a drag runs.
    /// </summary>
    public class KeyboardHook
    {
        private readonly JanusPanelControl _owner;

        public KeyboardHook(JanusPanelControl owner)
        {
            _owner = owner;
        }

        public void Hook()
        {
            _owner.PreviewKeyDown += OnKeyDown;
        }

        public void Unhook()
        {
            _owner.PreviewKeyDown -= OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                _owner.IsEscBeenPressed = true;
            }
        }
    }
}
