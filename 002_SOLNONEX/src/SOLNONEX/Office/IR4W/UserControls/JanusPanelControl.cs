using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.JanusView;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.IR4W.UserControls
{
    /// <summary>
    /// The task pane's tab of the model's elements: the model and container choice, the elements
    /// as a tree and as a grid, and what the document holds of the model (its templates, the
    /// requirements, anchors and offline requirements found in it).
    /// </summary>
    public class JanusPanelControl : UserControl
    {
        public JanusPanelControl()
        {
            janusComboBoxModel = new ComboBox();
            janusComboBoxContainer = new ComboBox();
            cbTypeFilter = new ComboBox();
            labelTypes = new Label { Content = Shared.Internationalization.Resources.OtherAllElements };
            treeView = new JanusUC();
            gridView = new JanusUC();
            tabTree = new TabItem { Header = "Tree", Content = treeView };
            var tabs = new TabControl();
            tabs.Items.Add(tabTree);
            tabs.Items.Add(new TabItem { Header = "Grid", Content = gridView });
            var panel = new DockPanel();
            foreach (var combo in new Control[] { janusComboBoxModel, janusComboBoxContainer, labelTypes, cbTypeFilter })
            {
                DockPanel.SetDock(combo, Dock.Top);
                panel.Children.Add(combo);
            }
            panel.Children.Add(tabs);
            Content = panel;
            cbTypeFilter.SelectionChanged += (sender, e) => OnTypeFilterChanged();
        }

        /// <summary>
        /// The type filter's Tag takes the stereotypes of the chosen type (none for all elements),
        /// and the model's elements, once loaded, are shown again through it.
        /// </summary>
        private void OnTypeFilterChanged()
        {
            var type = cbTypeFilter.SelectedItem as TypeInterpreter;
            cbTypeFilter.Tag = type == null || type.Stereotypes.Count == 0 ? null : type.Stereotypes;
            var session = DocumentSessionManager.Instance.AddInList.Values.FirstOrDefault(s => s != null && s.TaskPane != null && s.TaskPane.Janus == this);
            Settings.ModelCacheElement cache;
            if (session != null && LoggedInModel != null && LoggedInModel.ModelType != Shared.Enums.ModelType.Offline
                && session.TaskPane.Settings.CachedModels.TryGetValue(LoggedInModel, out cache) && cache.Roots != null)
                session.TaskPane.Settings.ApplyContainerFilter(session, (janusComboBoxContainer.SelectedItem as ITableElement)?.UUID ?? "", janusComboBoxContainer, true);
        }

        public ComboBox janusComboBoxModel { get; }

        public ComboBox janusComboBoxContainer { get; }

        /// <summary>
        /// The element types the tree and the grid may be filtered by; its Tag holds the
        /// stereotypes of the chosen filter.
        /// </summary>
        public ComboBox cbTypeFilter { get; }

        public Label labelTypes { get; }

        /// <summary>
        /// Shows or hides the type filter with its label.
        /// </summary>
        public void ChangeTypesControlVisibility(System.Windows.Visibility visibility)
        {
            cbTypeFilter.Visibility = visibility;
            labelTypes.Visibility = visibility;
        }

        public JanusUC treeView { get; }

        public JanusUC gridView { get; }

        public TabItem tabTree { get; }

        /// <summary>
        /// The model the document works with: the one chosen in the model box.
        /// </summary>
        public IModel LoggedInModel => janusComboBoxModel.SelectedItem as IModel;

        /// <summary>
        /// The offline model of the document's offline requirements: the model box's offline entry.
        /// </summary>
        public IModel OfflineModel => janusComboBoxModel.Items.OfType<IModel>().FirstOrDefault(m => m.ModelType == Shared.Enums.ModelType.Offline);

        /// <summary>
        /// The templates of the model, in the order of the ribbon's list.
        /// </summary>
        public Dictionary<BuildingBlockTemplate, int> BuildingBlockTemplates { get; } = new Dictionary<BuildingBlockTemplate, int>();

        public ExistingBuildingBlocks ExistingBuildingBlocksInDocument { get; } = new ExistingBuildingBlocks();

        /// <summary>
        /// IDs of the anchor controls in the document, of any model (another model's anchor is re-targeted).
        /// </summary>
        public List<string> AnchorList { get; } = new List<string>();

        /// <summary>
        /// Control ID -> element UUID of the offline requirements in the document.
        /// </summary>
        public Dictionary<string, string> OfflineRequirementsList { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Shows the model's elements again, as the settings mark them visible.
        /// </summary>
        public void RefreshJanus(PlugInClone session)
        {
            treeView.Refresh();
            gridView.Refresh();
            ShowAllItems(session.TaskPane.Settings.VisibleItems);
        }

        /// <summary>
        /// Refreshes and selects the element.
        /// </summary>
        public void RefreshJanus(PlugInClone session, ITableElementNode node)
        {
            RefreshJanus(session);
            if (node != null && node.Element != null)
                treeView.FocusByUUID(node.Element.UUID);
        }

        public void ShowAllItems(Dictionary<string, bool> visibleItems)
        {
            if (visibleItems == null)
                return;
            treeView.ShowTheseUUIDS(visibleItems);
            gridView.ShowTheseUUIDS(visibleItems);
        }

        public void StartLoading(PlugInClone session, bool showAnimation = true)
        {
            if (!showAnimation)
                return;
            treeView.StartedLoading();
            gridView.StartedLoading();
        }

        public void StopLoading(PlugInClone session)
        {
            treeView.HideLoading(session.ApplicationController);
            gridView.HideLoading(session.ApplicationController);
        }

        public void SelectInTreeRowWithUUID(InnoreqTaskPane taskPane, string uuid)
        {
            taskPane.tabAddBuildingBlock.IsSelected = true;
            tabTree.IsSelected = true;
            treeView.FocusByUUID(uuid);
        }

        /// <summary>
        /// No element stays selected.
        /// </summary>
        public void DeselectNodeFromJanus(PlugInClone session)
        {
            treeView.FocusByUUID(new List<string>());
            gridView.FocusByUUID(new List<string>());
        }

        /// <summary>
        /// Takes the element's row out of the model's list and the views.
        /// </summary>
        public void DeleteRowFromJanus(PlugInClone session, ITableElementNode node)
        {
            session.TaskPane.Settings.CachedModels[LoggedInModel].Roots.RemoveTableElement(node);
            treeView.RemoveRowFromJanus(node);
            gridView.RemoveRowFromJanus(node);
        }

        public void ComboBoxForTypes_Populate(PlugInClone session, List<TypeInterpreter> types)
        {
            cbTypeFilter.ItemsSource = types;
            cbTypeFilter.SelectedIndex = types != null && types.Count > 0 ? 0 : -1;
        }
    }

    /// <summary>
    /// The requirements of the model in the document: element UUID -> control ID.
    /// </summary>
    public class ExistingBuildingBlocks
    {
        public Dictionary<string, string> RequirementsInWord { get; } = new Dictionary<string, string>();

        public void AddNewBuildingBlock(ITableElement element, string id)
        {
            RequirementsInWord[element.UUID] = id;
        }

        public void RemoveRequirementFromWord(string uuid)
        {
            RequirementsInWord.Remove(uuid);
        }

        public void RemoveByID(string id)
        {
            foreach (var uuid in RequirementsInWord.Where(p => p.Value == id).Select(p => p.Key).ToList())
                RequirementsInWord.Remove(uuid);
        }

        public string GetIDofUUID(string uuid)
        {
            string id;
            return uuid != null && RequirementsInWord.TryGetValue(uuid, out id) ? id : null;
        }

        public void Clear()
        {
            RequirementsInWord.Clear();
        }

        /// <summary>
        /// Control ID -> template of each requirement of the model in the document.
        /// </summary>
        public Dictionary<string, BuildingBlockTemplate> GetAllBuildingBlocksForChange(PlugInClone session, IModel model)
        {
            var result = new Dictionary<string, BuildingBlockTemplate>();
            foreach (var id in RequirementsInWord.Values)
            {
                var control = Globals.ThisAddIn.GetContentControlByID(session, id);
                if (control == null || control.BuildingBlockCategory == null || !control.BuildingBlockCategory.Contains(">"))
                    continue;
                var details = Utils.WordModels.WordDocumentStatusRecorderModel.GetControlDetails(control);
                var template = Globals.Ribbons.InnoreqRibbon.GetTemplate(session, details[1], details[0]);
                if (template != null)
                    result[id] = template;
            }
            return result;
        }
    }
}
