/*
 * Lists every installed license edition with its expiry date, preselects the active one and
 * reports the user's pick through the SelectedEdition dependency property. The constructor fills
 * two lists in the same order, display nodes for the list view and the edition values, so a row
 * index maps straight back to an edition. The list is bound and focused once the window has
 * loaded. OK or a double-click takes the selected row, while Cancel resets the property to the
 * active edition.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Help;
using RenmeNia.Windows;

namespace RenmeNia.Dialog.Public.EditionSelection
{
    /// <summary>
    /// Dialog to manage options for session, application and site edition.
    /// </summary>
    public partial class EditionDialog
    {
        public static readonly DependencyProperty SelectedEditionProperty =
            DependencyProperty.Register(nameof(SelectedEdition), typeof(LicenseEdition), typeof(EditionDialog));

        /// <summary>
        /// Index of the active edition within _textList; it stays 0 when no installed edition
        /// matches, and the last match wins if several do.
        /// </summary>
        private int _selectedIndex;
        private readonly ObservableCollection<EditionNode> _textList;
        //parallel list to _textList with LicenseEdition values for _textList items
        private readonly System.Collections.Generic.List<LicenseEdition> _editions;

        public EditionDialog ()
        {
            this.InitializeComponent();

            HelpStarter.CreateHelpStarter(this, "DLG_EDITION");

            _editions = LicenseManager.Instance.InstalledEditions;

            _textList = new ObservableCollection<EditionNode>();

            foreach (LicenseEdition e in _editions)
            {
                var li = LicenseManager.Instance.InstalledLicenseInfo(e);
                // The index is read before Add, so Count equals the position the new node will
                // get; with two nodes already added, a match here gets index 2.
                if (li.Edition == LicenseManager.Instance.Edition)
                    _selectedIndex = _textList.Count;
                _textList.Add(new EditionNode(EditionName(li.Edition), li.ExpiredDate));
            }

            Title = NlsDlg.EditionTitle;

            this.Loaded += ModalDialog_Loaded;
        }

        #region Methods

        void ModalDialog_Loaded (object sender, RoutedEventArgs e)
        {
            uxList.ItemsSource = _textList;
            uxList.SelectedIndex = _selectedIndex;
            FocusHelper.Set(uxList);
        }

        private void ListViewItem_DoubleClick (object sender, MouseButtonEventArgs e)
        {
            // A double-click reuses the OK path, and uxOK_Click never reads its event arguments,
            // so null is passed.
            uxOK_Click(sender, null);
        }

        private void ListViewItem_PreviewMouseLeftButtonDown (object sender, MouseButtonEventArgs e)
        {
            // This prevents ctrl + mouseclick selection
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                e.Handled = true;
            }
        }

        private void ListViewItem_PreviewKeyDown (object sender, KeyEventArgs e)
        {
            // This prevents ctrl + enter selection
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                e.Handled = true;
            }
        }

        private void uxOK_Click (object sender, RoutedEventArgs e)
        {
            // The list view shows _textList, which runs parallel to _editions, so the selected row
            // index picks the matching edition.
            SelectedEdition = _editions[uxList.SelectedIndex];
            DialogResult = true;
            Close();
        }

        private void uxCancel_Click (object sender, RoutedEventArgs e)
        {
            // Cancel still writes the property and leaves the active edition there, not any value
            // set before the dialog opened.
            SelectedEdition = LicenseManager.Instance.Edition;
            DialogResult = false;
            Close();
        }
        #endregion

        #region Local methods

        /// <summary>
        /// Builds a two-line display name for known editions, and any other value shows its enum
        /// name. EditionToImageConverter switches on these same literals, so a change here has to
        /// be made there too.
        /// </summary>
        private static string EditionName (LicenseEdition edition)
        {
            switch (edition)
            {
                case LicenseEdition.All:
                    return "Innovator\nEnterprise Edition";
                case LicenseEdition.BusinessAnalyst:
                    return "Innovator for Business Analysts\nProfessional Edition";
                case LicenseEdition.InformationArchitect:
                    return "Innovator for Information Architects\nProfessional Edition";
                case LicenseEdition.EnterpriseArchitect:
                    return "Innovator for Enterprise Architects\nProfessional Edition";
                case LicenseEdition.SoftwareArchitect:
                    return "Innovator for Software Architects\nProfessional Edition";
                case LicenseEdition.NoneAndReadOnly:
                    return "Innovator\nRead Only";
            }

            return edition.ToString();
        }
        #endregion

        #region Properties

        public virtual LicenseEdition SelectedEdition
        {
            get => (LicenseEdition) GetValue(SelectedEditionProperty);
            set => SetValue(SelectedEditionProperty, value);
        }
        #endregion Properties
    }
}
