/*
 * Shows a non-modal window listing the entries of TestSettingsTable.Instance, with a group combo
 * box that filters the list and a button that saves the table. The chosen group is kept in a
 * static field, so a newly opened dialog starts with the last group chosen.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Util.InternalDebug.Settings
{
    /// <summary>
    /// Interaction logic for TestSettingsDialog.xaml
    /// </summary>
    public partial class TestSettingsDialog : Window
    {
        static string SelectedGroup = "<Alle Einträge>";

        public static void Open()
        {
            var window = new TestSettingsDialog();
            window.Show();
        }

        TestSettingsDialog()
        {
            InitializeComponent();

            uxSettingsList.ItemsSource = TestSettingsTable.Instance;
            uxGroupSelector.ItemsSource = TestSettingsTable.Groups;
            uxGroupSelector.Text = SelectedGroup;
        }

        void GroupSelectorSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedGroup = e.AddedItems[0] as string;
            uxSettingsList.Items.Filter = GroupFilter;
        }

        bool GroupFilter(object obj)
        {
            var selectedGroup = SelectedGroup;
            // This text must match the initial SelectedGroup value exactly, because it turns the
            // filter off and shows every entry.
            if (selectedGroup == "<Alle Einträge>")
                return true;

            return ((TestSettingsEntry)obj).Group == selectedGroup;
        }

        void ButtonBase_OnClick(object sender, RoutedEventArgs e) => TestSettingsTable.Instance.Save();
    }
}
