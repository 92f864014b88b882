using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.IR4W.UserControls
{
    /// <summary>
    /// A row of the offline converter: an offline element (Tag) and the template it is converted
    /// with. The root row is the online parent the elements go under; its templates are filled by
    /// the converter. Another row may take the templates of the stereotypes its parent row's
    /// stereotype allows below it. A row waits (Conflicted) until it is uploaded.
    /// </summary>
    public class OfflineNode : INotifyPropertyChanged
    {
        private readonly PlugInClone _session;
        private readonly ObservableCollection<string> _rootTemplates = new ObservableCollection<string>();
        private OfflineState _state;
        private string _selectedTemplate;
        private bool _isEnabled = true;

        public OfflineNode(PlugInClone session, ITableElementNode tag, bool isRootNode)
        {
            _session = session;
            Tag = tag;
            IsRootNode = isRootNode;
            _state = isRootNode ? OfflineState.None : OfflineState.Conflicted;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ITableElementNode Tag { get; }

        public bool IsRootNode { get; }

        public OfflineNode Parent { get; set; }

        public ObservableCollection<OfflineNode> Sons { get; } = new ObservableCollection<OfflineNode>();

        /// <summary>
        /// Stereotype UUID of the element (of the online parent, for the root).
        /// </summary>
        public string Stereotype { get; set; }

        /// <summary>
        /// Display name of the offline template's type.
        /// </summary>
        public string TypeOfElement { get; set; }

        public OfflineState State
        {
            get => _state;
            set { _state = value; OnPropertyChanged(nameof(State)); }
        }

        public string SelectedTemplate
        {
            get => _selectedTemplate;
            set
            {
                _selectedTemplate = value;
                OnPropertyChanged(nameof(SelectedTemplate));
                foreach (var son in Sons)
                    son.OnPropertyChanged(nameof(PossibleTemplates));
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set { _isEnabled = value; OnPropertyChanged(nameof(IsEnabled)); }
        }

        /// <summary>
        /// The templates this row may be converted with: the root's are filled by the converter;
        /// under the root they are the root's; below, those of the stereotypes related to the
        /// parent row's template.
        /// </summary>
        public IList<string> PossibleTemplates
        {
            get
            {
                if (IsRootNode)
                    return _rootTemplates;
                if (Parent == null)
                    return new List<string>();
                if (Parent.IsRootNode)
                    return Parent.PossibleTemplates;
                var parentTemplate = _session.TaskPane.Janus.BuildingBlockTemplates.Keys.FirstOrDefault(t => t.Name == Parent.SelectedTemplate);
                if (parentTemplate == null || _session.TaskPane.StereotypeRelations == null)
                    return new List<string>();
                return _session.TaskPane.StereotypeRelations.Where(p => p.Key.Uuid == parentTemplate.StereotypeUuid)
                    .SelectMany(p => p.Value).SelectMany(s => _session.TaskPane.GetSupportedTemplatesName(s.Uuid) ?? new List<string>())
                    .Distinct().ToList();
            }
        }

        private void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
