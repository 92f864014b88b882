/*
 * Ribbon handlers and helpers for a Word add-in. Each handler looks up the current document's
 * session through DocumentSessionManager, keyed by the document UUID. The handlers open the column
 * settings dialog, show the task pane, save or end the editing of a building block template,
 * convert offline elements under an anchor, and move building blocks under their anchors.
 * RearrangeDocument saves the clipboard and restores it at the end. It gives each building block
 * an anchor through SortSons and orders them by tree position through SortUUIDs. It then cuts each
 * block and pastes it after its anchor, and GetCorrectInsertionRange, RemoveNewlineAfterPaste and
 * AddNewlineBeforeRangeStart correct the paste point and paragraph marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using WordTools = Microsoft.Office.Interop.Word;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.IR4W.Windows;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.Internationalization;
using RenmeNia.API.icw2elem;

namespace SOLNONEX.Office.IR4W
{
	public partial class InnoreqRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
	{
		/// <summary>
		/// Opens the column definition dialog. When a model with a ModelType other than None is
		/// logged in, default column values come from the cached model's labels, and on OK each
		/// checked box's visibility is applied to both the tree view and the grid view. Otherwise
		/// the offline path calls MakeAvailableForOffline before and after the dialog. Any
		/// exception is logged with the flag set to true.
		/// </summary>
		private void buttonRibbonEinstellungen_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
	        try
	        {
				if (!IsAddinConnectedToInnovator())
				{
					return;
				}

				var uuidOfDocument = Globals.ThisAddIn.GetUUIDOfDocument();
				var actSession = DocumentSessionManager.Instance.SessionGet(uuidOfDocument);

				// A session that fails this check stops the handler before any of its task pane
				// members are used.
				if (!VerifyIfOperationIsAllowed(actSession))
				{
					return;
				}

				if (actSession.TaskPane.Janus.LoggedInModel != null && actSession.TaskPane.Janus.LoggedInModel.ModelType != ModelType.None)
				{
					actSession.TaskPane.Settings.ColumnsDefined.InitializeDefaultValues(actSession, actSession.TaskPane.Settings.CachedModels[actSession.TaskPane.Janus.LoggedInModel].Roots.Labels);
					CustomWindow customWindow = new CustomWindow(actSession.TaskPane.Settings.ColumnsDefined, Resources.ColumnsDefineSettings);
					bool? dialogResult = customWindow.ShowDialog();

					// The session is saved before the result is checked, so it is saved even when
					// the dialog is cancelled.
					SessionSave(uuidOfDocument);
					if (dialogResult == true)
					{
						// Keys name columns and values are the visibility flags; both views get
						// the same flag so they stay in step.
						foreach (var item in actSession.TaskPane.Settings.ColumnsDefined.CheckedBoxes)
						{
							actSession.TaskPane.Janus.treeView.SetColVisibility(item.Key, item.Value);
							actSession.TaskPane.Janus.gridView.SetColVisibility(item.Key, item.Value);
						}
					}
				}
				else
				{
					actSession.TaskPane.Settings.ColumnsDefined.MakeAvailableForOffline();
					CustomWindow customWindow = new CustomWindow(actSession.TaskPane.Settings.ColumnsDefined, Resources.ColumnsDefineSettings);
					customWindow.ShowDialog();
					actSession.TaskPane.Settings.ColumnsDefined.MakeAvailableForOffline();
				}
			}
	        catch (Exception except)
	        {
				ApplicationLogManager.AddInError_Ribbon(except, true);
	        }
        }

        /// <summary>
        /// Falls back to the login handler when there is no session or no task pane yet; otherwise
        /// it only makes a hidden pane visible.
        /// </summary>
        private void groupModell_DialogLauncherClick(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
	        var uuidOfDocument = Globals.ThisAddIn.GetUUIDOfDocument();
	        var actSession = DocumentSessionManager.Instance.SessionGet(uuidOfDocument);
	        if (actSession == null || actSession.TaskPane.Pane == null)
	        {
		        buttonRibbonLogin_Click(sender, e);
	        }
	        else
	        {
		        if(!actSession.TaskPane.Pane.Visible)
			        actSession.TaskPane.Pane.Visible = true;
	        }
        }

        /// <summary>
        /// Saves the template being edited. BuildingBlockCategory has the form
        /// "stereotypeUuid&gt;templateName", e.g. "abc&gt;Spec" splits into "abc" and "Spec"; a
        /// category without '&gt;' makes Substring(0, -1) throw. An existing block with the chosen
        /// name is updated on the server, otherwise a new block is saved. Returns false when the
        /// user declines, the update fails or the save fails, and true otherwise.
        /// </summary>
        public bool SaveEditedTemplate(PlugInClone session)
        {
	        string category = session.TaskPane.CreateBuildingBlock.EditedTemplate.BuildingBlockCategory;
	        IStereotype stereotype = null;
	        // WPF controls may only be read on their dispatcher thread, so off that thread the
	        // read is marshalled with Dispatcher.Invoke.
	        if (!session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.Dispatcher.CheckAccess())
	        {
		        session.TaskPane.CreateBuildingBlock.listViewValueFields.Dispatcher.Invoke(() =>
		        {
			        stereotype = session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.SelectedItem as IStereotype;
		        });
	        }
	        else
	        {
		        stereotype = session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.SelectedItem as IStereotype;
	        }

	        string templateName = null;
	        string oldTemplateName = category.Substring(0, category.IndexOf(">"));
			string oldTemplateName2 = category.Substring(category.IndexOf(">") + 1);
	        if (!session.TaskPane.CreateBuildingBlock.textBoxName.Dispatcher.CheckAccess())
			{
		        session.TaskPane.CreateBuildingBlock.textBoxName.Dispatcher.Invoke(() =>
		        {
			        templateName = session.TaskPane.CreateBuildingBlock.textBoxName.Text;
		        });
	        }
	        else
	        {
		        templateName = session.TaskPane.CreateBuildingBlock.textBoxName.Text;
	        }
	        string newTemplateName = category.Substring(category.IndexOf(">") + 1);
	        // An empty name box keeps the current name, the part after '>'.
	        if (string.IsNullOrEmpty(templateName))
	        {
		        templateName = newTemplateName;
	        }
	        IBuildingBlock existringBuildingBlock = session.ApplicationController.GetSpecificBuildingBlock(stereotype, session.TaskPane.Janus.LoggedInModel, templateName, K_OFFICE.K_WORD);
	        if (existringBuildingBlock != null)
			{
				// The name differs from the one being edited, so saving would overwrite another
				// existing template; answering No ends edit mode and returns false without saving.
				if (!oldTemplateName2.Equals(templateName))
		        {
			        if (WindowManager.ShowQuestion(
				            Resources.OtherMessageUpdateAnotherTemplate,
				            Resources.MessageTitleUpdateBBTs, MessageBoxButton.YesNo) == MessageBoxResult.No)
			        {
				        Globals.ThisAddIn.EndEditModeRibbonRefresh(session);
						EndEditingTemplate(session);
				        return false;
			        }
				}

				// The category is rewritten to the selected stereotype and the final name before
				// the server update.
				session.TaskPane.CreateBuildingBlock.EditedTemplate.BuildingBlockCategory = stereotype.Uuid + ">" + templateName;

				if (!session.TaskPane.CreateBuildingBlock.UpdateTemplateOnServer(session, existringBuildingBlock, templateName))
					return false;
			}
			else
			{
				if(session.TaskPane.CreateBuildingBlock.SaveBuildingBlock(session, session.TaskPane.CreateBuildingBlock.EditedTemplateRange, templateName))
				{
					var selectedTemplate = Globals.Ribbons.InnoreqRibbon.GetTemplate(session, templateName, stereotype.Uuid);

					// A Tag of "otherModel" ends editing by re-inserting the requirement through
					// EndEditingTemplate; otherwise every requirement using the old name is
					// switched to the newly fetched template and edit mode is cleared here.
					if(session.TaskPane.CreateBuildingBlock.EditedTemplate.Tag != null &&
					   session.TaskPane.CreateBuildingBlock.EditedTemplate.Tag.Equals("otherModel"))
					{
						Globals.Ribbons.InnoreqRibbon.EndEditingTemplate(session);
					}
                    else
                    {
                        session.TaskPane.CreateBuildingBlock.ChangeAllTemplatesOfRequirements(session, newTemplateName, selectedTemplate);

                        session.TaskPane.CreateBuildingBlock.EditedTemplateAssign(null);

                        session.TaskPane.CreateBuildingBlock.IsEditingMode = false;
                    }
                }
				else
				{
					// A failed save rolls the editing UI back instead of leaving the template half
					// edited.
					CancelAutoUpdate(session);

					return false;
				}
			}

	        return true;
        }

        /// <summary>
        /// Restores the state from before editing: it relocks the content controls, removes the
        /// first character of the title, clears the edited template, shows the add tab again and
        /// resets the creation fields and stereotype selection. An empty title makes Substring(1)
        /// throw, which is logged and gives false.
        /// </summary>
        private bool CancelAutoUpdate(PlugInClone session)
        {
	        try
	        {
		        SetLockContentControls(session, session.TaskPane.CreateBuildingBlock.EditedTemplate.Range,session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.SelectedItem as IStereotype);

				session.TaskPane.CreateBuildingBlock.EditedTemplate.Title = session.TaskPane.CreateBuildingBlock.EditedTemplate.Title.Substring(1);
		        session.TaskPane.CreateBuildingBlock.EditedTemplate.LockContents = true;
				session.TaskPane.CreateBuildingBlock.EditedTemplateAssign(null);
		        session.TaskPane.tabAddBuildingBlock.IsSelected = true;
		        session.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
		        session.TaskPane.CreateBuildingBlock.IDsOfCreationFields = new List<string>();
		        session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.SelectedIndex = -1;
                session.TaskPane.CreateBuildingBlock.IsEditingMode = false;
                return true;
	        }
	        catch (Exception e)
	        {
		        ApplicationLogManager.AddInError_Ribbon(e, false);
	        }

	        return false;
        }

        /// <summary>
        /// Replaces the edited template control with a freshly inserted requirement. Tag holds the
        /// requirement UUID and the category supplies the stereotype and the template name. Both,
        /// and the insertion point, are read before the control is deleted, because they are gone
        /// afterwards.
        /// </summary>
        public void EndEditingTemplate(PlugInClone session)
        {
	        string uuid = session.TaskPane.CreateBuildingBlock.EditedTemplate.Tag;
	        string category = session.TaskPane.CreateBuildingBlock.EditedTemplate.BuildingBlockCategory;
	        string stereoUuid = category.Substring(0, category.IndexOf(">"));
	        string newTemplateName = category.Substring(category.IndexOf(">") + 1);

			object start = session.TaskPane.CreateBuildingBlock.EditedTemplateRange.Start;
	        // A collapsed range at the old start marks where the requirement is re-inserted after
	        // the deletion.
	        var rangeAfterEditedTemplate = session.DocumentAttached.Range(ref start, ref start);

	        SetLockContentControl(session.TaskPane.CreateBuildingBlock.EditedTemplate, false);
	        // IsTemplateChanging is true only while the control is deleted.
	        session.TaskPane.IsTemplateChanging = true;
	        session.TaskPane.CreateBuildingBlock.EditedTemplate.Delete(true);
	        session.TaskPane.IsTemplateChanging = false;

	        session.TaskPane.CreateBuildingBlock.EditedTemplateAssign(null);

	        session.TaskPane.CreateBuildingBlock.IsEditingMode = false;

	        var requirement = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[uuid];
	        if (requirement != null)
	        {
		        var selectedTemplate = Globals.Ribbons.InnoreqRibbon.GetTemplate(session, newTemplateName, stereoUuid);
		        if (selectedTemplate != null && requirement != null)
		        {
                    string newUUID = Globals.ThisAddIn.RequirementInsertionMethod(session, rangeAfterEditedTemplate, selectedTemplate, requirement.Element, "");
                    
                    // When a template update is in progress, every other block with the same
                    // template name and stereotype gets the new template too. The block just
                    // inserted is skipped by comparing it with newUUID.
                    if (session.TaskPane.IsUpdateOfTemplate)
					{
                        //update of all others requirements with the same template
                        foreach (var existingElement in session.TaskPane.Janus.ExistingBuildingBlocksInDocument.GetAllBuildingBlocksForChange(session, session.TaskPane.Janus.LoggedInModel))
                        {
                            if (existingElement.Value.Name.Equals(newTemplateName) &&
                                existingElement.Value.StereotypeUuid.Equals(stereoUuid) &&
                                !existingElement.Key.Equals(newUUID))
                            {
                                _ChangeBuildingBlockTemplateOfControl(session, existingElement.Key, newTemplateName, stereoUuid);
                            }
                        }
                    }
                }
            }

            // The task pane is reset even when the requirement is not found in the cached model.
            session.TaskPane.IsUpdateOfTemplate = false;
            session.TaskPane.tabAddBuildingBlock.IsSelected = true;
            session.TaskPane.tabCreateBuildingBlock.Visibility = Visibility.Collapsed;
            session.TaskPane.CreateBuildingBlock.IDsOfCreationFields = new List<string>();
            session.TaskPane.CreateBuildingBlock.ComboBoxStereoTypes.SelectedIndex = -1;
        }

        /// <summary>
        /// Orders UUIDs by their position in the model tree; UUIDs not found there are dropped.
        /// Example: tree [A, B, C] and input [C, X, A] give pairs (C,2), (A,0), and the result is
        /// [A, C].
        /// </summary>
        private List<string> SortUUIDs(PlugInClone session,List<string> UUIDs, IModel model)
        {
	        List<KeyValuePair<string, int>> UUIDsPosition = new List<KeyValuePair<string, int>>();

	        List<string> treeViewUUIDs = DocumentStatusRecorder.OrderedUuid(session.TaskPane.Settings.CachedModels[model].Roots);
	        foreach (var uuid in UUIDs)
	        {
		        if(treeViewUUIDs.IndexOf(uuid) > -1)
		            UUIDsPosition.Add(new KeyValuePair<string, int>(uuid, treeViewUUIDs.IndexOf(uuid)));
			}

	        UUIDsPosition.Sort(order);

	        return UUIDsPosition.Select(p => p.Key).ToList();
        }

        /// <summary>
        /// Ascending comparison of tree positions, the same as a.Value.CompareTo(b.Value).
        /// </summary>
        static int order(KeyValuePair<string, int> a, KeyValuePair<string, int> b)
        {
	        if (a.Value == b.Value)
		        return 0;

	        if (a.Value > b.Value)
		        return 1;

	        return -1;
        }

        /// <summary>
        /// Anchor keys are content control IDs. Of the anchors whose control ends before the son's
        /// control starts, the one ending latest wins, i.e. the closest preceding anchor. Example:
        /// anchors ending at 10 and 40 and a son starting at 50 give the 40 anchor. Returns null
        /// when the son control is missing or no anchor precedes it.
        /// </summary>
        private string GetNearestAnchor(PlugInClone session, Dictionary<string, string> anchors, string sonUUID)
        {
	        string anchor = null;

	        var sonControl = Globals.ThisAddIn.GetContentControlByUUID(session, sonUUID);
	        if (sonControl != null)
	        {
		        int pos = 0;
		        foreach (var dic in anchors)
		        {
			        var anchorControl = Globals.ThisAddIn.GetContentControlByID(session, dic.Key);
			        if(anchorControl != null && anchorControl.Range.End < sonControl.Range.Start)
			        {
				        if (pos < anchorControl.Range.End)
				        {
					        pos = anchorControl.Range.End;
					        anchor = dic.Key;
				        }
			        }
		        }
	        }

	        return anchor;
        }

        /// <summary>
        /// Maps each son UUID to an anchor control ID by walking up the son's parents until one has
        /// its UUID among the anchor values. Sons missing from the cached model or without such an
        /// ancestor are left out. A son listed twice makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, string> SortSons(PlugInClone session, IModel model, List<string> sons, Dictionary<string, string> anchors)
        {
	        Dictionary<string, string> sonsWithAnchors = new Dictionary<string, string>();
	        foreach (var son in sons)
	        {
		        if (session.TaskPane.Settings.CachedModels[model].Roots.ContainsUUID(son))
		        {
			        var node = session.TaskPane.Settings.CachedModels[model].Roots[son];
			        var parent = node.Parent;
			        while (parent != null)
			        {
				        if (anchors.Values.Contains(parent.Element.UUID))
				        {
					        string anchor = anchors.FirstOrDefault(p => p.Value.Equals(parent.Element.UUID)).Key;
					        // An empty key for the matching anchor is replaced by the
					        // position-based nearest anchor.
					        if (string.IsNullOrEmpty(anchor))
					        {
						        anchor = GetNearestAnchor(session, anchors, son);
					        }

					        if (string.IsNullOrEmpty(anchor))
					        {
						        // If the nearest anchor is also empty, the first key mapped to the
						        // parent's UUID is used.
						        sonsWithAnchors.Add(son, anchors.Where(p => p.Value.Equals(parent.Element.UUID))
							        .FirstOrDefault().Key);
					        }
					        else
					        {
						        sonsWithAnchors.Add(son, anchor);
					        }

					        break;
					    }

					    parent = parent.Parent;
				    }
			    }
		    }

	        return sonsWithAnchors;
        }

		/// <summary>
		/// Moves every building block under its assigned anchor by cutting and pasting through the
		/// clipboard. Only blocks whose control exists and whose Tag UUID is still in the cached
		/// model are moved. Anchors are handled in anchorList order, and anchors without a control
		/// or without sons are skipped.
		/// </summary>
		private void RearrangeDocument(PlugInClone session, IModel model, Dictionary<string, string> anchorList)
        {
	        var clipboardHelper = new SOLNONEX.Office.Shared.ClipboardUtils.ClipboardHelper();
            try
            {
		        try
		        {
			        // If the clipboard cannot be saved, the helper is set to null so the final
			        // restore is skipped.
			        clipboardHelper.SaveClipboardContents();
		        }
		        catch
		        {
			        clipboardHelper = null;
		        }

		        //Get all building block templates then store them in a list.
		        Dictionary<string, BuildingBlockTemplate> allBuildingBlocksForChange = session.TaskPane.Janus.ExistingBuildingBlocksInDocument.GetAllBuildingBlocksForChange(session, model);
                List<string> sons = new List<string>();
                foreach (var item in allBuildingBlocksForChange)
                {
                    var sonContentControlId = item.Key;

	                var sonContentControl = Globals.ThisAddIn.GetContentControlByID(session, sonContentControlId);
	                if (sonContentControl != null)
                    {
                        string sonUUID = sonContentControl.Tag;
                        //Check if building block template still exist.
                        if (session.TaskPane.Settings.CachedModels[model].Roots.ContainsUUID(sonUUID))
                        {
                            sons.Add(sonUUID);
                        }
                    }
		        }

		        Dictionary<string, string> sonAssignedToAnchors = SortSons(session,model, sons, anchorList);
                for (int j = 0; j < anchorList.Count; j++)
		        {
			        var anchorContentControl = Globals.ThisAddIn.GetAnchorByID(session, anchorList.ElementAt(j).Key);
			        if (anchorContentControl == null)
				        continue;

			        var sonsOfAnchor = new List<string>();
			        foreach (var item in sonAssignedToAnchors)
			        {
				        if (item.Value.Equals(anchorList.ElementAt(j).Key))
				        {
					        sonsOfAnchor.Add(item.Key);
				        }
			        }

			        if (sonsOfAnchor.Count == 0)
				        continue;

			        var sonsOfAnchorSorted = SortUUIDs(session, sonsOfAnchor, model);

			        // Each paste lands at the same spot right after the anchor, ahead of blocks
			        // pasted earlier, so going backwards gives tree order: for sorted [A, B, C], C
			        // is pasted first, then B before it, then A.
			        for (int i = sonsOfAnchorSorted.Count - 1; i >= 0; i--)
			        {
				        var rangeOfBuildingBlock = Globals.ThisAddIn.GetBuildingBlockRangeForRearrange(session, sonsOfAnchorSorted[i]);
				        if (rangeOfBuildingBlock != null)
				        {
					        rangeOfBuildingBlock.Cut();
					        // The paste point is two characters past the anchor control's end,
					        // then corrected by GetCorrectInsertionRange.
					        int pasteStart = anchorContentControl.Range.End + 2;
					        WordTools.Range insertionRange = GetCorrectInsertionRange(session, pasteStart);
                            insertionRange.Paste();
					        // The start is taken before RemoveNewlineAfterPaste moves the range,
					        // so the newline check works on the true paste start.
					        int finalPasteStart = insertionRange.Start;
					        RemoveNewlineAfterPaste(insertionRange);
                            AddNewlineBeforeRangeStart(session, finalPasteStart);
                        }
			        }
		        }
		        
	        }
            finally
            {
	            // Always restore clipboard, even if an exception occurs
	            try { clipboardHelper?.RestoreClipboardContents(); } catch { }
            }
		}

		/// <summary>
		/// Adjusts the paste insertion point so content lands outside a nested Word content control
		/// and after a heading paragraph.
		/// </summary>
		private WordTools.Range GetCorrectInsertionRange(PlugInClone session, int start)
		{
			// Example of the clamp: a start of 120 in a story of length 100 becomes 99.
			object startOb = (object)start;
			// Guard against inserting beyond the end of the document storyrange.
			int maxSafeIndex = Globals.ThisAddIn.Application.Selection.Range.StoryLength - 1;
			if ((int)startOb > maxSafeIndex)
				startOb = Math.Min(maxSafeIndex, start);
			WordTools.Range insertionRange = session.DocumentAttached.Range(ref startOb, ref startOb);

			// A point inside a content control is moved to one character before that control's
			// start, so the paste lands outside it.
			if (insertionRange.ParentContentControl != null)
			{
				start = insertionRange.ParentContentControl.Range.Start - 1;
				startOb = (object)start;
				insertionRange = session.DocumentAttached.Range(ref startOb, ref startOb);
			}

			// If the insertion point lies in a heading paragraph, move the start to the end of
			// that paragraph so the pasted package lands after the heading.
			WordTools.Style style = insertionRange.Style;
			// Matches on the style's Description text containing "Headings"; styles without it
			// leave the point unchanged.
			if (style != null && style.Description.Contains("Headings"))
                insertionRange.Start = insertionRange.Paragraphs[1].Range.End;

			return insertionRange;
		}

        /// <summary>
        /// Makes sure a paragraph mark sits at pasteStart. When the character there is not "\r",
        /// the range is not in or around a content control, and the two characters there are not "
        /// \r", that one character is replaced by "\r". Returns true only when the replaced
        /// character was not a space; exceptions are swallowed and give false.
        /// </summary>
        private bool AddNewlineBeforeRangeStart(PlugInClone session, int pasteStart)
		{
			try
			{
				var insertionRange = session.DocumentAttached.Range(pasteStart, pasteStart + 1);

				if (insertionRange.Text == null || !insertionRange.Text.Equals("\r"))
				{
					insertionRange.Start = pasteStart;

					if (insertionRange.ParentContentControl == null && insertionRange.ContentControls.Count == 0)
					{
						var testText = insertionRange.Text.Equals(" ");
						if (session.DocumentAttached.Range(insertionRange.Start,
							    insertionRange.End + 1).Text.Equals(" \r"))
							return false;
						insertionRange.Text = "\r";

						return !testText ? true : false;
					}
				}
			}
			catch
			{
				// ignored
			}

			return false;
		}

		private void RemoveNewlineAfterPaste(WordTools.Range insertionRange)
		{

			// The range is widened to the two characters around the paste end, one on each side,
			// so trailing marks can be inspected.
			int pasteEnd = insertionRange.End;
			insertionRange.Start = pasteEnd - 1;
			insertionRange.End = pasteEnd + 1;

			if (string.IsNullOrEmpty(insertionRange.Text))
				return;

			if (insertionRange.Text.Length == 0)
				insertionRange.Start = insertionRange.Start - 1;

			// For "\r " the window moves right by one, to look past the paragraph mark.
			if (insertionRange.Text.Equals("\r "))
			{
				insertionRange.Start += 1;
				insertionRange.End += 1;
			}

			// A window that holds a content control loses its last character, so the control is
			// not touched.
			if (insertionRange.ContentControls.Count > 0)
				insertionRange.End -= 1;

			// Only stray marks and spaces outside content controls are removed; a failed removal
			// falls back to Delete, and a failure there too is ignored.
			if (insertionRange.ContentControls.Count == 0 &&
			    insertionRange.ParentContentControl == null)
			{
				try
				{
					if (insertionRange.Text.Equals("\r"))
					{
						insertionRange.Text = null;
					}
					else if (insertionRange.Text.Equals("\r\r"))
					{
						// For "\r\r" only the first mark is removed: the range shrinks to [start,
						// start+1].
						var tmp = insertionRange.Start;
						var tmp2 = insertionRange.End;

						insertionRange.SetRange(tmp, tmp += 1);
						insertionRange.Text = null;
					}
					else if (insertionRange.Text.Equals(" \r"))
					{
						// For " \r" at [s, s+2], the space at [s, s+1] is removed first; the "\r"
						// then shifts to s and the range [s, s+1] (tmp2 is s+1) clears it too, so
						// both characters go.
						var tmp = insertionRange.Start;
						var tmp2 = insertionRange.End - 1;

						insertionRange.SetRange(tmp, tmp + 1);
						try
						{
							insertionRange.Text = null;
						}
						catch
						{
							insertionRange.Delete();
						}

						insertionRange.SetRange(tmp, tmp2);
						insertionRange.Text = null;
					}
					else if (insertionRange.Text.Equals(" "))
					{
						insertionRange.Text = null;
					}
				}
				catch
				{
					try
					{
						insertionRange.Delete();
					}
					catch
					{
						// ignored
					}
				}
			}
		}

        /// <summary>
        /// Shows the chosen gallery item's label as the gallery label.
        /// </summary>
        private void gallery1_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
	        Microsoft.Office.Tools.Ribbon.RibbonGallery gallery = sender as Microsoft.Office.Tools.Ribbon.RibbonGallery;
	        Microsoft.Office.Tools.Ribbon.RibbonDropDownItem selectedItem = gallery.SelectedItem;
	        gallery.Label = selectedItem.Label;
        }

        /// <summary>
        /// buttonAsName and buttonAsText act as a pair: clicking either checks it and unchecks the
        /// other.
        /// </summary>
        private void buttonAsName_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
	        try
	        {
		        buttonAsName.Checked = true;
		        buttonAsText.Checked = false;
	        }
	        catch (Exception except)
	        {
		        ApplicationLogManager.AddInError_Ribbon(except, false);
	        }
        }

        private void buttonAsText_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
	        try
	        {
		        buttonAsText.Checked = true;
		        buttonAsName.Checked = false;
	        }
	        catch (Exception except)
	        {
		        ApplicationLogManager.AddInError_Ribbon(except, false);
	        }
        }

        /// <summary>
        /// Converts offline elements under an anchor to online ones. The control is an anchor only
        /// if its title equals the model's building block title and its Tag starts with "Anchor".
        /// Its BuildingBlockCategory is used as the UUID of the parent node in the cached model. A
        /// null elementToConvert converts all offline requirements under the anchor; otherwise only
        /// that element's offline sons.
        /// </summary>
        private bool ConvertToOnline(PlugInClone session, WordTools.ContentControl anchor , ITableElementNode elementToConvert)
        {
	        try
	        {
				if (anchor != null && anchor.Title != null &&
				    anchor.Title.Equals(Globals.ThisAddIn.GetBuildingBlockTitle(session.TaskPane.Janus.LoggedInModel)) &&
				    anchor.Tag != null && anchor.Tag.StartsWith("Anchor"))
				{
					var relationId = anchor.BuildingBlockCategory;
					var anchorId = anchor.ID;
					Dictionary<string,string> offlineElements = null;
					if (elementToConvert != null)
					{
						offlineElements = Globals.ThisAddIn.GetAllOfflineSonsUnderTheAnchor(session, anchor, elementToConvert);
					}
					else
					{
						offlineElements = Globals.ThisAddIn.GetAllOfflineRequirementsUnderTheAnchor(session, anchor);
					}

					if (offlineElements != null && offlineElements.Count > 0)
					{
						// The template name comes from the ribbon combo box text.
						string templateName = comboBoxRibbonTemplate.Text;
						ITableElementNode parent = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots[relationId];
						ConvertOfflineToOnline(session, offlineElements, templateName, parent, elementToConvert == null);
					}
					else
					{
						WindowManager.ShowError(Resources.MessageNoElementsToConvert, Resources.MessageTitleOfflineConverter, MessageBoxButton.OK);
					}

					// A valid anchor returns true even when nothing was found and only an error
					// was shown.
					return true;
				}

				// Anything other than a valid anchor disables the convert button, shows an error
				// and returns false.
				Globals.Ribbons.InnoreqRibbon.buttonRibbonConvertOffline.Enabled = false;
				WindowManager.ShowError(Resources.MessageNoAnchorSelected, Resources.MessageTitleOfflineConverter, MessageBoxButton.OK);
			}
	        catch (Exception except)
	        {
		        ApplicationLogManager.AddInError_Ribbon(except, false);
	        }

	        return false;
        }

        /// <summary>
        /// Uses the content control around the selection as the anchor and converts everything
        /// under it. View updates are turned off during the work, and the finally block restores
        /// the earlier view state even on failure.
        /// </summary>
        private void buttonRibbonConvertOffline_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
	        var uuidOfDocument = Globals.ThisAddIn.GetUUIDOfDocument();
	        var actSession = DocumentSessionManager.Instance.SessionGet(uuidOfDocument);

	        if (!VerifyIfOperationIsAllowed(actSession))
	        {
		        return;
	        }

	        bool oldViewEnabled = false;
            try //disable enable view updates performance
	        {
                DisableDocumentView(actSession, out oldViewEnabled);

                ConvertToOnline(actSession, Globals.ThisAddIn.Application.Selection.Range.ParentContentControl, null);

            }
	        finally
	        {
		        EnableDocumentView(actSession, oldViewEnabled);
	        }
        }

        /// <summary>
        /// Keeps the combo text on items without an image. If the text names an item with an Image
        /// or OfficeImageId, it moves to the next item when that one has no image and is cleared
        /// otherwise. Text matching no item is cleared. Example: items [G (image), T1] with "G"
        /// typed become "T1".
        /// </summary>
        private void comboBoxRibbonNewReqTemplate_TextChanged(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
	        Microsoft.Office.Tools.Ribbon.RibbonComboBox combobox = sender as Microsoft.Office.Tools.Ribbon.RibbonComboBox;
	        Microsoft.Office.Tools.Ribbon.RibbonDropDownItem item = combobox.Items.Where(p => p.Label.Equals(combobox.Text)).FirstOrDefault();

	        if (item != null && (item.Image != null || !string.IsNullOrEmpty(item.OfficeImageId)))
	        {
		        int index = combobox.Items.IndexOf(item) + 1;

		        if (combobox.Items.Count <= index)
			        combobox.Text = null;
		        else if (combobox.Items[index].Image == null &&
		                 string.IsNullOrEmpty(combobox.Items[index].OfficeImageId))
			        combobox.Text = combobox.Items[index].Label;
		        else
			        combobox.Text = null;
	        }
	        else if(item == null)
	        {
		        combobox.Text = null;
	        }

        }

        /// <summary>
        /// Disposes the designer's components only when called from Dispose, not from a finalizer,
        /// then lets the base class release its resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
	        if (disposing && components != null)
	        {
		        components.Dispose();
	        }
	        base.Dispose(disposing);
        }
	}
}
