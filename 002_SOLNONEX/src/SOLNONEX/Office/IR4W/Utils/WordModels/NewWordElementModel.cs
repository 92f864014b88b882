/*
 * Dialog view model for creating an element in Word under or beside a connected tree node. Its
 * constructors fix which insert positions are offered. LoadAvailableTemplates picks the parent for
 * the chosen position, gets and validates the ribbon's creation templates, and fills the
 * selectable list through LoadTemplatesList. That list groups each matching type class with the
 * ribbon templates it supports, and a prior choice is restored when it is still present. Executing
 * the create command stores the window preference and sets the dialog result.
 */
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.NewElement;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using SOLNONEX.Office.IR4W.Utils.Conversion;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.Shared.Controls;

namespace SOLNONEX.Office.IR4W.Utils.WordModels
{
    class NewWordElementModel : NewElementViewModel
    {
        private PlugInClone CurrentSession { get; set; }
        /// <summary>
        /// Read from the session on every access, so it always reflects the model logged in at that
        /// moment.
        /// </summary>
        private IModel CurrentModel
        {
            get
            {
                return CurrentSession.TaskPane.Janus.LoggedInModel;
            }
        }

        private bool IsOfflineMode
        { get; set; }

        /// <summary>
        /// Offers before, after, or as last child. An empty or null template makes the element an
        /// anchor.
        /// </summary>
        public NewWordElementModel(PlugInClone session, ITableElementNode connectedElementNode, RequirementPositionAtCreate initialPosition,
            string template,
            bool isOffline) : this(session, connectedElementNode, template, string.IsNullOrEmpty(template), isOffline,
            new List<RequirementPositionAtCreate>() { RequirementPositionAtCreate.AsBrotherBefore, RequirementPositionAtCreate.AsBrotherAfter, RequirementPositionAtCreate.AsChildLast },
            initialPosition)
        {
        }

        /// <summary>
        /// Allows only the last-child position, and the element is never created in offline mode.
        /// </summary>
        public NewWordElementModel(PlugInClone session, ITableElementNode connectedElementNode, string template, bool isAnchor) :
            this(session, connectedElementNode, template, isAnchor, false,
            new List<RequirementPositionAtCreate>() { RequirementPositionAtCreate.AsChildLast },
            RequirementPositionAtCreate.AsChildLast)
        {
        }

        private NewWordElementModel(PlugInClone session, ITableElementNode connectedElementNode, string template, bool isAnchor, bool isOffline,
            List<RequirementPositionAtCreate> positionsList, RequirementPositionAtCreate selectedPosition) :
            base(connectedElementNode, template, isAnchor, positionsList, selectedPosition)
        {
            CurrentSession = session;
            IsOfflineMode = isOffline;

            // Replaces the base create command with one that only records the preference and sets
            // the dialog result.
            CreateElementCommand = new SimpleCommand(CreateElementCommand_Execute, true);
        }

