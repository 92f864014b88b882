/*
 * A user control that offers a list of template strings in a combo box and reports confirm or
 * cancel to its host window. The three-argument constructor stores the two model names and the
 * mode flag, then writes the label and button text for that mode. _ChangeTemplateWindowInitialize
 * fills the Templates property, and SelectedItem reads and writes the combo box selection
 * directly. Both buttons set DialogResult on the parent, so the control has to be the direct child
 * of an ICustomWindow. Errors while filling or initialising are passed to ApplicationLogManager
 * instead of being thrown.
 */
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Controls.Window;
using SOLNONEX.Office.Shared.Internationalization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace SOLNONEX.Office.Shared.Controls.Template {
    /// <summary>
    /// Interaction logic for TemplateSelectionWindow.xaml
    /// </summary>
    public partial class TemplateSelectionWindow : UserControl {

        #region [-- DependencyProperty --]*/

        /// <summary>
        /// Registered with a null default, so Templates stays null until
        /// _ChangeTemplateWindowInitialize assigns a new collection.
        /// </summary>
        public static readonly DependencyProperty TemplatesProperty = DependencyProperty.Register("Templates", typeof(ObservableCollection<string>), typeof(TemplateSelectionWindow), new FrameworkPropertyMetadata(null));

        public ObservableCollection<string> Templates {
            get { return (ObservableCollection<string>)GetValue(TemplatesProperty); }
            set { SetValue(TemplatesProperty, value); }
        }

        #endregion

        /// <summary>
        /// Nothing is cached on this control; every get and set goes straight to
        /// comboboxTemplateSelector.
        /// </summary>
        public object SelectedItem {
            get { return comboboxTemplateSelector.SelectedItem; }
            set { comboboxTemplateSelector.SelectedItem = value; }
        }

        public string OldModel { get; private set; }
        public string CurrentModel { get; private set; }
        /// <summary>
        /// Wurd auf diesem Dialog eine Vorlagen Auswahl dargestellt.
        /// </summary>
        public bool IsTemplateSelection { get; private set; }

        /// <summary>
        /// Only the direct logical parent is checked, so an ICustomWindow further up the tree is
        /// not found and null is returned.
        /// </summary>
        public ICustomWindow CustomParent {
            get {
                if (this.Parent != null && this.Parent is ICustomWindow) {
                    return (ICustomWindow)this.Parent;
                }
                return null;
            }
        }

        /// <summary>
        /// Read once per instance at construction, so it uses the resource culture that is active
        /// at that moment.
        /// </summary>
        private string noBuildingBlocksAvailable = SOLNONEX.Office.Shared.Internationalization.Resources.MessageNoTemplates;

        public TemplateSelectionWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the named XAML elements exist before
        /// InternationalizeTemplateSelection writes into them.
        /// </summary>
        public TemplateSelectionWindow(bool isTemplateSelection, string oldModel, string currentModel)
            : this() {
            OldModel = oldModel;
            CurrentModel = currentModel;
            IsTemplateSelection = isTemplateSelection;
            InternationalizeTemplateSelection();
        }

        /// <summary>
        /// Text is appended, not replaced, so each extra call adds the label text again. In
        /// stereotype mode OldModel fills placeholder {0} and CurrentModel fills {1}, and the
        /// confirm button gets its own caption.
        /// </summary>
        public void InternationalizeTemplateSelection() {
            if (IsTemplateSelection) {
                labelTemplateSel.AppendText(SOLNONEX.Office.Shared.Internationalization.Resources.TmpltSelLblExcel);
            }
            else {
                labelTemplateSel.AppendText(string.Format(SOLNONEX.Office.Shared.Internationalization.Resources.TmpltSelLblStereotype, OldModel, CurrentModel));
                buttonTemplateSelector.Content = SOLNONEX.Office.Shared.Internationalization.Resources.TmpltSelBtnInsertStereotype;
            }
        }

        #region [-- Windows --]

        /// <summary>
        /// An empty list gets the no-templates message added to the caller's own list, and the
        /// confirm button is disabled, so only cancel remains. A non-empty list is copied into a
        /// new ObservableCollection that replaces any earlier one. A null list throws inside the
        /// try and is logged.
        /// </summary>
        public void _ChangeTemplateWindowInitialize(List<string> data) {
            try {
                if (data.Count == 0) {
                    data.Add(noBuildingBlocksAvailable);
                    buttonTemplateSelector.IsEnabled = false;
                }
                Templates = new ObservableCollection<string>(data);

            }
            catch (Exception ex) {
                ApplicationLogManager.ProcessError(ex, SOLNONEX.Office.Shared.Internationalization.Resources.ErrorMessageTitleChangeTemplate);
            }

        }

        #endregion  [-- Windows --]

        /// <summary>
        /// Preselects the first entry; a failure here is logged under the change-template title
        /// rather than thrown.
        /// </summary>
        private void ComboBox_Initialized(object sender, System.EventArgs e) {
            try {
                ((ComboBox)sender).SelectedIndex = 0;

            }
            catch (Exception ex) {
                ApplicationLogManager.ProcessError(ex, SOLNONEX.Office.Shared.Internationalization.Resources.ErrorMessageTitleChangeTemplate);
            }
        }

        /// <summary>
        /// Only signals the result through the parent; the caller reads the chosen value afterwards
        /// through SelectedItem.
        /// </summary>
        private void buttonTemplateSelector_Click(object sender, RoutedEventArgs e) {
            CustomParent.DialogResult = true;
        }

        private void buttontemplateCancel_Click(object sender, RoutedEventArgs e) {
            CustomParent.DialogResult = false;
        }
    }
}
