/*
 * Moves the Word content that belongs to one anchor from its old model to the model the task pane
 * is logged into. The anchor's title carries the old model as name/type/repository. Retarget asks
 * for confirmation, then collects the top-level element controls that follow the anchor and carry
 * its title, stopping at the next anchor. It refuses if any of them is already displayed for the
 * current model. It then retitles the controls and rewrites the per-element custom XML parts. It
 * also renames the old model's entries in the tree and last-repository-status parts and removes
 * the old model's login from the document and settings.
 */
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using SOLNONEX.Office.Shared.Enums;

namespace SOLNONEX.Office.IR4W.Utils
{
    public class WordElementsRetargetManager
    {
        private readonly PlugInClone _session;
        private readonly IModel _currentModel;

        private string _xmlTreeTag = "TreeStructures";
        private string _xmlLastRepStatusTag = "LastRepositoryStatus";

        /// <summary>
        /// The logged-in model is captured here and used for every later rewrite. A null session, a
        /// null model, or a model of type None makes construction throw.
        /// </summary>
        public WordElementsRetargetManager(PlugInClone session)
        {
            if (session == null) throw new ArgumentNullException("session");
            _session = session;
            _currentModel = session.TaskPane.Janus.LoggedInModel;
            if (_currentModel == null || _currentModel.ModelType == SOLNONEX.Office.Shared.Enums.ModelType.None) throw new ArgumentOutOfRangeException("Invalid IModel");
        }

        /// <summary>
        /// Returns false when the user cancels or duplicates are found, and true after all
        /// document, XML and login changes are applied. The anchor must have a non-empty title.
        /// </summary>
        public bool Retarget(ContentControl currentAnchorControl)
        {
            var applicationModel = _session.TaskPane.Janus.LoggedInModel;
            var anchorTitle = currentAnchorControl.Title;
            if (string.IsNullOrEmpty(anchorTitle)) throw new ArgumentNullException("anchorTitle");

            var anchorInfo = GetOldModelInfo(anchorTitle);
            // The message shows the old model name and repository, taken from parts 0 and 2 of the
            // anchor title, next to the new model's name and repository.
            var confirmation = WindowManager.ShowQuestion(string.Format(Resources.RetargetingConfirmation, anchorInfo[0],
                anchorInfo[2], applicationModel.Name, applicationModel.Repository), Resources.RetargetingTitle, System.Windows.MessageBoxButton.OKCancel);
            if (confirmation != System.Windows.MessageBoxResult.OK) return false;

            // get elements to update
            var allControls = _session.DocumentAttached.Range(currentAnchorControl.Range.End + 1, Type.Missing).ContentControls;
            var elementsFromModelToBind = new List<ContentControl>();
            // Only the anchor's own section is retargeted. The scan stops at the first anchor
            // control with a different ID, and it keeps top-level element controls whose title
            // equals the anchor title.
            foreach (ContentControl control in allControls)
            {
                if (IsAnchorControl(control) && control.ID != currentAnchorControl.ID) break;
                if (!IsElementControlFromModel(control, anchorTitle)) continue;
                elementsFromModelToBind.Add(control);
            }

            // Content control tags hold the element UUIDs used by the duplicate check and the XML
            // rewrite.
            var allElementsUuidToRetarget = elementsFromModelToBind.Select(p => p.Tag).ToList();
            // we need to check if we need to display one Model multiple times....
            if (AreDuplicateElementsInDocument(allElementsUuidToRetarget))
            {
                WindowManager.ShowExclamation(Resources.RetargetingTitleDuplicateElements, Resources.RetargetingTitle, System.Windows.MessageBoxButton.OK);
                return false;
            }
            
            //Actual retarget work
            RetargetElementInDocument(elementsFromModelToBind, new List<ContentControl>() { currentAnchorControl });
            // Runs after the controls are retitled. It still receives the old title, because the
            // XML tags and login to replace are derived from it.
            RetargetXmlAndLoginData(anchorTitle, allElementsUuidToRetarget);
            return true;
        }