        /// <summary>
        /// Fills SelectableTemplates as groups of one type class followed by its ribbon templates.
        /// A type class without any matching ribbon template is left out, and a null argument
        /// leaves the list empty. If an exception occurs, it is logged and the list stays as filled
        /// so far.
        /// </summary>
        private void LoadTemplatesList(List<KeyValuePair<string, string>> creationTemplates)
        {
            try
            {
                SelectableTemplates.Clear();

                //load stereotypes for templates
                if (creationTemplates == null) return;

                var templateTypeClasses = new List<INewElementTemplateClass>();
                // Keeps each ribbon dropdown item whose tag equals a creation template value. A
                // value listed twice adds the item twice.
                foreach (Microsoft.Office.Tools.Ribbon.RibbonDropDownItem gallery in Globals.Ribbons.InnoreqRibbon.comboBoxRibbonNewReqTemplate.Items)
                {
                    foreach (var creation in creationTemplates)
                    {
                        if (creation.Value.Equals(gallery.Tag as string))
                        {
                            var stereotype = new NewElementWordTemplateClass(gallery.Label, gallery.Tag as string);
                            templateTypeClasses.Add(stereotype);
                        }
                    }
                }

                //creation type element connected to the selected type element
                var typeClasses = CurrentSession.TaskPane.Settings.CachedModels[CurrentModel].GetTypeConnection
                    .Where(p => creationTemplates.Count(x => p.Stereotypes.Contains(x.Value)) > 0)
                    .ToList();
                var stereotypeList = new List<INewElementTemplateClass>();
                foreach (var typeClass in typeClasses)
                {
                    stereotypeList.Add(new NewElementWordTemplateClass(typeClass));
                }
                //merge the two lists
                foreach (var typeClass in stereotypeList)
                {
                    var templates = templateTypeClasses.Where(p => typeClass.AllSupportedStereotypes.Contains(p.StereotypeUuid)).ToList();
                    if (templates.Count > 0)
                    {
                        SelectableTemplates.Add(typeClass);
                        foreach (var template in templates)
                        {
                            SelectableTemplates.Add(template);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, false);
            }
        }

        protected override void UpdateHasTextSelection()
        {
            // Selected text counts only when it is non-null and neither contains nor sits inside a
            // content control. The ribbon setting then decides whether it becomes the name or the
            // text, one excluding the other.
            if (Globals.ThisAddIn.Application.Selection.Range.Text != null && Globals.ThisAddIn.Application.Selection.Range.ContentControls.Count == 0
                && Globals.ThisAddIn.Application.Selection.ParentContentControl == null)
            {
                HasSelectedText = true;
                UseSelectedTextAsName = Globals.Ribbons.InnoreqRibbon.UseTextAsName;
                UseSelectedTextAsText = !Globals.Ribbons.InnoreqRibbon.UseTextAsName;
            }
            else
            {
                // Only the availability flag is reset here. The name and text choices keep their
                // last values.
                HasSelectedText = false;
            }
        }

        /// <summary>
        /// Returns false when the ribbon rejects the templates, leaving the list as it was.
        /// Otherwise it returns true with a selection made.
        /// </summary>
        protected override bool LoadAvailableTemplates()
        {
            var currentSelectedTemplate = SelectedTemplate;

            // Templates come from the connected element itself when creating a last child, and
            // from its parent when creating a sibling.
            var parentElement = SelectedElementPosition.Position == RequirementPositionAtCreate.AsChildLast ? ConnectedElementNode.Element : ConnectedElementNode.Parent.Element;
            var templates = Globals.Ribbons.InnoreqRibbon.GetCreationTemplates(CurrentSession, parentElement);
            if (!Globals.Ribbons.InnoreqRibbon.ValidateIfTemplatesAreGood(CurrentSession, CurrentModel, templates, Resources.MessageTitleNewRequirement, parentElement, false))
            {
                return false;
            }

            LoadTemplatesList(templates);
            // With nothing selectable, a placeholder with null values is added and selected. Its
            // name tells the user either that the container is locked (no templates returned) or
            // that the templates found cannot be inserted in Word.
            if (SelectableTemplates.Count == 0)
            {
                var template = new NewElementTemplateClass(null, null);
                if (templates.Count == 0)
                {
                    template.Name = Resources.OtherMessageContainerLocked;
                }
                else
                {
                    template.Name = Resources.OtherDoNotInsertInWord;
                }
                SelectableTemplates.Add(template);
                SelectedTemplate = template;
            }
            else
            {
                INewElementTemplateClass selectedTemplate = null;
                // The earlier choice is matched by name and stereotype. Otherwise the stored name
                // is matched. If neither is found, the first entry flagged as a template is
                // selected.
                if (currentSelectedTemplate != null)
                {
                    selectedTemplate = SelectableTemplates.FirstOrDefault(p => p.IsTemplate && p.Name.Equals(currentSelectedTemplate.Name) && p.StereotypeUuid.Equals(currentSelectedTemplate.StereotypeUuid));
                }
                else if (!string.IsNullOrEmpty(SelectedTemplateName))
                {
                    selectedTemplate = SelectableTemplates.FirstOrDefault(p => p.IsTemplate && p.Name.Equals(SelectedTemplateName));
                }

                if (selectedTemplate != null)
                {
                    SelectedTemplate = selectedTemplate;
                }
                else if (SelectableTemplates.Count > 0)
                {
                    SelectedTemplate = SelectableTemplates.FirstOrDefault(p => p.IsTemplate);
                }
            }
           

            return true;
        }

        /// <summary>
        /// The window's do-not-display choice is saved into the current model settings before the
        /// dialog result is set to true.
        /// </summary>
        private void CreateElementCommand_Execute()
        {
            Globals.ThisAddIn.CurrentModelSettings.HideNewElementWindow = DoNotDisplayWindowAgain;
            ViewModelUIParent.DialogResult = true;
        }
    }
}
