using RenmeNia.API.icw2elem;
using SOLNONEX.Office.ApplicationController.Classes;
using static SOLNONEX.Office.IR4W.UserControls.Settings;
using SOLNONEX.Office.IR4W.Windows;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Internationalization;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLNONEX.Office.IR4W.Utils
{
    /// <summary>
    /// This is class responsible for performing all the work when stereotypes has changed. It ensures that all associated building blocks has been updated and that the cached models is up to date.
    /// </summary>
    internal class StereotypesChangeHelper
    {
        #region properties

        /// <summary>
        /// Return a singelton instance of the class.
        /// </summary>
        public static StereotypesChangeHelper Instance
        {
            get { return Nested.Instance; }
        }

        #endregion properties

        #region private methods

        /// <summary>
        /// This method is used to compare the current with the new stereotype. If there are cell places changes the user
        /// will be notified that when proceeding all the current cell values for this stereotype will be removed.
        /// </summary>
        /// <param name="session">The session that holds the execution context of the method</param>
        /// <param name="model">The model that is associated to the session</param>
        /// <param name="currentStereotype">The current stereotype reference</param>
        /// <param name="newStereotype">The new stereotypes that has been check in from server</param>
        /// <param name="allowReload">Set to true if the user has requested to do changes</param>
        private void CompareStereotypes(PlugInClone session,
            SOLNONEX.Office.Shared.Interfaces.IModel model,
            SOLNONEX.Office.Shared.Interfaces.IStereotype currentStereotype,
            SOLNONEX.Office.Shared.Interfaces.IStereotype newStereotype,
            ref bool? allowReload)
        {
            // Names of cells present in the current stereotype but missing from the new one,
            // matched by cell key; only these and added cells trigger the reload prompt.
            List<string> removedCells = new List<string>();
            foreach (KeyValuePair<string, SOLNONEX.Office.Shared.Interfaces.ITableCell> currentCell in currentStereotype.Cells)
            {
                if (newStereotype.Cells.ContainsKey(currentCell.Key))
                {
                    var cell = currentCell.Value;
                    var newCell = newStereotype.Cells[currentCell.Key];
                    // A dropdown change counts only for enumeration cells with both value lists
                    // set. Equal counts plus every old value found in the new list means
                    // unchanged, so a reorder alone is not reported. The cached values are updated
                    // right away, without asking the user.
                    if (cell.PossibleValues != null && newCell.PossibleValues != null && (cell.Type == TYPE.Enumeration || cell.Type == TYPE.EnumerationMulti)
                        && (cell.PossibleValues.Count != newCell.PossibleValues.Count
                        || cell.PossibleValues.FirstOrDefault(p => !newCell.PossibleValues.Contains(p)) != null))
                    {
                        AddStereotypePossibleValuesChange(session, model, newStereotype, currentCell.Key);
                    }
                }
                else
                {
                    removedCells.Add(currentCell.Value.Name);
                }
            }

            List<string> addedCells = newStereotype.Cells.Where(p => !currentStereotype.Cells.ContainsKey(p.Key)).Select(p => p.Value.Name).ToList();
            // A null allowReload still asks the user, and a No leaves it null. Once a Yes sets
            // it to true, every later stereotype with added or removed cells prompts again.
            if (removedCells.Count + addedCells.Count == 0) { return; }

            string message = string.Format(Resources.StereotypeChangeMessage, newStereotype.Name) + Environment.NewLine;

            var removedCellsMessage = CellsListToMessageConverter(removedCells, Resources.StereotypeChangeMessageRemoved);
            var addedCellsMessage = CellsListToMessageConverter(addedCells, Resources.StereotypeChangeMessageAdded);
            // Any result other than Yes or No leaves allowReload unchanged and skips the ribbon
            // update.
            var messageBoxResult = WindowManager.ShowInformation(message + removedCellsMessage + addedCellsMessage + Resources.StereotypeChangeMessageQuestion, Resources.StereotypeChangeMessageTitle, System.Windows.MessageBoxButton.YesNo);
            switch (messageBoxResult)
            {
                case System.Windows.MessageBoxResult.Yes:
                    allowReload = true;
                    return;

                case System.Windows.MessageBoxResult.No:
                    // On No, allowReload keeps its value, so a Yes given for an earlier stereotype
                    // still applies to later ones.
                    Globals.Ribbons.InnoreqRibbon.ChangeValueOfRibbonControl(session, Globals.Ribbons.InnoreqRibbon.buttonRibbonSynchronizeRequirements.Id, null, null, false, null, null, Globals.Ribbons.InnoreqRibbon.buttonRibbonSynchronizeRequirements.GetType().ToString());
                    return;
            }
        }

        private string CellsListToMessageConverter(List<string> cells, string customMessage)
        {
            string messageList = "";
            if (cells.Count == 0)
            {
                return messageList;
            }
            foreach (var cellname in cells)
            {
                // Builds a list such as " 'A', 'B';" for cells A and B. The trailing comma is
                // trimmed and a semicolon closes the list.
                messageList += string.Format(" '{0}',", cellname);
            }
            messageList = messageList.TrimEnd(',');
            messageList += ";";
            return string.Format(customMessage, cells.Count) + messageList + Environment.NewLine;
        }

        #region StereotypesChangeDetection

        /// <summary>
        /// This method is used to determine if there has been
        /// stereotypes changes since last document opening. If there has
        /// been changes they will now be updated.
        /// </summary>
        /// <param name="session">The session that holds the execution context of the method</param>
        /// <param name="model">The model that is associated to the session</param>
        /// <returns>Returns true if there has been changes to stereotypes</returns>
        public bool? SearchForStereotypeChanges(PlugInClone session, SOLNONEX.Office.Shared.Interfaces.IModel model)
        {
            // Starts as null, and becomes true only when the user accepts a stereotype change
            // in CompareStereotypes.
            bool? result = null;
            try
            {
                List<SOLNONEX.Office.Shared.Interfaces.IStereotype> currentStereotypes = session.TaskPane.Settings.CachedModels[model].Stereotypes;
                var newStereotypes = session.ApplicationController.GetAllStereotypes(model);

                #region Only need to resolve existing stereotypes used in document

                // Returns null when either list is missing, before any comparison or addition is
                // made.
                if (currentStereotypes == null || newStereotypes == null)
                {
                    return null;
                }
                foreach (var currentStereotype in currentStereotypes)
                {
                    string stereotypeUuid = currentStereotype.Uuid;
                    // Stereotypes that no longer exist on the server are skipped, not removed.
                    var newStereotype = newStereotypes.FirstOrDefault(p => p.Uuid.Equals(stereotypeUuid));
                    if (newStereotype == null)
                    { continue; }
                    CompareStereotypes(session, model, currentStereotype, newStereotype, ref result);
                    // result is shared across iterations, so after one true every later matched
                    // stereotype has its templates updated too.
                    if (result == true)
                    {
                        // Now update all templates for that changed stereotype.
                        UpdateAllTemplatesForAStereotype(session, model, newStereotype);
                    }
                }
                #endregion Only need to resolve existing stereotypes used in document

                #region Resolve new added stereotypes

                List<SOLNONEX.Office.Shared.Interfaces.IStereotype> addedStereotypes = new List<SOLNONEX.Office.Shared.Interfaces.IStereotype>();
                foreach (SOLNONEX.Office.Shared.Interfaces.IStereotype element in newStereotypes)
                {
                    // The comparison uses the UUID of the underlying server stereotype, so both
                    // lists must hold StereotypeElement instances. Any other type makes the cast
                    // fail and the exception is logged below.
                    string uuid = ((ELUUIDAble)(element as SOLNONEX.Office.ApplicationController.Classes.StereotypeElement).GetMMStereotype).UUID;
                    if (currentStereotypes.Where(p => ((ELUUIDAble)(p as SOLNONEX.Office.ApplicationController.Classes.StereotypeElement).GetMMStereotype).UUID.Equals(uuid)).FirstOrDefault() == null)
                    {
                        addedStereotypes.Add(element);
                    }
                }

                // Stereotypes are only ever added to the cached list here, never removed.
                if (addedStereotypes.Count > 0)
                {
                    session.TaskPane.Settings.UpdateStereotypeList(session, model, addedStereotypes, false);
                }

                #endregion Resolve new added stereotypes
            }
            catch (Exception ex)
            {
                // Logs the error and returns whatever result was reached before the failure.
                ApplicationLogManager.AddInError_Document(ex, true);
                return result;
            }

            return result;
        }

        #endregion StereotypesChangeDetection

        #region StereotypesCellPossibleValuesChanges

        /// <summary>
        /// This method is used to update cell values for a cell that has changed possible values. New cells are collected from the stereotype list.
        /// </summary>
        /// <param name="session">The session that holds the execution context of the method</param>
        /// <param name="model">The model that is associated to the session</param>
        /// <param name="newStereotype">The new stereotype</param>
        /// <param name="identifier">The identifier of the cell</param>
        private void AddStereotypePossibleValuesChange(PlugInClone session, SOLNONEX.Office.Shared.Interfaces.IModel model, SOLNONEX.Office.Shared.Interfaces.IStereotype newStereotype, string identifier)
        {
            // Only root elements whose stereotype UUID matches the changed stereotype get the new
            // values.
            var elementsUsingTemplate = session.TaskPane.Settings.CachedModels[model].Roots.
                Where(p => p.ElementStereotype != null && p.ElementStereotype.Uuid.Equals(newStereotype.Uuid)).
                ToList();
            if (elementsUsingTemplate.Count == 0)
            {
                return;
            }
            // The same list instance is assigned to every element and to the cached stereotype, so
            // all of them share it.
            var newCellPossibleValues = newStereotype.Cells[identifier].PossibleValues;
            foreach (var element in elementsUsingTemplate)
            {
                try
                {
                    // The stereotype is reassigned even when the element lacks this cell. A
                    // failure on one element is logged and the rest still run.
                    if (element.Element.Cells.ContainsKey(identifier))
                    {
                        element.Element.Cells[identifier].PossibleValues = newCellPossibleValues;
                    }
                    element.ElementStereotype = newStereotype;
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.AddInError_Document(ex, false);
                }
            }

            // The cached stereotype is updated too, so later comparisons see the new values.
            var stereotype = session.TaskPane.Settings.CachedModels[model].Stereotypes.FirstOrDefault(p => p.Uuid.Equals(newStereotype.Uuid));
            if (stereotype != null && stereotype.Cells.ContainsKey(identifier))
            {
                stereotype.Cells[identifier].PossibleValues = newCellPossibleValues;
            }
        }

        #endregion StereotypesCellPossibleValuesChanges

        #region UpdateBuildingBlocks

        /// <summary>
        /// Get the associated gallery type given the stereotype cell type
        /// </summary>
        /// <param name="cellType">The stereotype cell type</param>
        /// <returns>The associated gallery type</returns>
        public WdContentControlType? GetAssociatedType(TYPE? cellType)
        {
            // A null cell type maps to a gallery, which is different from an unknown type, which
            // maps to null.
            if (cellType.HasValue)
            {
                switch (cellType.Value)
                {
                    case TYPE.Enumeration:
                    case TYPE.EnumerationMulti:
                        return WdContentControlType.wdContentControlComboBox;
                    case TYPE.Link:
                        return WdContentControlType.wdContentControlBuildingBlockGallery;
                    case TYPE.String:
                    case TYPE.Memo:
                        return WdContentControlType.wdContentControlRichText;
                    default:
                        return null;
                }
            }

            return WdContentControlType.wdContentControlBuildingBlockGallery;
        }

        /// <summary>
        /// This method is used when stereotypes has been changed. The method ensures that all associated building blocks
        /// for all stereotypes are updated with the latest inforamation.
        /// </summary>
        /// <param name="session">The session that holds the execution context of the method</param>
        /// <param name="model">The model that is associated to the session</param>
        public void UpdateAllTemplatesForAllStereotypes(PlugInClone session, SOLNONEX.Office.Shared.Interfaces.IModel model)
        {
            // The view is disabled only when screen updating was on, and the finally block
            // restores it under the same condition.
            bool screenUpdating = Globals.ThisAddIn.Application.ScreenUpdating;
            bool viewShowComments = false;
            try
            {
                if (screenUpdating)
                {
                    Globals.Ribbons.InnoreqRibbon.DisableDocumentView(session, out viewShowComments);
                }

                foreach (var stereotypeToChange in session.TaskPane.Settings.CachedModels[model].Stereotypes)
                {
                    UpdateAllTemplatesForAStereotype(session, model, stereotypeToChange);
                }
            }
            finally
            {
                if (screenUpdating)
                {
                    Globals.Ribbons.InnoreqRibbon.EnableDocumentView(session, viewShowComments);
                }
            }
        }

        /// <summary>
        /// This method is used to update all templates using the given stereotype.
        /// </summary>
        /// <param name="session">The session that holds the execution context of the method</param>
        /// <param name="model">The model that is associated to the session</param>
        /// <param name="stereotypeToChange">The stereotype that all templates will be updated from</param>
        private void UpdateAllTemplatesForAStereotype(PlugInClone session, SOLNONEX.Office.Shared.Interfaces.IModel model,
            SOLNONEX.Office.Shared.Interfaces.IStereotype stereotypeToChange)
        {
            // Save state of session.
            bool isBindingFromWord = session.TaskPane.IsBindingFromWord;
            bool isTemplateChanging = session.TaskPane.IsTemplateChanging;

            // These flags are raised during the update and restored in finally, even on early
            // return or exception.
            session.TaskPane.IsBindingFromWord = true;
            session.TaskPane.IsTemplateChanging = true;
            try
            {
                var cacheElement = session.TaskPane.Settings.CachedModels[model];
                // Only displayed elements that have an element and use this stereotype are
                // updated.
                var uuidsToUpdate = cacheElement.Roots.Where(
                    p => p.Element != null &&
                    p.IsDisplayed && p.ElementStereotype != null && p.ElementStereotype.Uuid.Equals(stereotypeToChange.Uuid)).Select(p => p.Element.UUID).ToList();
                if (uuidsToUpdate.Count == 0)
                {
                    return;
                }

                Dictionary<string, Dictionary<string, bool>> checkedBuildingBlocksCategories = new Dictionary<string, Dictionary<string, bool>>();
                foreach (var elementUuid in uuidsToUpdate)
                {
                    string bbIdentifier = session.TaskPane.Janus.ExistingBuildingBlocksInDocument.GetIDofUUID(elementUuid);
                    var cc = Globals.ThisAddIn.GetContentControlByID(session, bbIdentifier);
                    if (cc != null)
                    {
                        // A category already checked where every dropdown matched is skipped. If
                        // it has any mismatch, it is processed again.
                        if (checkedBuildingBlocksCategories.ContainsKey(cc.BuildingBlockCategory))
                        {
                            if ((from j in checkedBuildingBlocksCategories[cc.BuildingBlockCategory] where !j.Value select j).Count() == 0)
                            {
                                continue;
                            }
                        }
                        try
                        {
                            // The outer control is unlocked so inner controls can be edited. The
                            // finally block relocks it even if editing fails.
                            cc.LockContents = false;
                            foreach (ContentControl control in cc.Range.ContentControls)
                            {
                                // Inner controls tagged "URI" or without a tag are never touched.
                                if (!control.ID.Equals(cc.ID))
                                {
                                    string tag = control.Tag;
                                    if (!string.IsNullOrEmpty(tag) && !tag.Equals("URI"))
                                    {
                                        if (!control.LockContents)
                                        {
                                            // An unlocked control whose tag no longer maps to a
                                            // cell is deleted along with its contents.
                                            if (stereotypeToChange.GetCellIdentifier(tag) == null)
                                            {
                                                control.Delete(true);
                                                continue;
                                            }
                                            if (control.Type == GetAssociatedType(TYPE.Enumeration))
                                            {
                                                string cellIdentifier = stereotypeToChange.GetCellIdentifier(tag);
                                                var list = stereotypeToChange.Cells[cellIdentifier].PossibleValues;
                                                var stereotypeValue = stereotypeToChange.Cells[cellIdentifier].Value;
                                                var val = control.Range.Text;
                                                var node = cacheElement.Roots[elementUuid];
                                                // For elements with status ElementAtEnd, a current
                                                // text that is not among the allowed values is reset
                                                // to the stereotype's default value.
                                                if (node.Status == SyncronizationStatus.ElementAtEnd && !list.Contains(val))
                                                {
                                                    node.Element.GetCell(cellIdentifier).Value = stereotypeValue;
                                                }
                                                bool hasSameDropdown;
                                                // Dropdowns are compared once per category and tag,
                                                // and the cached outcome is reused for later
                                                // elements in the same category.
                                                if (!checkedBuildingBlocksCategories.ContainsKey(cc.BuildingBlockCategory) || (checkedBuildingBlocksCategories.ContainsKey(cc.BuildingBlockCategory) && !checkedBuildingBlocksCategories[cc.BuildingBlockCategory].ContainsKey(tag)))
                                                {
                                                    hasSameDropdown = list.Count == control.DropdownListEntries.Count;
                                                    if (hasSameDropdown)
                                                    {
                                                        foreach (ContentControlListEntry dropdown in control.DropdownListEntries)
                                                        {
                                                            if (!list.Contains(dropdown.Value))
                                                            {
                                                                hasSameDropdown = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    hasSameDropdown = checkedBuildingBlocksCategories[cc.BuildingBlockCategory][tag];
                                                }

                                                if (!hasSameDropdown)
                                                {
                                                    // The list is rebuilt in stereotype order, with
                                                    // indexes starting at 1.
                                                    control.DropdownListEntries.Clear();
                                                    int i = 1;
                                                    foreach (string key in list)
                                                    {
                                                        control.DropdownListEntries.Add(key, key, i++);
                                                    }
                                                }

                                                if (!checkedBuildingBlocksCategories.ContainsKey(cc.BuildingBlockCategory))
                                                {
                                                    checkedBuildingBlocksCategories.Add(cc.BuildingBlockCategory, new Dictionary<string, bool>());
                                                }

                                                if (!checkedBuildingBlocksCategories[cc.BuildingBlockCategory].ContainsKey(tag))
                                                {
                                                    checkedBuildingBlocksCategories[cc.BuildingBlockCategory].Add(tag, hasSameDropdown);
                                                }
                                            }
                                        }
                                        else if (tag.StartsWith("^"))
                                        {
                                            if (!tag.Equals("^URI") && stereotypeToChange.GetCellIdentifier(tag.Substring(1)) == null)
                                            {
                                                try
                                                {
                                                    control.LockContents = false;
                                                    control.Delete(true);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            cc.LockContents = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Document(ex, false);
                return;
            }
            finally
            {
                // Restore state.
                session.TaskPane.IsBindingFromWord = isBindingFromWord;
                session.TaskPane.IsTemplateChanging = isTemplateChanging;
            }
        }

        #endregion UpdateBuildingBlocks
        #endregion private methods

        private class Nested
        {
            internal static readonly StereotypesChangeHelper Instance = new StereotypesChangeHelper();

            static Nested()
            {
            }
        }
    }
}