        /// <summary>
        /// Returns true as soon as one UUID is already imported into the current model's cached
        /// roots and shown there. Retargeting such an element would show it twice. An empty or null
        /// list returns false.
        /// </summary>
        private bool AreDuplicateElementsInDocument(List<string> allEntries)
        {
            if (allEntries == null || allEntries.Count == 0) return false;
            var dicRoots = _session.TaskPane.Settings.CachedModels[_currentModel].Roots;

            foreach (var entry in allEntries)
            {
                //Verify if the Node was imported
                if (!dicRoots.ContainsUUID(entry)) continue;

                var node = dicRoots[entry];
                if (node == null) continue;

                //Verify if the current node is displayed
                if (node.IsDisplayed)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An anchor is a top-level control with no nested controls, a non-empty building block
        /// category, and a tag starting with "Anchor". RetargetElementInDocument writes tags in
        /// that same form.
        /// </summary>
        private bool IsAnchorControl(ContentControl control)
        {
            if (control == null) return false;
            if (control.Range.ContentControls.Count > 0) return false;
            if (control.ParentContentControl != null) return false;
            if (string.IsNullOrEmpty(control.Tag) ||
                string.IsNullOrEmpty(control.BuildingBlockCategory) ||
                !control.Tag.StartsWith("Anchor"))
                return false;
            return true;
        }

        /// <summary>
        /// An element control is the opposite shape of an anchor. It is top-level, contains nested
        /// controls, has non-empty tag and category, and its title matches the anchor's title
        /// exactly.
        /// </summary>
        private bool IsElementControlFromModel(ContentControl control, string modelTitle)
        {
            if (control == null) return false;
            if (control.Range.ContentControls.Count == 0) return false;
            if (control.ParentContentControl != null) return false;
            if (string.IsNullOrEmpty(control.Tag) || string.IsNullOrEmpty(control.BuildingBlockCategory)) return false;
            if (!control.Title.Equals(modelTitle)) return false;
            return true;
        }

        private void RetargetElementInDocument(List<ContentControl> controlsToRetarget, List<ContentControl> anchorsToRetarget)
        {
            var newBuildingBlockTitle = Globals.ThisAddIn.GetBuildingBlockTitle(_currentModel);

            foreach (var control in controlsToRetarget)
            {
                control.Title = newBuildingBlockTitle;
            }

            // The new anchor tag keeps the "Anchor" prefix that IsAnchorControl checks, followed
            // by the current repository.
            var newModelTag = "Anchor" + _currentModel.Repository;
            foreach (var control in anchorsToRetarget)
            {
                control.Title = newBuildingBlockTitle;
                control.Tag = newModelTag;
            }
        }

        /// <summary>
        /// Splits a name/type/repository title at the first two slashes. For "Spec/Standard/Repo1":
        /// the first slash is at 4 and the next is 8 characters later, giving "Spec", "Standard",
        /// and the text from index 14, "Repo1". A title without a slash makes Substring throw.
        /// </summary>
        private string[] GetOldModelInfo(string oldModelTitle)
        {
            var modelInfo = new string[3];
            var indexModelName = oldModelTitle.IndexOf('/');
            var indexModelType = oldModelTitle.Substring(indexModelName + 1).IndexOf('/');
            modelInfo[0] = oldModelTitle.Substring(0, indexModelName);
            modelInfo[1] = oldModelTitle.Substring(indexModelName + 1, indexModelType);
            modelInfo[2] = oldModelTitle.Substring(indexModelName + indexModelType + 2);
            return modelInfo;
        }

        /// <summary>
        /// The argument order differs between calls: the model tag call passes repository, name,
        /// type, while the element tag call passes name, type, repository.
        /// </summary>
        private void RetargetXmlAndLoginData(string oldModelTitle, List<string> elementsUuid)
        {
            var oldModelInfo = GetOldModelInfo(oldModelTitle);
            var oldModelTag = DocumentStatusRecorder.GetModelTagForXmlGridStructureFromTitle(oldModelInfo[2], oldModelInfo[0], oldModelInfo[1]);
            var newModelTag = DocumentStatusRecorder.GetModelTagForXmlGridStructure(_currentModel);

            // Maps each old element XML root tag to its UUID, with the part filled in during the
            // scan below. Two equal UUIDs would produce a duplicate key, and ToDictionary throws
            // on that.
            var oldXmlElementsTags = elementsUuid.ToDictionary(
                p => DocumentStatusRecorder.GetElementXmlTagFromTitle(p, oldModelInfo[0], oldModelInfo[1], oldModelInfo[2], true),
                p => new KeyValuePair<string, CustomXMLPart>(p, null));

            CustomXMLNode lastTreeXmlNode = null;
            CustomXMLNode lastRepositoryXmlNode = null;
            // A single pass over all custom XML parts. Parts whose root matches an old element tag
            // are recorded. Otherwise, the last tree part and the last repository-status part seen
            // are kept, because later matches overwrite earlier ones.
            foreach (CustomXMLPart newCustomXmlPart in _session.DocumentAttached.CustomXMLParts)
            {
                var rootTag = newCustomXmlPart.DocumentElement.BaseName;
                if (oldXmlElementsTags.ContainsKey(rootTag))
                {
                    oldXmlElementsTags[rootTag] = new KeyValuePair<string, CustomXMLPart>(
                        oldXmlElementsTags[rootTag].Key,
                        newCustomXmlPart);
                    continue;
                }
                if (rootTag.Equals(_xmlTreeTag))
                {
                    lastTreeXmlNode = newCustomXmlPart.DocumentElement;
                }
                else if (rootTag.Equals(_xmlLastRepStatusTag))
                {
                    lastRepositoryXmlNode = newCustomXmlPart.DocumentElement;
                }
            }

            RetargetXmlElements(oldXmlElementsTags);
            RetargetXmlEntry(lastRepositoryXmlNode, oldModelTag, newModelTag);
            RetargetXmlEntry(lastTreeXmlNode, oldModelTag, newModelTag);
            RemoveOldLoginFromDoc(oldModelInfo[2], oldModelInfo[0], oldModelInfo[1]);
        }

        /// <summary>
        /// Old tags with no matching part are skipped. Any exception while handling one part is
        /// swallowed, and the loop moves on to the next part.
        /// </summary>
        private void RetargetXmlElements(Dictionary<string, KeyValuePair<string, CustomXMLPart>> oldXmlElementsTags)
        {
            foreach (var oldXmlElement in oldXmlElementsTags)
            {
                if (oldXmlElement.Value.Value == null)
                {
                    continue;
                }
                try
                {
                    var data = new Dictionary<string, string>();
                    // Office collections count from 1, so this walks the children of the root's
                    // first child node. Model, ModelType and Repository get the current model's
                    // values, and every child's name and final text is collected.
                    foreach (CustomXMLNode element in oldXmlElement.Value.Value.DocumentElement.ChildNodes[1].ChildNodes)
                    {
                        var elementName = element.BaseName;
                        switch (elementName)
                        {
                            case "Model":
                                element.Text = _currentModel.Name;
                                break;
                            case "ModelType":
                                element.Text = _currentModel.ModelType.ToString();
                                break;
                            case "Repository":
                                element.Text = _currentModel.Repository;
                                break;
                        }
                        data.Add(elementName, element.Text);
                    }

                    // The old part is deleted and a new one is added for the same UUID under the
                    // current model, built from the collected values.
                    oldXmlElement.Value.Value.Delete();
                    DocumentStatusRecorder.AddMultipleDataToXml(oldXmlElement.Value.Key, _currentModel, _session.DocumentAttached.CustomXMLParts, data);
                }
                catch
                {
                    // for the moment, we will keep the old value
                }
            }
        }

        /// <summary>
        /// Renames one model entry by appending a child with the new tag and the old text, then
        /// removing the old child. The entry therefore moves to the end of the parent. Nothing
        /// changes when the node, either tag, or the old entry is missing.
        /// </summary>
        private void RetargetXmlEntry(CustomXMLNode lastRepositoryXmlNode, string oldModelTag, string newModelTag)
        {
            if (lastRepositoryXmlNode == null || string.IsNullOrEmpty(oldModelTag) || string.IsNullOrEmpty(newModelTag))
            {
                return;
            }

            CustomXMLNode nodeToRemove = null;
            foreach (CustomXMLNode historyNode in lastRepositoryXmlNode.ChildNodes)
            {
                if (historyNode.BaseName.Equals(oldModelTag))
                {
                    nodeToRemove = historyNode;
                    break;
                }
            }

            if (nodeToRemove != null)
            {
                lastRepositoryXmlNode.AppendChildNode(newModelTag, "", MsoCustomXMLNodeType.msoCustomXMLNodeElement, nodeToRemove.Text);
                lastRepositoryXmlNode.RemoveChild(nodeToRemove);
            }
        }

        /// <summary>
        /// Removes only the first stored login whose model name, repository and model type text all
        /// match the old model.
        /// </summary>
        private void RemoveOldLoginFromDoc(string oldModelRep, string oldModelName, string oldModelType)
        {
            var oldLoggin = _session.TaskPane.Settings.LogInDataArray
                .FirstOrDefault(p => p.ModelName.Equals(oldModelName) && p.RepositoryName.Equals(oldModelRep) && p.ModelType.ToString().Equals(oldModelType));
            if (oldLoggin != null)
            {
                _session.TaskPane.Settings.RemoveLoginDataFromDocAndSettings(_session, oldLoggin);
            }
        }
    }
}
