using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SOLNONEX.Office.IR4W.UserControls.ViewModels;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Controls.Window;
using SOLNONEX.Office.Shared.Internationalization;

namespace SOLNONEX.Office.IR4W.UserControls
{
    /// <summary>
    /// Interaction logic for TemplateSelectionWindow.xaml
    /// </summary>
    public partial class TemplateSelectionWindow
    {
        /// <summary>
        ///     This instance will be used by the custom dialog used by this control.
        ///     Use this to save that reference of the dialog so we can send back messages
        ///     to it like DialogResult = true
        /// </summary>
        public ICustomWindow CustomParent { get; set; }

        /// <summary>
        /// Shown as the only combobox item when no template names are supplied.
        /// </summary>
        private readonly string _nobuildingBlocksAvailable;

        /// <summary>
        /// The label text is filled before the resource placeholder is read, so only the combobox
        /// path depends on the placeholder.
        /// </summary>
        public TemplateSelectionWindow(bool isTemplateSelection, string oldModel, string currentModel, string labelText)
        {
            InitializeComponent();
            InternationalizeTemplateSelection(isTemplateSelection, oldModel, currentModel, labelText);
            _nobuildingBlocksAvailable = global::SOLNONEX.Office.Shared.Internationalization.Resources.MessageNoTemplates;
        }

        public void InternationalizeTemplateSelection(bool isTemplateSelection, string oldModel, string currentModel, string labelText)
        {
            // Template selection shows the caller's text and keeps the default OK caption; the
            // other path formats the old and current model names and relabels the button.
            if (isTemplateSelection)
            {
                labelTemplateSel.AppendText(labelText);
                return;
            }
            labelTemplateSel.AppendText(string.Format(global::SOLNONEX.Office.Shared.Internationalization.Resources.TmpltSelLblStereotype, oldModel, currentModel));
            buttonTemplateSelector.Content = global::SOLNONEX.Office.Shared.Internationalization.Resources.TmpltSelBtnInsertStereotype;
        }

        /// <summary>
        ///     Changes Windows content with data from a different template.
        /// </summary>
        ///  <param name="templatesNameList">All the names of the templates.</param>
        public void ChangeTemplateWindowInitialize(List<string> templatesNameList)
        {
            try
            {
                // An empty list gets the placeholder added to the caller's own list, and OK is
                // disabled so the placeholder can never be confirmed as a template.
                if (templatesNameList.Count == 0)
                {
                    templatesNameList.Add(_nobuildingBlocksAvailable);
                    buttonTemplateSelector.IsEnabled = false;
                }

                // will bind all template names to the combobox
                comboboxTemplateSelector.ItemsSource = templatesNameList;
                comboboxTemplateSelector.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane(GetType().Name, ex);
            }
        }

        /// <summary>
        ///     Initialize combobox. The first index will be set.
        /// </summary>
        private void ComboBox_Initialized(object sender, EventArgs e)
        {
            try
            {
                var comboitem = sender as ComboBox;
                // Selects the first item so OK confirms a visible choice without the user opening
                // the list.
                comboitem.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane(GetType().Name, ex);
            }
        }


        /// <summary>
        ///     buttonTemplateSelector will effectively change the template. Function that will be called when pressed.
        /// </summary>
        private void buttonTemplateSelector_Click(object sender, RoutedEventArgs e)
        {
            // CustomParent must be set before the buttons are used, or these handlers throw.
            CustomParent.DialogResult = true;
        }

        private void buttontemplateCancel_Click(object sender, RoutedEventArgs e)
        {
            CustomParent.DialogResult = false;
        }
    }
}
