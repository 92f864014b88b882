/*
 * Adds the ribbon's synchronization commands to InnoreqRibbon: the synchronize button, the
 * whole-model SynchronizeAll pass, interactive conflict editing, login, and small tree and
 * content-control helpers. The button handler checks the session, turns off revision tracking and
 * shows a modal synchronization window, while SynchronizeAll reads each root's status and action
 * and asks WordSynchronizationManager to synchronize it. Roots that fail to synchronize are
 * gathered as conflicts, then passed one by one to EditConflictsFromSynchronization, whose answers
 * update the window model's detail list. Grid and tree binding stay suspended throughout, and view
 * state, cached-root order and stored templates are restored or rewritten at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SOLNONEX.Office.Editor;
using SOLNONEX.Office.IR4W.Thread;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.IR4W.Utils.WordModels;
using SOLNONEX.Office.IR4W.Windows;
using SOLNONEX.Office.JanusView.Controls;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;

namespace SOLNONEX.Office.IR4W
{
    public partial class InnoreqRibbon : RibbonBase
    {
        /// <summary>
        /// Asks the user how to handle one conflicted element and, on Yes, opens a ConflictEditor
        /// comparing the local and server versions. Returns Yes when the editor is accepted, No
        /// when it is declined, the question is answered No or the server element is missing,
        /// Cancel when the user cancels, and None when an exception occurred and a message was
        /// captured.
        /// </summary>
        private MessageBoxResult EditConflictsFromSynchronization(PlugInClone session, ITableElementNode element, out string syncMessage)
        {
            // These locals are written inside the lambda passed to ThreadExecutor.Execute and read
            // after it returns, so they carry the dialog outcome back out.
            MessageBoxResult dialogResult = MessageBoxResult.None;
            bool errorWhileSync = false;
            string outMessage = "";
            // Falls back to the element's StrName when no named-element cell exists, so the
            // question always has some name to show.
            string requirementName = element.Element.StrName;
            if (element.Element != null && element.Element.CellExists(KVattrToString.ElNamedElementName))
            {
                requirementName = element.Element.GetCell(KVattrToString.ElNamedElementName).Value;
            }

            ThreadExecutor.Execute(new Action(() =>
            {
                try
                {
                    // Clears the override cursor so the wait cursor is not shown over the dialogs;
                    // the finally block sets it back to Wait.
                    Mouse.OverrideCursor = null;
                    MessageBoxResult answer = WindowManager.ShowQuestion(
                        string.Format(Resources.MessageSyncConflict, requirementName),
                        Resources.MessageSyncConflictTitle,
                        MessageBoxButton.YesNoCancel);
                    switch (answer)
                    {
                        case MessageBoxResult.Yes:
                            dialogResult = MessageBoxResult.Yes;
                            break;
                        case MessageBoxResult.No:
                            dialogResult = MessageBoxResult.No;
                            outMessage = Resources.SyncDetailsStatusConflict;
                            // Returning here skips the editor, and the finally block still
                            // restores the wait cursor; No and Cancel both report the conflict
                            // status text as the sync message.
                            return;
                        case MessageBoxResult.Cancel:
                            outMessage = Resources.SyncDetailsStatusConflict;
                            dialogResult = MessageBoxResult.Cancel;
                            return;
                    }

                    if (element == null)
                    {
                        throw new ArgumentException(Resources.MessageSyncArgument, "rowData");
                    }

                    ITableElement localElement = element.Element;
                    ConflictEditor editor = new ConflictEditor();
                    CustomWindow window = new CustomWindow(editor, Resources.ConflictEditorTitle);
                    window.ResizeMode = ResizeMode.CanResize;
                    window.SizeToContent = SizeToContent.Manual;
                    window.MinWidth = 1000d;
                    window.MinHeight = 300d;

                    ITableElement serverElement;
                    // GetDiffCellStatus also returns the server copy through serverElement; a null
                    // dictionary is taken to mean there is nothing on the server to compare with.
                    Dictionary<string, bool> diffStatus = session.ApplicationController.GetDiffCellStatus(element.Element, out serverElement);
                    if (diffStatus != null)
                    {
                        // Raised when the user applies the edit: the edited values are copied into
                        // the local element, and the matching root is force-updated and marked
                        // Synchronized.
                        editor.ConflictEdited += (sender, e) =>
                        {
                            try
                            {
                                // IsInsertingRequirement is held true while the edited values are
                                // written and synchronized, and the finally block always sets it
                                // back to false.
                                session.TaskPane.IsInsertingRequirement = true;
                                if (e.Properties != null)
                                {
                                    foreach (KeyValuePair<string, string> property in e.Properties)
                                    {
                                        // e.Properties maps cell keys to their new values, and
                                        // each value overwrites the same cell of
                                        // originalLocalVersion.
                                        e.originalLocalVersion[property.Key].Value = property.Value;
                                    }
                                }

                                // Finds the cached root whose element equals the edited local
                                // version, so the change is synchronized through the node that is
                                // actually in the model.
                                ITableElementNode editedNode = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots
                                    .FirstOrDefault(p => p.Element.Equals(e.originalLocalVersion));
                                editedNode.SyncrAction = SyncronizationAction.ForceUpdate;
                                SynchronizationManager.ValidateTableElementNodeAndSynchronize(session.ApplicationController, editedNode);
                                editedNode.LastRepositoryStatus = SyncronizationStatus.Synchronized;
                            }
                            catch (Exception editException)
                            {
                                // A failure here sets errorWhileSync with the exception message,
                                // so the method returns None even though the dialog may then close
                                // normally.
                                outMessage = editException.Message;
                                dialogResult = MessageBoxResult.None;
                                errorWhileSync = true;
                                ApplicationLogManager.AddInError_TaskPane("Edit conflict", editException, false);
                            }
                            finally
                            {
                                if (session != null && session.TaskPane != null)
                                {
                                    session.TaskPane.IsInsertingRequirement = false;
                                }
                            }
                        };
                        editor.DisplayTableCell(localElement, serverElement, diffStatus);
                        // The editor starts from the action already chosen for this element in the
                        // synchronization window.
                        editor.SyncAction = element.SyncrAction;
                        window.ShowDialog();

                        // The editor's parent is the CustomWindow shown above, and a null
                        // DialogResult counts as false, giving No.
                        if ((editor.Parent as Window).DialogResult.GetValueOrDefault())
                        {
                            dialogResult = MessageBoxResult.Yes;
                        }
                        else
                        {
                            dialogResult = MessageBoxResult.No;
                        }
                    }
                    else
                    {
                        WindowManager.ShowInformation(Resources.MessageMissingElement, Resources.MessageSyncConflictTitle, MessageBoxButton.OK);
                        dialogResult = MessageBoxResult.No;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.AddInError_Ribbon(ex, false);
                    dialogResult = MessageBoxResult.None;
                    outMessage = ex.Message;
                    errorWhileSync = true;
                }
                finally
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                }
            }));

            syncMessage = outMessage;
            // None is returned only when an error occurred and left a non-empty message; otherwise
            // the dialog outcome stands.
            if (errorWhileSync && !string.IsNullOrEmpty(outMessage))
            {
                return MessageBoxResult.None;
            }
            return dialogResult;
        }

        /// <summary>
        /// Returns, from the flat roots list, every node after node up to and including the deepest
        /// last descendant of its parent. The slice is correct only when roots lists each subtree
        /// contiguously in depth-first order. Example: node at index 3, parent's deepest last
        /// descendant at index 7 gives Skip(4).Take(4), that is indices 4 to 7.
        /// </summary>
        private List<ITableElementNode> GetAllBrothersAndTheirChilds(TableElementNodeList roots, ITableElementNode node)
        {
            // Top-level nodes and nodes that are their parent's last son have no following
            // brothers, so they fall through to the empty list.
            if (node.Parent != null && node.Parent.Sons.IndexOf(node) != node.Parent.Sons.Count - 1)
            {
                int nodeIndex = roots.IndexOf(node);
                ITableElementNode lastDescendant = null;
                // Starts at the parent and follows the last son at each level; the loop ends on
                // the node with no sons, which is the last entry of the parent's subtree.
                for (ITableElementNode current = node.Parent; current != null; current = current.Sons.LastOrDefault())
                {
                    lastDescendant = current;
                }

                if (lastDescendant != null)
                {
                    int lastIndex = roots.IndexOf(lastDescendant);
                    return roots.Skip(nodeIndex + 1).Take(lastIndex - nodeIndex).ToList();
                }
            }
            return new List<ITableElementNode>();
        }

        /// <summary>
        /// Re-reads the status of every node after node within the same parent and sets its action.
        /// Entries of syncStatus share their index with roots, so the list is changed in place for
        /// the caller's later iterations.
        /// </summary>
        private void UpdateTheStatusOfTheBrothers(PlugInClone session, TableElementNodeList roots, ITableElementNode node, List<SyncronizationStatus> syncStatus, SyncronizationAction? automaticAction)
        {
            foreach (ITableElementNode brother in GetAllBrothersAndTheirChilds(roots, node))
            {
                // Elements still marked IsNew are left alone, keeping both their status and their
                // action.
                if (brother.Status == SyncronizationStatus.IsNew)
                {
                    continue;
                }

                int index = roots.IndexOf(brother);
                syncStatus[index] = session.ApplicationController.GetStatus(brother, session.TaskPane.Janus.LoggedInModel);
                if (automaticAction.HasValue)
                {
                    // An automatic action of None means each brother gets the default for its new
                    // status; any other automatic action is applied to every brother as it stands.
                    if (automaticAction == SyncronizationAction.None)
                    {
                        SyncronizationAction? defaultAction = GetDefaultActionForElement(syncStatus[index]);
                        if (defaultAction.HasValue)
                        {
                            brother.SyncrAction = defaultAction.Value;
                        }
                    }
                    else
                    {
                        brother.SyncrAction = automaticAction.Value;
                    }
                }
                else if (syncStatus[index] == SyncronizationStatus.OutgoingChanges && brother.SyncrAction == SyncronizationAction.None)
                {
                    brother.SyncrAction = SyncronizationAction.ReplaceInModel;
                }
            }
        }

        /// <summary>
        /// Synchronizes every cached root of the logged-in model, records each result in the window
        /// model, then resolves conflicts and restores the views. The result argument is checked
        /// only for whether it has a value; when it is null, any root with an action also triggers
        /// a re-read of its brothers.
        /// </summary>
        public void SynchronizeAll(PlugInClone session, SynchronizeWindowModel model, TableElementNodeList roots, bool? result)
        {
            WordSynchronizationManager synchronizationManager = new WordSynchronizationManager(
                session,
                session.TaskPane.Janus.LoggedInModel,
                roots,
                Globals.ThisAddIn.Application.ActiveDocument.CustomXMLParts,
                session.TaskPane.Settings.item_CellValueChanged);
            // The recorded grid and tree states are restored on both exit paths after the data has
            // been refreshed.
            StateRecorder gridState = new StateRecorder(session.TaskPane.Janus.gridView);
            StateRecorder treeState = new StateRecorder(session.TaskPane.Janus.treeView);
            session.TaskPane.Janus.StartLoading(session, false);

            // Picks the first entry of VisibleItems whose value is true; a default pair has Value
            // false, so nothing is selected when no item is visible.
            KeyValuePair<string, bool> firstElementUUID = session.TaskPane.Settings.VisibleItems.FirstOrDefault(p => p.Value);
            if (firstElementUUID.Value)
            {
                // Selecting in the tree must run on the tree's dispatcher thread, so the call is
                // marshalled through Invoke when the current thread has no access.
                if (!session.TaskPane.Janus.tabTree.Dispatcher.CheckAccess())
                {
                    session.TaskPane.Janus.tabTree.Dispatcher.Invoke(new Action(() =>
                    {
                        session.TaskPane.Janus.SelectInTreeRowWithUUID(session.TaskPane, firstElementUUID.Key);
                    }));
                }
                else
                {
                    session.TaskPane.Janus.SelectInTreeRowWithUUID(session.TaskPane, firstElementUUID.Key);
                }
            }

            // Binding stays suspended while roots are synchronized and reordered, and is resumed
            // on both the early-return path and in the finally block below.
            session.TaskPane.Janus.treeView.SuspendGridBinding();
            session.TaskPane.Janus.gridView.SuspendGridBinding();

            List<ITableElementNode> conflicts = new List<ITableElementNode>();
            List<SyncronizationStatus> statuses = null;
            SyncronizationAction? automaticAction = null;
            try
            {
                foreach (ITableElementNode node in roots)
                {
                    // Every root is flagged to take data from the server before the statuses are
                    // fetched.
                    node.UpdateFromServer = true;
                }
                GetStatus(session, false);
                // statuses holds one status per root at the same index; it stays null if anything
                // in this block throws, which triggers the early return below.
                statuses = UpdateActionForAllRequirements(session, model, roots);
                automaticAction = model.GetSynchronizationAction;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, true);
            }

            if (statuses == null)
            {
                session.TaskPane.Janus.treeView.ResumeGridBinding(session.ApplicationController);
                session.TaskPane.Janus.gridView.ResumeGridBinding(session.ApplicationController);
                session.TaskPane.Janus.RefreshJanus(session);
                gridState.RestoreState();
                treeState.RestoreState();
                session.TaskPane.Janus.StopLoading(session);
                return;
            }

            // When every root is already Synchronized, nothing is synchronized and no conflicts
            // are handled, but the reordering and template steps still run.
            if (statuses.Any(p => p != SyncronizationStatus.Synchronized))
            {
                for (int i = 0; i < roots.Count; i++)
                {
                    // Roots deleted from the server are skipped, so they get no detail entry and
                    // cannot become conflicts.
                    if (roots[i].DeletedFromServer)
                    {
                        continue;
                    }

                    SyncronizationStatus status = statuses[i];
                    SyncronizationAction action = roots[i].SyncrAction;
                    string message = "";
                    // SynchronizeElement returns true, false or null, and may set message, which
                    // is later shown in the details list.
                    bool? synchronized = synchronizationManager.SynchronizeElement(roots[i], statuses[i], i, ref message);

                    // Brothers are re-evaluated when a new element was synchronized, since its
                    // insertion can change the status of the nodes after it.
                    if (status == SyncronizationStatus.IsNew && synchronized.GetValueOrDefault() || !result.HasValue && action != SyncronizationAction.None)
                    {
                        UpdateTheStatusOfTheBrothers(session, roots, roots[i], statuses, automaticAction);
                    }

                    // A failed synchronization of a changed element with an action becomes a
                    // conflict: its status is shown as BothChanged, it is added once per UUID, and
                    // synchronized is cleared so the detail entry is reported without a result.
                    if (synchronized == false && status != SyncronizationStatus.Synchronized && action != SyncronizationAction.None)
                    {
                        status = SyncronizationStatus.BothChanged;
                        if (!conflicts.Any(p => p.Element.UUID.Equals(roots[i].Element.UUID)))
                        {
                            conflicts.Add(roots[i]);
                        }
                        synchronized = null;
                    }

                    // Only elements that were acted on and whose status is neither Synchronized
                    // nor Unknown get a row in the synchronization details.
                    if (status != SyncronizationStatus.Synchronized && status != SyncronizationStatus.Unknown && action != SyncronizationAction.None)
                    {
                        string uuid = roots[i].Element.UUID;
                        string elementName = null;
                        if (roots[uuid].Element.CellExists(KVattrToString.ElNamedElementName))
                        {
                            elementName = roots[uuid].Element.GetCell(KVattrToString.ElNamedElementName).Value;
                            // An empty name cell is replaced by the placeholder text, while a
                            // missing cell leaves elementName null.
                            if (string.IsNullOrEmpty(elementName))
                            {
                                elementName = Resources.NewReqNoNameParent;
                            }
                        }

                        string requirementId = null;
                        if (roots[uuid].Element.CellExists(KVattrToString.ReqId))
                        {
                            requirementId = roots[uuid].Element.GetCell(KVattrToString.ReqId).Value;
                        }

                        model.AddElementToSynchronizationDetails(status, action, elementName, requirementId, uuid, message, synchronized.HasValue, roots[uuid].Element.StrDisplayBitmap);
                    }
                }

                // Conflicts are resolved in the order they were found; the answer decides how the
                // detail row of each is updated.
                foreach (ITableElementNode conflict in conflicts)
                {
                    string conflictMessage = "";
                    MessageBoxResult answer = EditConflictsFromSynchronization(session, conflict, out conflictMessage);
                    string requirementId = null;
                    string elementName = null;
                    if (conflict.Element != null)
                    {
                        if (conflict.Element.CellExists(KVattrToString.ReqId))
                        {
                            requirementId = conflict.Element.GetCell(KVattrToString.ReqId).Value;
                        }
                        if (conflict.Element.CellExists(KVattrToString.ElNamedElementName))
                        {
                            elementName = conflict.Element.GetCell(KVattrToString.ElNamedElementName).Value;
                        }
                    }

                    // Cancel stops the loop, so any remaining conflicts keep their BothChanged row
                    // unchanged.
                    if (answer == MessageBoxResult.Cancel)
                    {
                        break;
                    }

                    if (answer == MessageBoxResult.Yes)
                    {
                        model.DetailsSolveConflict(conflict.Element.UUID, elementName, requirementId);
                    }
                    else if (answer == MessageBoxResult.None)
                    {
                        model.UpdateConflictedElementSyncMessage(conflict.Element.UUID, elementName, requirementId, conflictMessage);
                    }
                }
            }

            try
            {
                // Reorders the cached roots so their order follows
                // DocumentStatusRecorder.OrderedUuid, with each position mapped to index position
                // plus one. Example: the UUID at position 0 is moved to index 1 and the one at
                // position 2 to index 3, while index 0 is never a target.
                TableElementNodeList cachedRoots = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots;
                List<string> orderedUuids = DocumentStatusRecorder.OrderedUuid(cachedRoots);
                for (int position = 0; position < orderedUuids.Count; position++)
                {
                    ITableElementNode node = cachedRoots[orderedUuids[position]];
                    // Unsupported or missing nodes are not moved, and positions whose target index
                    // would pass the end of the list are skipped.
                    if (node != null && node.IsElementSupported && position + 1 < cachedRoots.Count)
                    {
                        int currentIndex = cachedRoots.IndexOf(node as TableElementNode);
                        if (currentIndex != position + 1)
                        {
                            cachedRoots.Move(currentIndex, position + 1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, true);
            }
            finally
            {
                session.TaskPane.Janus.treeView.ResumeGridBinding(session.ApplicationController);
                session.TaskPane.Janus.gridView.ResumeGridBinding(session.ApplicationController);
                // Deleted flags are cleared before the refresh, so the refreshed views no longer
                // see them.
                ResetDeletedFlagInRoots(session);
                session.TaskPane.Janus.RefreshJanus(session);
                gridState.RestoreState();
                treeState.RestoreState();
            }

            try
            {
                // Templates are stored again from the document's content controls after
                // synchronization; a failure here is only logged, and loading always stops in the
                // finally block.
                Dictionary<string, Word.ContentControl> contentControls = GetAllContentControls(session, session.TaskPane.Janus.LoggedInModel);
                _StoreAllTemplateForModel(session, session.TaskPane.Janus.LoggedInModel, contentControls, true);
                Globals.ThisAddIn.UpdateTemplates(session, contentControls);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_Ribbon(ex, false);
            }
            finally
            {
                session.TaskPane.Janus.StopLoading(session);
            }
        }

        /// <summary>
        /// Handles the synchronize button: checks that the operation is allowed, leaves any field
        /// the selection is in, disables the document view and turns off track changes for the time
        /// the modal synchronization window is open.
        /// </summary>
        private void buttonRibbonSynchronizeRequirements_Click(object sender, RibbonControlEventArgs e)
        {
            string documentUuid = Globals.ThisAddIn.GetUUIDOfDocument();
            PlugInClone session = DocumentSessionManager.Instance.SessionGet(documentUuid);
            if (!VerifyIfOperationIsAllowed(session))
            {
                return;
            }

            VerifyIfInsideFieldAndExit(session, Globals.ThisAddIn.Application.Selection.Range, false);
            bool documentViewState;
            DisableDocumentView(session, out documentViewState);
            // IsReArrangeOfDocument is set to true only while TrackRevisions is read, then set
            // back to its earlier value; the value read is what the finally block restores.
            bool wasReArrangeOfDocument = session.TaskPane.IsReArrangeOfDocument;
            session.TaskPane.IsReArrangeOfDocument = true;
            bool trackRevisions = session.DocumentAttached.TrackRevisions;
            session.TaskPane.IsReArrangeOfDocument = wasReArrangeOfDocument;
            try
            {
                IModel loggedInModel = session.TaskPane.Janus.LoggedInModel;
                // Login is validated before the cached roots are read, so an exception here
                // reaches the catch block that checks for server errors.
                session.ApplicationController.ValidateModelLogin(loggedInModel);
                session.TaskPane.IsSelectingEntireRequirement = false;
                TableElementNodeList roots = session.TaskPane.Settings.CachedModels[loggedInModel].Roots;
                if (roots.Count == 0)
                {
                    WindowManager.ShowInformation(Resources.OtherMessageNoRequirementsInRoots, Resources.MessageTitleSynchronization, MessageBoxButton.OK);
                    return;
                }

                // Synchronization is refused while the current model has active revisions, and the
                // user is warned instead.
                if (SearchForActiveRevisionInCurrentModel(session, loggedInModel))
                {
                    WindowManager.ShowWarning(Resources.SyncWinRevisionsFound, Resources.SyncWinBtnSync, MessageBoxButton.OK, false);
                    return;
                }

                ChangeStateOfTrackChanges(session, false);
                SynchronizationWindowWordModel windowModel = new SynchronizationWindowWordModel(session, roots);
                SyncronizeWindow synchronizeView = new SyncronizeWindow { DataContext = windowModel };
                CustomWindow window = new CustomWindow(synchronizeView, Resources.SyncWinBtnSync) { Topmost = false, ShowInTaskbar = true };
                // The window model keeps a reference to its own window through CustomParent.
                windowModel.CustomParent = window;
                window.ShowDialog();

                bool wasInsertingRequirement = session.TaskPane.IsInsertingRequirement;
                try
                {
                    // Leaving the field after the window closes runs with IsInsertingRequirement
                    // true, and the earlier value is put back even if this throws.
                    session.TaskPane.IsInsertingRequirement = true;
                    VerifyIfInsideFieldAndExit(session, Globals.ThisAddIn.Application.Selection.Range, false);
                }
                finally
                {
                    session.TaskPane.IsInsertingRequirement = wasInsertingRequirement;
                }
            }
            catch (Exception ex)
            {
                EnableDocumentView(session, documentViewState);
                ChangeStateOfTrackChanges(session, trackRevisions);
                // Errors that CheckForServerError reports as handled are not logged again here.
                if (!CheckForServerError(session, ex))
                {
                    ApplicationLogManager.AddInError_Ribbon(ex, true);
                }
            }
            finally
            {
                // The view and track-changes state are restored here on every path, including the
                // early returns above.
                EnableDocumentView(session, documentViewState);
                ChangeStateOfTrackChanges(session, trackRevisions);
            }
        }

        /// <summary>
        /// Returns the sons of nodeParent sorted by the value of their ReqIndexHierarchy cell,
        /// using CompareStrNumber as the ordering.
        /// </summary>
        private List<ITableElementNode> OrderChildsByStrNr(ITableElementNode nodeParent)
        {
            List<KeyValuePair<string, ITableElementNode>> children = new List<KeyValuePair<string, ITableElementNode>>();
            foreach (ITableElementNode son in nodeParent.Sons)
            {
                children.Add(new KeyValuePair<string, ITableElementNode>(son.Element.GetCell(KVattrToString.ReqIndexHierarchy).Value, son));
            }
            children.Sort(CompareStrNumber);
            return children.Select(p => p.Value).ToList();
        }

        /// <summary>
        /// Compares the dot-separated parts numerically when both parts are numbers, so "1.2" sorts
        /// before "1.10". Other parts use string.Compare.
        /// </summary>
        private static int CompareStrNumber(KeyValuePair<string, ITableElementNode> first, KeyValuePair<string, ITableElementNode> second)
        {
            // A null key is treated as an empty string, which splits into one empty part that
            // compares as text.
            string[] firstParts = (first.Key ?? "").Split('.');
            string[] secondParts = (second.Key ?? "").Split('.');
            for (int i = 0; i < Math.Min(firstParts.Length, secondParts.Length); i++)
            {
                int firstNumber, secondNumber;
                // The second TryParse runs only when the first succeeds, so secondNumber is read
                // only when both parts parsed.
                int result = int.TryParse(firstParts[i], out firstNumber) && int.TryParse(secondParts[i], out secondNumber)
                    ? firstNumber.CompareTo(secondNumber)
                    : string.Compare(firstParts[i], secondParts[i]);
                if (result != 0)
                {
                    return result;
                }
            }
            // When all shared parts are equal, the shorter key sorts first, so "1.2" comes before
            // "1.2.1".
            return firstParts.Length.CompareTo(secondParts.Length);
        }

        /// <summary>
        /// Shows the existing panel for the active document, but only after
        /// IsAddinConnectedToInnovator reports the add-in connected.
        /// </summary>
        private void buttonRibbonLogin_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsAddinConnectedToInnovator())
            {
                return;
            }
            string documentUuid = Globals.ThisAddIn.GetUUIDOfDocument();
            DocumentSessionManager.Instance.DisplayeExistingPanel(documentUuid);
        }

        /// <summary>
        /// Returns false only when the add-in is not connected and cannot connect; otherwise it
        /// connects for the active document and returns true.
        /// </summary>
        private bool IsAddinConnectedToInnovator()
        {
            // The template combo box text is read before connecting and written back afterwards,
            // so the text shown after the call is the one read here.
            string templateText = comboBoxRibbonNewReqTemplate.Text;
            if (!DocumentSessionManager.Instance.IsAddInConnected && !DocumentSessionManager.Instance.CanConnectAddin())
            {
                return false;
            }
            string documentUuid = Globals.ThisAddIn.GetUUIDOfDocument(Globals.ThisAddIn.Application.ActiveDocument, true);
            DocumentSessionManager.Instance.ConnectAddIn(documentUuid);
            comboBoxRibbonNewReqTemplate.Text = templateText;
            return true;
        }

        /// <summary>
        /// Returns the ID of the anchor content control at the range, or null when there is none or
        /// an error occurred. With no control inside the range its parent control is checked, with
        /// exactly one the inner control is checked, and with more than one the result is null.
        /// </summary>
        private string IsAnchorInsertion(PlugInClone session, Word.Range range)
        {
            try
            {
                if (range.ContentControls.Count == 0)
                {
                    if (range.ParentContentControl == null)
                    {
                        return null;
                    }
                    string parentId = range.ParentContentControl.ID;
                    // A control counts as an anchor only when its ID is in the Janus AnchorList.
                    if (session.TaskPane.Janus.AnchorList.Contains(parentId))
                    {
                        return parentId;
                    }
                    return null;
                }

                if (range.ContentControls.Count == 1)
                {
                    IEnumerator enumerator = range.ContentControls.GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        string controlId = (enumerator.Current as Word.ContentControl).ID;
                        if (session.TaskPane.Janus.AnchorList.Contains(controlId))
                        {
                            return controlId;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // Any failure while reading the content controls is logged without being shown,
                // and the range is treated as not being an anchor.
                ApplicationLogManager.AddInError_Ribbon(ex, false);
                return null;
            }
        }
    }
}
