using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using SOLNONEX.Office.Shared.Controls.Window;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.Shared.Controls.NewElement
{
    /// <summary>
    /// The data of the new-element window: where the element goes, which template it is created
    /// from and whether selected text becomes its name or text. The add-ins fill in the templates.
    /// </summary>
    public abstract class NewElementViewModel : INotifyPropertyChanged
    {
        private ElementPosition _selectedElementPosition;
        private INewElementTemplateClass _selectedTemplate;
        private bool _hasSelectedText;
        private bool _useSelectedTextAsName;
        private bool _useSelectedTextAsText;
        private bool _doNotDisplayWindowAgain;

        public event PropertyChangedEventHandler PropertyChanged;

        protected NewElementViewModel(ITableElementNode connectedElementNode, string selectedTemplateName, bool isAnchor,
            List<RequirementPositionAtCreate> positionsList, RequirementPositionAtCreate selectedPosition)
        {
            ConnectedElementNode = connectedElementNode;
            SelectedTemplateName = selectedTemplateName;
            IsAnchor = isAnchor;
            SelectableTemplates = new ObservableCollection<INewElementTemplateClass>();
            Positions = positionsList.Select(p => new ElementPosition(p)).ToList();
            _selectedElementPosition = Positions.FirstOrDefault(p => p.Position == selectedPosition) ?? Positions.FirstOrDefault();
        }

        /// <summary>The element the new one is placed before, after or under.</summary>
        public ITableElementNode ConnectedElementNode { get; private set; }

        /// <summary>The template asked for when the window opened.</summary>
        public string SelectedTemplateName { get; private set; }

        public bool IsAnchor { get; private set; }

        public List<ElementPosition> Positions { get; private set; }

        /// <summary>Changing the position reloads the templates, since the parent changes with it.</summary>
        public ElementPosition SelectedElementPosition
        {
            get { return _selectedElementPosition; }
            set
            {
                if (_selectedElementPosition == value) { return; }
                _selectedElementPosition = value;
                OnPropertyChanged("SelectedElementPosition");
                LoadAvailableTemplates();
            }
        }

        public ObservableCollection<INewElementTemplateClass> SelectableTemplates { get; private set; }

        public INewElementTemplateClass SelectedTemplate
        {
            get { return _selectedTemplate; }
            set { _selectedTemplate = value; OnPropertyChanged("SelectedTemplate"); }
        }

        public bool HasSelectedText
        {
            get { return _hasSelectedText; }
            set { _hasSelectedText = value; OnPropertyChanged("HasSelectedText"); }
        }

        public bool UseSelectedTextAsName
        {
            get { return _useSelectedTextAsName; }
            set { _useSelectedTextAsName = value; OnPropertyChanged("UseSelectedTextAsName"); }
        }

        public bool UseSelectedTextAsText
        {
            get { return _useSelectedTextAsText; }
            set { _useSelectedTextAsText = value; OnPropertyChanged("UseSelectedTextAsText"); }
        }

        public bool DoNotDisplayWindowAgain
        {
            get { return _doNotDisplayWindowAgain; }
            set { _doNotDisplayWindowAgain = value; OnPropertyChanged("DoNotDisplayWindowAgain"); }
        }

        /// <summary>Whether selected text can become the new element's text.</summary>
        public virtual bool IsTextInsertionAvailable
        {
            get { return true; }
        }

        public ICommand CreateElementCommand { get; set; }

        /// <summary>The window that shows this model; the create command closes it.</summary>
        public ICustomWindow ViewModelUIParent { get; set; }

        /// <summary>Reads the selection and loads the templates; false when no element can be created.</summary>
        public bool PopulateWithData()
        {
            UpdateHasTextSelection();
            return LoadAvailableTemplates();
        }

        protected abstract bool LoadAvailableTemplates();

        protected abstract void UpdateHasTextSelection();

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
