/*
 * Adapts base synchronization to Word by answering the base class's questions through
 * content-control lookups, the building-block registry and ribbon helpers. Its recorder is created
 * over the same model, roots and XML parts, with no document-only list. When an element's template
 * changes, InsertInDocument reuses the old element's control: it retags the control and
 * re-registers it for the new element, binds changed rich-text cells, and then validates the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Office.Interop.Word;
using static SOLNONEX.Office.IR4W.Globals;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.EventArgs;
using SOLNONEX.Office.Shared.Interfaces;
using ApplicationController = SOLNONEX.Office.ApplicationController.ApplicationController;
using Globals = SOLNONEX.Office.IR4W.Globals;
using GridEX = Janus.Windows.GridEX.GridEX;

namespace SOLNONEX.Office.IR4W.Utils.WordModels
{
    public partial class WordSynchronizationManager : SynchronizationManager
    {
        public WordSynchronizationManager(PlugInClone session, IModel model, Shared.Classes.TableElementNodeList roots,
            Microsoft.Office.Core.CustomXMLParts xmlParts,
            EventHandler<Shared.EventArgs.ValueUpdatedEventArgs> cellChanged)
           : base(model, roots, session.ApplicationController, xmlParts)
        {
            _session = session;
            // The document-only list passed here is null.
            DocRecorder = new WordDocumentStatusRecorderModel(session, model, roots, cellChanged, null, xmlParts);
        }

        protected override List<string> GetElementInfo(string uuid)
        {
            return ThisAddIn.GetBuildingBlockTemplateDetailsByUUID(_session, uuid, Model);
        }

        /// <summary>
        /// An element counts as present when a content control with its UUID exists.
        /// </summary>
        protected override bool IsElementInDocument(string uuid)
        {
            return ThisAddIn.GetContentControlByUUID(_session, uuid) != null;
        }

        protected override List<KeyValuePair<string, string>> GetCreationTemplates(ITableElement element) =>
            Globals.Ribbons.InnoreqRibbon.GetCreationTemplates(_session, element);

        protected override bool ValidateIfTemplatesAreGood(IModel model, List<KeyValuePair<string, string>> allTemplates, string titleText, ITableElement element, bool areMessagesSilenced) =>
            Globals.Ribbons.InnoreqRibbon.ValidateIfTemplatesAreGood(_session, model, allTemplates, titleText, element, areMessagesSilenced);

        protected override void DisplayMessage(string message, bool isSilent)
        {
            WindowManager.ShowWarning(message, Shared.Internationalization.Resources.SyncWinBtnSync, MessageBoxButton.OK, isSilent);
        }

        /// <summary>
        /// Maps an element UUID to the ID of its content control through the task pane's registry
        /// of existing building blocks.
        /// </summary>
        protected override string GetElementDocumentID(string uuid) => _session.TaskPane.Janus.ExistingBuildingBlocksInDocument.GetIDofUUID(uuid);

        protected override void InsertInDocument(ITableElementNode newElement,
            ITableElementNode oldElement, string id, string templateName)
        {
            //Synchronize
            //We have to insert it before the same requirement that was there before, since the template of it changed
            ContentControl controlToSyncTo = ThisAddIn.GetContentControlByID(_session, id);

            // If the control is gone, the method returns with nothing changed and no
            // synchronization.
            if (controlToSyncTo == null)
                return;

            //Remove previous requirement in RTW
            _session.TaskPane.Janus.ExistingBuildingBlocksInDocument.RemoveRequirementFromWord(oldElement.Element.UUID);
            //we can change its UUID to match the new requirement
            controlToSyncTo.Tag = newElement.Element.UUID;

            //Since we need the key to be the same as it was we will update the Key here with UUID of new element
            _session.TaskPane.Janus.ExistingBuildingBlocksInDocument.AddNewBuildingBlock(newElement.Element, controlToSyncTo.ID);

            //This template is to identify if it is RichText or PlainText
            BuildingBlockTemplate template = Globals.Ribbons.InnoreqRibbon.GetTemplateByName(_session, templateName);

            // The template is resolved first so that the correct rich- or plain-text events are
            // attached to the reused control.
            ThisAddIn.AttachEventsToNewRequirements(_session, controlToSyncTo, oldElement, newElement, template);

            // Only child controls tagged with a cell of the new element are handled. Rich-text
            // cells are bound when their text differs from the placeholder, and null is passed in
            // place of a prepared XAML string.
            foreach (ContentControl childControl in controlToSyncTo.Range.ContentControls)
            {
                if (newElement.Element.CellExists(childControl.Tag))
                {
                    ITableCell newCell = (ITableCell)newElement.Element.GetCell(childControl.Tag);
                    if (newCell.Type == Shared.Enums.TYPE.RichText)
                    {
                        if (!childControl.Range.Text.Equals(childControl.PlaceholderText?.Value))
                        {
                            ThisAddIn.DataBindingFromWord(_session, newCell, newElement, null, childControl.PlaceholderText?.Value, childControl);
                        }
                    }
                }
            }

            // Runs last, so that validation and synchronization see the retagged control and the
            // bound cell values.
            ValidateTableElementNodeAndSynchronize(AppController, newElement);
        }

        /// <summary>
        /// Refreshes the task pane grid after synchronization.
        /// </summary>
        protected override void RefreshGrid() => _session.TaskPane.Janus.RefreshJanus(_session);
    }
}
