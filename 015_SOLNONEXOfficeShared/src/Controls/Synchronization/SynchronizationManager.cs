using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;

namespace SOLNONEX.Office.Shared.Controls.Synchronization{
	/// <summary>
	/// Synchronises the elements of a document with the repository, each by its action: the
	/// repository takes the document's values (new elements are created there first), or the
	/// document takes the repository's. The add-ins place the elements in their documents.
	/// </summary>
	public abstract class SynchronizationManager {
		/// <summary>Set by the add-ins while a synchronisation runs.</summary>
		public static bool IsSynchronizationInProgress { get; set; }

		protected Microsoft.Office.Interop.Excel.Worksheet _currentSheet;

		protected SynchronizationManager(IModel model, TableElementNodeList roots, IAppController appController, CustomXMLParts xmlParts) {
			Model = model;
			Roots = roots;
			AppController = appController ?? throw new ArgumentNullException(nameof(appController));
			XmlParts = xmlParts;
		}

		public IModel Model { get; private set; }
		public TableElementNodeList Roots { get; private set; }
		public IAppController AppController { get; private set; }
		public CustomXMLParts XmlParts { get; private set; }

		/// <summary>Records the document's state once elements have changed.</summary>
		public DocumentStatusRecorder DocRecorder { get; protected set; }

		/// <summary>
		/// Carries out the node's action. True when it was synchronised, false when it failed or
		/// is in conflict, null when there was nothing to do; message tells what happened.
		/// </summary>
		public bool? SynchronizeElement(ITableElementNode node, SyncronizationStatus status, int index, ref string message) {
			message = "";
			try {
				switch (node.SyncrAction) {
					case SyncronizationAction.None:
						return null;
					case SyncronizationAction.ReplaceLocaly:
						if (!IsElementInDocument(node.Element.UUID)) {
							message = Resources.SyncItemOnlyInDocNotInDoc;
							return false;
						}
						AppController.Syncronize(node, true);
						message = Resources.SyncItemUpdatedFromServer;
						break;
					default:
						if (status == SyncronizationStatus.BothChanged && node.SyncrAction != SyncronizationAction.ForceUpdate) {
							message = Resources.SyncItemConflictNotSolved;
							return false;
						}
						if (node.Status == SyncronizationStatus.IsNew) {
							if (!CreateInRepository(node, index)) {
								message = Resources.SyncNoTemplateAvailable;
								return false;
							}
						} else {
							AppController.Syncronize(node, false);
						}
						message = Resources.SyncItemUpdatedFromDoc;
						break;
				}
				node.Status = SyncronizationStatus.Synchronized;
				node.LastRepositoryStatus = SyncronizationStatus.Synchronized;
				node.SyncrAction = SyncronizationAction.None;
				DocRecorder?.RecordDocumentState();
				RefreshGrid();
				return true;
			} catch (Exception ex) {
				ApplicationLogManager.AddInError_Document(ex, false);
				message = Resources.SyncItemWithErrors + " " + ex.Message;
				return false;
			}
		}

		/// <summary>Carries out the node's action alone, as after the conflict editor.</summary>
		public static void ValidateTableElementNodeAndSynchronize(IAppController appController, ITableElementNode node) {
			if (node == null || node.SyncrAction == SyncronizationAction.None) { return; }
			appController.Syncronize(node, node.SyncrAction == SyncronizationAction.ReplaceLocaly);
			node.Status = SyncronizationStatus.Synchronized;
			node.SyncrAction = SyncronizationAction.None;
		}

		/// <summary>Creates an element that is only in the document in the repository, from the template it was placed with.</summary>
		private bool CreateInRepository(ITableElementNode node, int index) {
			ITableElementNode parent = node.Parent;
			if (parent == null || node.ElementStereotype == null) { return false; }
			var templates = GetCreationTemplates(parent.Element);
			if (!ValidateIfTemplatesAreGood(Model, templates, Resources.SyncWinBtnSync, parent.Element, true)) { return false; }
			List<string> info = GetElementInfo(node.Element.UUID);
			string stereotypeUuid = info != null && info.Count > 0 ? info[0] : node.ElementStereotype.Uuid;
			string templateName = info != null && info.Count > 1 ? info[1] : null;
			var template = templates.FirstOrDefault(t => t.Value == stereotypeUuid || t.Key == stereotypeUuid);
			if (template.Key == null) {
				DisplayMessage(Resources.SyncNoTemplateAvailable, true);
				return false;
			}

			int position = parent.Sons.IndexOf(node);
			ITableElementNode created = AppController.Insert(parent, template.Key, position < 0 ? index : position);
			foreach (var cell in node.Element.Cells) {
				if (created.Element.CellExists(cell.Key) && !created.Element.GetCell(cell.Key).IsReadOnly) {
					created.Element.GetCell(cell.Key).Value = cell.Value.Value;
				}
			}
			AppController.Syncronize(created, false);
			InsertInDocument(created, node, GetElementDocumentID(node.Element.UUID), templateName);
			parent.Sons.Remove(node);
			return true;
		}

		/// <summary>The stereotype UUID and template name the element was placed with, or null.</summary>
		protected abstract List<string> GetElementInfo(string uuid);

		protected abstract bool IsElementInDocument(string uuid);

		protected abstract List<KeyValuePair<string, string>> GetCreationTemplates(ITableElement element);

		protected abstract bool ValidateIfTemplatesAreGood(IModel model, List<KeyValuePair<string, string>> allTemplates, string titleText, ITableElement element, bool areMessagesSilenced);

		protected abstract void DisplayMessage(string message, bool isSilent);

		protected abstract string GetElementDocumentID(string uuid);

		/// <summary>Puts the element created in the repository where the document-only one stood.</summary>
		protected abstract void InsertInDocument(ITableElementNode newElement, ITableElementNode oldElement, string id, string templateName);

		protected abstract void RefreshGrid();
	}
}
