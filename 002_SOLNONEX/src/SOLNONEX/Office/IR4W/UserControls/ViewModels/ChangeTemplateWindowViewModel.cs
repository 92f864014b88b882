/*
 * Drives a dialog in which the user picks a template for each group of Word elements.
 * ChangeTemplateWindowViewModel groups its input, either element nodes by stereotype or template
 * assignments by stereotype UUID and name. It builds one ElementsFromWord row per group, holding
 * the group's count, its original template and the supported template names. An initialize call
 * must come before GetTemplateChanges or GetTemplatesForInsert, which read each row's
 * CurrentTemplate once the user has chosen. Apply and Cancel set CustomParent's DialogResult, and
 * Reset acts on the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using RenmeNia.Util;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.Window;
using SOLNONEX.Office.Shared.Internationalization;


namespace SOLNONEX.Office.IR4W.UserControls.ViewModels
{
    /// <summary>
    /// One dialog row: a stereotype, how many elements share it, the template they started with and
    /// the list the user picks from. ChangeToTemplate begins with the placeholder entry, which
    /// stands for no choice.
    /// </summary>
    public class ElementsFromWord : NotifyPropertyChanged
    {
        public IStereotype Stereotype { get; set; }

        /// <summary>
        /// The placeholder shown as the first choice. PopulateWithTemplates replaces it with the
        /// no-templates message when it finds no templates.
        /// </summary>
        private string _nullSelectionItem;
        public string NullSelectionItem
        {
            get { return _nullSelectionItem; }
        }

        private string _currentTemplate;
        public string CurrentTemplate
        {
            get { return _currentTemplate; }
            set
            {
                _currentTemplate = value;
                OnPropertyChanged("CurrentTemplate");
            }
        }
        public string OriginalTemplate { get; private set; }

        public int Count { get; set; }

        public List<string> ChangeToTemplate { get; set; }

        /// <summary>
        /// insertMultiple selects which placeholder text is used. GetTemplateChanges compares
        /// against the text chosen when it is false.
        /// </summary>
        public ElementsFromWord(bool insertMultiple = false)
        {
            _nullSelectionItem = insertMultiple ? Resources.OtherNullSelectionInsertionJanus : Resources.OtherNullSelection;
            ChangeToTemplate = new List<string> { _nullSelectionItem };
        }

        /// <summary>
        /// Fills ChangeToTemplate from the templates that the task pane supports for
        /// Stereotype.Uuid, and returns whether any were found. The original template is left out
        /// because choosing it would be no change, and CurrentTemplate moves to the placeholder.
        /// With no templates, the list shrinks to the no-templates message and the method returns
        /// false. Any exception, including one from an unset Stereotype, is logged and gives false.
        /// </summary>
        public bool PopulateWithTemplates(PlugInClone session)
        {
            //According to the current stereotype we create the available templates
            try
            {
                var templatesName = session.TaskPane.GetSupportedTemplatesName(Stereotype.Uuid);
                if (templatesName == null || templatesName.Count == 0)
                {
                    ChangeToTemplate.Clear();
                    _nullSelectionItem = Resources.MessageNoTemplates;
                    ChangeToTemplate.Add(_nullSelectionItem);
                    CurrentTemplate = _nullSelectionItem;
                    return false;
                }
                foreach (var templateName in templatesName)
                {
                    // Example: with supported templates A, B and C and original B, the method adds
                    // A and C after the placeholder.
                    if (!templateName.Equals(OriginalTemplate))
                    {
                        ChangeToTemplate.Add(templateName);
                    }
                }
                // Overwrites the value that SetOriginalTemplate stored, so the row starts with no
                // change selected until Reset restores the original.
                CurrentTemplate = _nullSelectionItem;
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("ChangeTemplateWindow", ex);
            }
            return false;
        }

        /// <summary>
        /// Must run before PopulateWithTemplates, which reads OriginalTemplate to exclude it. It
        /// also sets CurrentTemplate so the row reads as unchanged until it is populated.
        /// </summary>
        public void SetOriginalTemplate(string templateName)
        {
            OriginalTemplate = templateName;
            CurrentTemplate = templateName;
        }

        /// <summary>
        /// Restores the original value, which GetTemplateChanges then treats as no change for this
        /// row.
        /// </summary>
        public void ResetTemplateSelection()
        {
            CurrentTemplate = OriginalTemplate;
        }
    }

    public class ChangeTemplateWindowViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Null until an initialize call runs that far; each such call replaces it with a new empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> _changedBuildingBlocks;

        /// <summary>
        /// Sentinels that collect elements with no resolvable stereotype or template into one row.
        /// They serve as dictionary keys, so grouping relies on reusing these same instances.
        /// </summary>
        private readonly IStereotype _unknownStereotype;
        private readonly BuildingBlockTemplate _unknownTemplate;

        #region Properties

        private string _header;

        public ICommand ApplyCommand { get; private set; }
        public ICommand ResetCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public ObservableCollection<ElementsFromWord> ElementsListInWord { get; private set; }

        public Dictionary<string, string> ChangedBuildingBlocks
        {
            get { return _changedBuildingBlocks; }
        }

        /// <summary>
        ///     This instance will be used by the custom dialog used by this control.
        ///     Use this to save that reference of the dialog so we can send back messages
        ///     to it like DialogResult = true
        /// </summary>
        public ICustomWindow CustomParent { get; set; }


        public string Header
        {
            get { return _header; }
            private set
            {
                _header = value;
                OnPropertyChanged("Header");
            }
        }

        #endregion

        #region Constructors

        public ChangeTemplateWindowViewModel(UserControl view)
        {
            _unknownStereotype = new Stereotype { Name = "UnknownStereotype", Uuid = "UnknownStereotype" };
            _unknownTemplate = new BuildingBlockTemplate(_unknownStereotype, "Unknown Template");

            // If the view's parent is not an ICustomWindow, CustomParent must be assigned through
            // the property before Apply or Cancel runs, since both write its DialogResult.
            if (view.Parent is ICustomWindow)
                CustomParent = (ICustomWindow)view.Parent;

            ElementsListInWord = new ObservableCollection<ElementsFromWord>();

            // Apply is created with false. Each initialize call then sets it to whether any known
            // group has templates.
            ApplyCommand = new SimpleCommand(ApplyCommand_Execute, false);
            CancelCommand = new SimpleCommand(CancelCommand_Execute);
            ResetCommand = new SimpleCommand(ResetCommand_Execute);
        }

        private void ApplyCommand_Execute()
        {
            CustomParent.DialogResult = true;
        }

        private void CancelCommand_Execute()
        {
            CustomParent.DialogResult = false;
        }

        /// <summary>
        /// Restores each row's original template, which PopulateWithTemplates had replaced with the
        /// placeholder.
        /// </summary>
        private void ResetCommand_Execute()
        {
            foreach (var elementFromWord in ElementsListInWord)
                elementFromWord.ResetTemplateSelection();
        }

        #endregion

        /// <summary>
        ///     Changes Windows content with data from a different template.
        /// </summary>
        /// <param name="session">Business object of this window class.</param>
        ///  <param name="nodeList">The element nodes.</param>
        public void ChangeTemplateWindowInitialize(PlugInClone session, List<ITableElementNode> nodeList)
        {
            try
            {
                // Counts nodes per stereotype, then adds a row for each known stereotype, followed
                // by one row for unresolved nodes. Rows use the insertion placeholder and an empty
                // original, so every supported template is offered. Example: nodes with
                // stereotypes s1, s1 and none give s1:2 and unknown:1, which makes two rows, and
                // Apply is enabled only if s1 has templates.
                Header = Resources.ChgTemplateBtnLblChangeToInsertJanus;
                //Remove all items of the Elements list
                ElementsListInWord.Clear();

                //we create a dictionary for each stereotype
                var stereotypesDic = new Dictionary<IStereotype, int>();

                //for every node gets the  build block
                foreach (var node in nodeList)
                {
                    // Null nodes and nodes without an Element are counted in no row.
                    if (node == null || node.Element == null)
                        continue;

                    var stereotype = _unknownStereotype;
                    var elementStereotype = session.ApplicationController.GetStereotype(node);

                    if (elementStereotype != null)
                    {
                        // Looks up an existing key by Uuid, so two instances of the same
                        // stereotype share one count instead of forming two rows.
                        var foundedStereotype = stereotypesDic.Keys
                            .FirstOrDefault(p => p.Uuid.Equals(elementStereotype.Uuid));
                        stereotype = foundedStereotype ?? elementStereotype;
                    }

                    if (stereotypesDic.ContainsKey(stereotype))
                    {
                        stereotypesDic[stereotype]++;
                    }
                    else
                    {
                        stereotypesDic.Add(stereotype, 1);
                    }
                }

                var hasAnyTemplates = false;

                //creates foreach stereotype a item in ElementsListInWord
                foreach (var item in stereotypesDic)
                {
                    // The unknown group is skipped here and appended after all the known rows.
                    if (item.Key.Equals(_unknownStereotype))
                        continue;

                    // Count is the group's node count. The original is set before Stereotype and
                    // PopulateWithTemplates so that the empty original is in place when templates
                    // are filtered.
                    ElementsFromWord bb = new ElementsFromWord(true) { Count = item.Value };
                    bb.SetOriginalTemplate("");
                    bb.Stereotype = item.Key;
                    //The result is if there are any templates
                    if (bb.PopulateWithTemplates(session))
                        hasAnyTemplates = true;

                    // the bb is added
                    ElementsListInWord.Add(bb);
                }

                _changedBuildingBlocks = new Dictionary<string, string>();

                // create an item with the unknown template and unknown stereotype. 
                // used for those stereotypes that does not have been
                //  associated to the IR4W client.
                if(stereotypesDic.ContainsKey(_unknownStereotype))
                {
                    // The result of this row's PopulateWithTemplates is ignored, so the unknown
                    // row never enables Apply.
                    var bb = new ElementsFromWord(true) {Count = stereotypesDic[_unknownStereotype], Stereotype = _unknownStereotype};
                    bb.SetOriginalTemplate("Unknown Template");
                    bb.PopulateWithTemplates(session);

                    ElementsListInWord.Add(bb);
                }

                (ApplyCommand as SimpleCommand).ChangeCanExecute(hasAnyTemplates);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("ChangeTemplateWindow", ex);
            }
        }

        public void ChangeTemplateWindowInitialize(PlugInClone session, Dictionary<string, BuildingBlockTemplate> data)
        {
            try
            {
                // Groups template assignments by stereotype Uuid and template name, and builds one
                // row per template with that name as the original, so the user picks a replacement
                // for each. Only the dictionary values are read. Example: values T(s1,A), a second
                // T(s1,A) instance and null give T:2 and unknown:1.
                Header = Resources.ChgTemplateBtnLblChangeToInsertJanus;
                //Remove all items of the Elements list
                ElementsListInWord.Clear();

                var bbDic = new Dictionary<BuildingBlockTemplate, int>();

                //for every node gets the  build block
                foreach (var item in data)
                {
                    var currentTemplate = item.Value;

                    // if it does not have any template then it is considered as unknown template
                    if (currentTemplate == null)
                    {
                        // A null assignment is counted under the shared unknown template.
                        currentTemplate = _unknownTemplate;
                    }
                    else //Compares the values so it makes no diference if they are two different instances but with the same value
                    {
                        // Matches by value, on StereotypeUuid and Name, so separate instances
                        // describing one template count together under the first one seen.
                        var foundedBb = bbDic.Keys.FirstOrDefault(
                            p => p.StereotypeUuid.Equals(currentTemplate.StereotypeUuid) && p.Name.Equals(currentTemplate.Name));

                        if (foundedBb != null)
                        {
                            currentTemplate = foundedBb;
                        }
                    }

                    if (bbDic.ContainsKey(currentTemplate))
                    {
                        bbDic[currentTemplate]++;
                    }
                    else
                    {
                        bbDic.Add(currentTemplate, 1);
                    }
                }

                var hasAnyTemplates = false;

                //creates foreach stereotype a item in ElementsListInWord
                foreach (var item in bbDic)
                {
                    if (item.Key.Equals(_unknownTemplate))
                        continue;

                    string templateStereotypeUuid = item.Key.StereotypeUuid;

                    // The stereotype comes from the cached entry for the logged-in model, matched
                    // by Uuid. A missing cache entry throws; the catch logs it and keeps the rows
                    // added so far.
                    var bb = new ElementsFromWord(false) { Count = item.Value, Stereotype = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Stereotypes.FirstOrDefault(p => p.Uuid.Equals(templateStereotypeUuid)) };

                    bb.SetOriginalTemplate(item.Key.Name);

                    // A template whose stereotype is not in that model is shown as unknown, with
                    // the unknown template name as its original.
                    if (bb.Stereotype == null)
                    {
                        bb.Stereotype = _unknownStereotype;
                        bb.SetOriginalTemplate(_unknownTemplate.Name);
                    }
                        

                    //The result is if there are any templates
                    if (bb.PopulateWithTemplates(session))
                        hasAnyTemplates = true;

                    // the bb is added
                    ElementsListInWord.Add(bb);

                }

                _changedBuildingBlocks = new Dictionary<string, string>();

                // create an item with the unknown template and unknown stereotype. 
                // used for those stereotypes that does not have been
                //  associated to the IR4W client.
                if (bbDic.ContainsKey(_unknownTemplate))
                {
                    // As in the node-based overload, this row comes last and its populate result
                    // does not affect Apply.
                    var bb = new ElementsFromWord(false) { Count = bbDic[_unknownTemplate], Stereotype = _unknownStereotype };
                    bb.SetOriginalTemplate(_unknownTemplate.Name);
                    bb.PopulateWithTemplates(session);

                    ElementsListInWord.Add(bb);
                }

                (ApplyCommand as SimpleCommand).ChangeCanExecute(hasAnyTemplates);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("ChangeTemplateWindow", ex);
            }
        }

        /// <summary>
        /// Gets the template changes.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetTemplateChanges()
        {
            // The placeholder from a default-constructed row, the non-insertion text, is the value
            // that counts as no choice here.
            var nullSelection = new ElementsFromWord().NullSelectionItem;

            // Keeps rows whose current template differs from the original and is neither that
            // placeholder nor the no-templates message, then maps the original name to the chosen
            // name. Example: rows A to B and C to the placeholder give {A: B}.
            var changes = ElementsListInWord.Where(
                p => !p.OriginalTemplate.Equals(p.CurrentTemplate) && !p.CurrentTemplate.Equals(nullSelection)
                    && !p.CurrentTemplate.Equals(Resources.MessageNoTemplates))
                .ToDictionary(p => p.OriginalTemplate, p => p.CurrentTemplate);

            return changes;
        }

        /// <summary>
        /// Gets the templates for insert.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetTemplatesForInsert()
        {
            // Maps each row's stereotype Uuid to its current template, placeholders included.
            // After the node-based initialize, every row has a distinct Uuid, and the unknown row
            // uses the sentinel's Uuid.
            var configs = ElementsListInWord.ToDictionary(p => p.Stereotype.Uuid, p => p.CurrentTemplate);

            return configs;
        }
    }
}
