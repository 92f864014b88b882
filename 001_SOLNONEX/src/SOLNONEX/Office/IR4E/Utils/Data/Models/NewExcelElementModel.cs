using Microsoft.Office.Interop.Excel;
using SOLNONEX.Office.IR4E.Utils.Conversion;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.NewElement;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLNONEX.Office.IR4E.Utils.Data.Models
{
    /// <summary>
    /// Model for Excel NewElementWindow
    /// Inherits from <see cref="SOLNONEX.Office.Shared.Controls.NewElement.NewElementViewModel"/>
    /// </summary>
    public class NewExcelElementModel : NewElementViewModel
    {
        /// <summary>
        /// Parameter to indicate that the dialog only allows specific templates
        /// </summary>
        private readonly string _enforcedStereotypeUuid;
        /// <summary>
        /// Specifies if the whole element creation should be started from an existing template name or not
        /// </summary>
        private readonly string _enforcedTemplate;

        /// <summary>
        /// Excel is not able to insert text into requirement
        /// </summary>
        public override bool IsTextInsertionAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectedElementNode">The row node where the new element is created at</param>
        /// <param name="initialPosition">The position of the new element regarding the rownode</param>
        /// <param name="enforcedTemplate">Specifies if the whole element creation should be started from an existing template name or not</param>
        /// <param name="enforcedStereotypeUuid">if set; only templates with this stereotypeUuid is allowed otherwise all possible stereotypes and templates are allowed</param>
        public NewExcelElementModel(ITableElementNode connectedElementNode, RequirementPositionAtCreate initialPosition, string enforcedTemplate, string enforcedStereotypeUuid)
            : this(connectedElementNode, enforcedTemplate, string.IsNullOrEmpty(enforcedTemplate),
                    new List<RequirementPositionAtCreate>() { RequirementPositionAtCreate.AsBrotherBefore, RequirementPositionAtCreate.AsBrotherAfter, RequirementPositionAtCreate.AsChildLast },
                    initialPosition, enforcedStereotypeUuid)
        { }
        /// <summary>
        /// Constructor for AnchorWizard creation
        /// </summary>
        /// <param name="connectedElementNode">The row node where the new element is created at</param>
        /// <param name="enforcedTemplate">Specifies if the whole element creation should be started from an existing template name or not</param>
        /// <param name="isAnchor">specifies that an anchorWizard should open the newElementWindow</param>
        /// <param name="enforcedStereotypeUuid">enforced stereotype from anchor</param>
        public NewExcelElementModel(ITableElementNode connectedElementNode, string enforcedTemplate, bool isAnchor, string enforcedStereotypeUuid)
            : this(connectedElementNode, enforcedTemplate, isAnchor,
                    new List<RequirementPositionAtCreate>() { RequirementPositionAtCreate.AsChildLast },
                    RequirementPositionAtCreate.AsChildLast, enforcedStereotypeUuid)
        { }

        /// <summary>
        /// constructor for excel new element model
        /// </summary>
        /// <param name="connectedElementNode">The row node where the new element is created at</param>
        /// <param name="enforcedTemplate">Specifies if the whole element creation should be started from an existing template name or not</param>
        /// <param name="isAnchor">specifies that an anchorWizard should open the newElementWindow</param>
        /// <param name="positionsList">List of all supported positions</param>
        /// <param name="selectedPosition">Initial selected position</param>
        /// <param name="enforcedStereotypeUuid">if set; only templates with this stereotypeUuid is allowed otherwise all possible stereotypes and templates are allowed</param>
        private NewExcelElementModel(ITableElementNode connectedElementNode, string enforcedTemplate, bool isAnchor, List<RequirementPositionAtCreate> positionsList, RequirementPositionAtCreate selectedPosition, string enforcedStereotypeUuid)
            : base(connectedElementNode, enforcedTemplate, isAnchor, positionsList, selectedPosition)
        {
            CreateElementCommand = new SimpleCommand(this.CreateElementCommand_Execute, true);

            _enforcedTemplate = enforcedTemplate;
            _enforcedStereotypeUuid = enforcedStereotypeUuid;
        }

        protected override bool LoadAvailableTemplates()
        {
            INewElementTemplateClass currentSelectedTemplate = this.SelectedTemplate;

            IModel currentModel = TaskPaneHelper.Instance.GetCurrentCache.Model;

            ITableElementNode currentParentNode = SelectedElementPosition.Position == RequirementPositionAtCreate.AsChildLast ?
                ConnectedElementNode : ConnectedElementNode.Parent;

            List<KeyValuePair<string, string>> creationTemplates;
            if (currentParentNode.Status != SyncronizationStatus.Offline)
            {
                creationTemplates = Globals.Ribbons.ExcelRibbon.AppController.GetTemplates(currentParentNode.Element);
            }
            else
            {
                creationTemplates = GetOfflineCreationTemplates(currentParentNode, currentModel);
            }

           
           

            if (!Globals.Ribbons.ExcelRibbon.ValidateIfTemplatesAreGood(currentParentNode.Element, currentModel, creationTemplates, Resources.MessageTitleNewRequirement))
            {
                //error message and close
                return false;
            }

            LoadTemplatesList(creationTemplates);
            if (this.SelectableTemplates.Count == 0)
            {
                NewElementTemplateClass noTemplate = new NewElementTemplateClass(null, null) { Name = creationTemplates.Count == 0 ? Resources.OtherMessageContainerLocked : Resources.OtherDoNotInsertInWord };
                this.SelectableTemplates.Add(noTemplate);
                this.SelectedTemplate = noTemplate;
            }
            else
            {
                //no templates selected -> choose the first
                INewElementTemplateClass newSelectedTemplate = null;
                if (currentSelectedTemplate != null)
                    newSelectedTemplate = this.SelectableTemplates.FirstOrDefault(p => p.IsTemplate && p.Name.Equals(currentSelectedTemplate.Name) && p.StereotypeUuid.Equals(currentSelectedTemplate.StereotypeUuid));
                else if (!string.IsNullOrEmpty(SelectedTemplateName))
                    newSelectedTemplate = this.SelectableTemplates.FirstOrDefault(p => p.IsTemplate && p.Name.Equals(SelectedTemplateName));

                if (newSelectedTemplate != null)
                    this.SelectedTemplate = newSelectedTemplate;
                else if (this.SelectableTemplates.Count > 0)
                    this.SelectedTemplate = this.SelectableTemplates.FirstOrDefault(p => p.IsTemplate);
            }
            return true;
        }


        /// <summary>
        /// Gets the offline creation templates
        /// </summary>
        /// <param name="elementNode">The element node</param>
        /// <param name="model">Current model</param>
        private List<KeyValuePair<string, string>> GetOfflineCreationTemplates(ITableElementNode elementNode, IModel model)
        {
            try
            {
                List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
                ITableElementNode parentNode = elementNode.Parent;

                // It's possible that we're trying to create a new element whose parent is itself a newly created element which hasn't been saved.
                while (parentNode?.Status == SyncronizationStatus.Offline)
                {
                    parentNode = parentNode.Parent;
                }

                if (elementNode.ElementStereotype == null)
                    return null;

                var parentNodeStereotype = elementNode.ElementStereotype.Uuid;

                if (parentNode != null && parentNode.Element != null)
                {
                    Dictionary<IStereotype, List<IStereotype>> test = Globals.Ribbons.ExcelRibbon.AppController.GetStereotypeHierarchy(model, parentNode.Element);
                    foreach (var item in test)
                    {
                        if (item.Key.Uuid.Equals(parentNodeStereotype))
                        {
                            foreach (var childStereotype in item.Value)
                            {
                                result.Add(new KeyValuePair<string, string>("something", childStereotype.Uuid));
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, false);
            }
            return null;
        }

        /// <summary>
        /// Loads the templates that are available to be selected
        /// </summary>
        /// <param name="creationTemplates">The creation templates</param>
        private void LoadTemplatesList(List<KeyValuePair<string, string>> creationTemplates)
        {
            try
            {
                this.SelectableTemplates.Clear();
                if (creationTemplates == null)
                    return;

                List<NewElementExcelTemplateClass> allTemplates = new List<NewElementExcelTemplateClass>();
                foreach (var item in TaskPaneHelper.Instance.GetCurrentCache.BuildingBlockTemplates)
                {
                    foreach (var template in creationTemplates)
                    {
                        if (template.Value.Equals(item.Value.Uuid))
                        {
                            var newTemplate = new NewElementExcelTemplateClass(item.Key.Name, item.Value.Uuid);

                            if (string.IsNullOrEmpty(_enforcedStereotypeUuid) || (newTemplate.StereotypeUuid.Equals(_enforcedStereotypeUuid) && newTemplate.Name.Equals(_enforcedTemplate)))
                                allTemplates.Add(newTemplate);
                        }
                    }

                }
                List<TypeInterpreter> types = LoggedInModels.Instance.GetModelCache(TaskPaneHelper.Instance.JanusControl.CurrentModel).GetTypeConnection.Where(p => creationTemplates.Count(x => p.Stereotypes.Contains(x.Value)) > 0).ToList();

                List<INewElementTemplateClass> typeClasses = new List<INewElementTemplateClass>();

                foreach (var item in types)
                {
                    NewElementExcelTemplateClass newtype = new NewElementExcelTemplateClass(item);

                    if (string.IsNullOrEmpty(_enforcedStereotypeUuid) || (item.Stereotypes.Contains(_enforcedStereotypeUuid)))
                        typeClasses.Add(newtype);
                }

                foreach (var typeClass in typeClasses)
                {
                    var templates = allTemplates.Where(p => typeClass.AllSupportedStereotypes.Contains(p.StereotypeUuid)).ToList();
                    if (templates.Count > 0)
                    {
                        this.SelectableTemplates.Add(typeClass);
                        foreach (var template in templates)
                            this.SelectableTemplates.Add(template);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, false);
            }
        }

        /// <summary>
        /// Depending on that we are in word or in excel we check if all needed interactions are possible or not
        /// -> Excel: can only insert text
        /// -> Word : can insert text, replace text and delete text
        /// </summary>
        protected override void UpdateHasTextSelection()
        {
            string firstCellValue = ExcelMethods.Instance.GetValue(ExcelSelection.Instance.SelectedRange[1, 1]);
            if (string.IsNullOrEmpty(firstCellValue))
            {
                //no text is selected
                this.HasSelectedText = false;
                return;
            }

            this.HasSelectedText = true;
            this.UseSelectedTextAsName = Globals.Ribbons.ExcelRibbon.toggleBtnAsName.Checked;
            this.UseSelectedTextAsText = Globals.Ribbons.ExcelRibbon.toggleBtnAsText.Checked;
        }

        /// <summary>
        /// Execute this when the create new element command is executed
        /// </summary>
        private void CreateElementCommand_Execute()
        {
            ViewModelUIParent.DialogResult = true;
        }
    }
}
