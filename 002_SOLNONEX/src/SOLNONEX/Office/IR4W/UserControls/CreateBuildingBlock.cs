using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.Word;
using Range = Microsoft.Office.Interop.Word.Range;
using RenmeNia.API.icw2elem;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;
using WordContentControl = Microsoft.Office.Interop.Word.ContentControl;

namespace SOLNONEX.Office.IR4W.UserControls
{
    /// <summary>
    /// The task pane's tab that makes and edits a requirement template: the user picks a type
    /// and a stereotype, writes the template in the document and puts the stereotype's value
    /// fields into it (a click on a field inserts a control for it at the selection), names it
    /// and saves it to the server as a building block of the stereotype.
    /// </summary>
    public class CreateBuildingBlock : UserControl
    {
        private WordContentControl _editedTemplate;

        public CreateBuildingBlock()
        {
            comboBoxTypes = new ComboBox();
            ComboBoxStereoTypes = new ComboBox { DisplayMemberPath = "Name" };
            textBoxName = new TextBox();
            listViewValueFields = new ListView { DisplayMemberPath = "Name" };
            buttonSave = new Button { Content = Shared.Internationalization.Resources.CreateBBBtSaveBB };
            comboBoxTypes.SelectionChanged += (sender, e) => FilterStereotypes();
            ComboBoxStereoTypes.SelectionChanged += (sender, e) => ListValueFields(ComboBoxStereoTypes.SelectedItem as IStereotype);
            buttonSave.Click += (sender, e) => SaveTemplate();
            listViewValueFields.MouseDoubleClick += (sender, e) => InsertValueField(listViewValueFields.SelectedItem as ITableCell);
            var panel = new StackPanel();
            panel.Children.Add(comboBoxTypes);
            panel.Children.Add(ComboBoxStereoTypes);
            panel.Children.Add(textBoxName);
            panel.Children.Add(listViewValueFields);
            panel.Children.Add(buttonSave);
            Content = panel;
        }

        public ComboBox comboBoxTypes { get; }

        public ComboBox ComboBoxStereoTypes { get; }

        public TextBox textBoxName { get; }

        public ListView listViewValueFields { get; }

        public Button buttonSave { get; }

        public bool IsEditingMode { get; set; }

        /// <summary>
        /// IDs of the value field controls put into the document for the new template.
        /// </summary>
        public List<string> IDsOfCreationFields { get; set; } = new List<string>();

        /// <summary>
        /// The requirement control whose template is being edited.
        /// </summary>
        public WordContentControl EditedTemplate => _editedTemplate;

        public Range EditedTemplateRange => _editedTemplate?.Range;

        private List<IStereotype> _stereotypes = new List<IStereotype>();

        public void EditedTemplateAssign(WordContentControl template)
        {
            _editedTemplate = template;
        }

        /// <summary>
        /// The stereotypes a template may be made for.
        /// </summary>
        public void PopulateStereotypesItemSource(List<IStereotype> stereotypes)
        {
            _stereotypes = stereotypes ?? new List<IStereotype>();
            ComboBoxStereoTypes.ItemsSource = _stereotypes;
        }

        /// <summary>
        /// The types of the model's stereotypes; with a stereotype, its type is chosen.
        /// </summary>
        public void UpdateTypesList(PlugInClone session, string stereotypeUuid)
        {
            var types = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].GetTypeConnection;
            comboBoxTypes.ItemsSource = types;
            comboBoxTypes.SelectedItem = string.IsNullOrEmpty(stereotypeUuid) ? null : types.FirstOrDefault(t => t.Stereotypes.Contains(stereotypeUuid));
        }

        private void FilterStereotypes()
        {
            var type = comboBoxTypes.SelectedItem as TypeInterpreter;
            if (type != null && ComboBoxStereoTypes.IsEnabled)
                ComboBoxStereoTypes.ItemsSource = _stereotypes.Where(s => type.Stereotypes.Contains(s.Uuid)).ToList();
        }

        /// <summary>
        /// Chooses the stereotype and lists its value fields.
        /// </summary>
        public void PopulateControlForStereotype(PlugInClone session, string stereotypeUuid)
        {
            var stereotype = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Stereotypes.FirstOrDefault(s => s.Uuid == stereotypeUuid);
            if (stereotype == null)
                return;
            ComboBoxStereoTypes.ItemsSource = new List<IStereotype> { stereotype };
            ComboBoxStereoTypes.SelectedIndex = 0;
        }

        /// <summary>
        /// The value fields of the chosen stereotype; pictures, headers and fields of no type
        /// can't be put into a template.
        /// </summary>
        private void ListValueFields(IStereotype stereotype)
        {
            listViewValueFields.ItemsSource = stereotype?.Cells.Values.Where(c => c.Type != Shared.Enums.TYPE.Picture && c.Type != Shared.Enums.TYPE.Header && c.Type != Shared.Enums.TYPE.Unspecified).ToList();
        }

        /// <summary>
        /// Saves the template: an edited one through the ribbon, whose new version then goes to the
        /// requirements that use it; a new one from the selection, which must hold a field put in for it.
        /// </summary>
        private void SaveTemplate()
        {
            var session = DocumentSessionManager.Instance.SessionGet(Globals.ThisAddIn.GetUUIDOfDocument());
            if (session == null)
                return;
            try
            {
                if (EditedTemplate != null)
                {
                    if (Globals.Ribbons.InnoreqRibbon.SaveEditedTemplate(session) && EditedTemplate != null)
                    {
                        session.TaskPane.IsUpdateOfTemplate = true;
                        Globals.ThisAddIn.ExitingAnEditedTemplate(session);
                    }
                    return;
                }
                var title = Shared.Internationalization.Resources.CreateBBMessageTitle;
                var range = Globals.ThisAddIn.Application.Selection.Range;
                if (string.IsNullOrEmpty(textBoxName.Text))
                    WindowManager.ShowError(Shared.Internationalization.Resources.MessageSaveTemplateNoName, title, MessageBoxButton.OK);
                else if (!(ComboBoxStereoTypes.SelectedItem is IStereotype))
                    WindowManager.ShowError(Shared.Internationalization.Resources.MessageSaveTemplateNoStereotype, title, MessageBoxButton.OK);
                else if (!range.ContentControls.Cast<WordContentControl>().Any(c => IDsOfCreationFields.Contains(c.ID)))
                    WindowManager.ShowError(Shared.Internationalization.Resources.MessageSaveTemplateNoRange, title, MessageBoxButton.OK);
                else if (SaveBuildingBlock(session, range, textBoxName.Text))
                    Globals.Ribbons.InnoreqRibbon.TabCreateVisibility(session);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("CreateBuildingBlock", ex);
            }
        }

        /// <summary>
        /// Puts a control for the value field at the selection: Tag its identifier, Title its type.
        /// </summary>
        private void InsertValueField(ITableCell cell)
        {
            if (cell == null)
                return;
            var range = Globals.ThisAddIn.Application.Selection.Range;
            range.Text = cell.Name ?? cell.Identifier;
            var control = range.Document.ContentControls.Add(cell.Type == Shared.Enums.TYPE.RichText ? WdContentControlType.wdContentControlRichText : WdContentControlType.wdContentControlText, range);
            control.Tag = cell.Identifier;
            control.Title = cell.Type.ToString();
            control.SetPlaceholderText(null, null, cell.Name ?? cell.Identifier);
            IDsOfCreationFields.Add(control.ID);
        }

        /// <summary>
        /// Locks the value fields of the stereotype in the range: only the template's own text may be changed.
        /// </summary>
        public void SetLockContentControls(Range range, IStereotype stereotype)
        {
            foreach (WordContentControl control in range.ContentControls)
            {
                if (control.Tag != null && stereotype != null && stereotype.Cells.ContainsKey(control.Tag))
                    control.LockContents = true;
            }
        }

        /// <summary>
        /// Saves the range as a new template of the chosen stereotype on the server.
        /// </summary>
        public bool SaveBuildingBlock(PlugInClone session, Range range, string templateName)
        {
            var stereotype = ComboBoxStereoTypes.SelectedItem as IStereotype;
            if (stereotype == null || range == null || string.IsNullOrEmpty(templateName))
                return false;
            try
            {
                var template = NewTemplate(session, stereotype, range, templateName);
                using (var stream = Serialize(template))
                {
                    if (session.ApplicationController.CreateBuildingBlock(stereotype, session.TaskPane.Janus.LoggedInModel, stream, templateName, K_OFFICE.K_WORD) == null)
                        return false;
                }
                Globals.Ribbons.InnoreqRibbon._AddNewTypeEntry(session, template, session.TaskPane.Janus.LoggedInModel);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("CreateBuildingBlock", ex);
            }
            return false;
        }

        /// <summary>
        /// Writes the edited template over the existing building block of that name.
        /// </summary>
        public bool UpdateTemplateOnServer(PlugInClone session, IBuildingBlock existing, string templateName)
        {
            var stereotype = ComboBoxStereoTypes.SelectedItem as IStereotype;
            if (stereotype == null || EditedTemplateRange == null)
                return false;
            try
            {
                var template = NewTemplate(session, stereotype, EditedTemplateRange, templateName);
                using (var stream = Serialize(template))
                    session.ApplicationController.UpdateBuildingBlock(existing, templateName, stream);
                Globals.Ribbons.InnoreqRibbon._AddNewTypeEntry(session, template, session.TaskPane.Janus.LoggedInModel);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("CreateBuildingBlock", ex);
            }
            return false;
        }

        /// <summary>
        /// Every requirement in the document that uses the template (by name) gets its new version.
        /// </summary>
        public void ChangeAllTemplatesOfRequirements(PlugInClone session, string templateName, BuildingBlockTemplate template)
        {
            if (template == null)
                return;
            var ribbon = Globals.Ribbons.InnoreqRibbon;
            foreach (var item in session.TaskPane.Janus.ExistingBuildingBlocksInDocument.GetAllBuildingBlocksForChange(session, session.TaskPane.Janus.LoggedInModel).ToList())
            {
                if (item.Value.Name == templateName && item.Value.StereotypeUuid == template.StereotypeUuid)
                    ribbon._ChangeBuildingBlockTemplateOfControl(session, template, Globals.ThisAddIn.GetContentControlByID(session, item.Key));
            }
        }

        private static BuildingBlockTemplate NewTemplate(PlugInClone session, IStereotype stereotype, Range range, string templateName)
        {
            var model = session.TaskPane.Janus.LoggedInModel;
            return new BuildingBlockTemplate(stereotype, templateName)
            {
                Range = range.WordOpenXML,
                DateCreated = DateTime.Now,
                Model = model.Name,
                ModelType = model.ModelType
            };
        }

        private static Stream Serialize(BuildingBlockTemplate template)
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, template);
            stream.Position = 0;
            return stream;
        }
    }
}
