/*
 * Edits a cell in a text box with a "..." button that calls handleMore. Single-line values can be
 * typed directly. A value containing a line feed makes the box read-only and shows only its first
 * line with an ellipsis, so it cannot be typed over in the box.
 */
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using RenmeNia.Windows.Controls.XceedTable.Public;
using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class StringStereoEditor : BaseTemplate
    {
        protected StringEditorTextBox EditCtrl;
        protected Button MoreButton;

        internal event TextChangedEventHandler TextChanged;

        public StringStereoEditor()
        {
            // String Edit control.
            EditCtrl = new StringEditorTextBox();
            EditCtrl.TextChanged += textBox_TextChanged;

            // Edit button.
            MoreButton = new Button();
            MoreButton.Label = "...";
            MoreButton.ToolTip = Nls.NlsWin.PropEditProperty;
            MoreButton.Width = MoreButton.Height = 16;
            MoreButton.Margin = new Thickness(0, -1, 1, -1);
            MoreButton.HorizontalAlignment = HorizontalAlignment.Right;
            MoreButton.Click += new System.EventHandler<ExecuteRoutedEventArgs>(MoreButtonClickCb);
            MoreButton.SetValue(DockPanel.DockProperty, Dock.Right);

            // Add Controls.
            Container.Children.Add(MoreButton);
            Container.Children.Add(EditCtrl);
        }

        /// <summary>
        /// Declared with RoutedEventArgs but attached as
        /// EventHandler&lt;ExecuteRoutedEventArgs&gt;. This compiles through delegate parameter
        /// contravariance, since ExecuteRoutedEventArgs must derive from RoutedEventArgs.
        /// </summary>
        protected void MoreButtonClickCb(object sender, RoutedEventArgs e)
        {
            handleMore();
        }

        void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Values set before Loaded come from OnPropertyChanged itself and are not written
            // back.
            // The shortened text of a read-only multi-line value is never written back either.
            if (IsLoaded && !EditCtrl.IsReadOnly) Value = EditCtrl.Text;
            if (TextChanged != null) TextChanged(sender, e);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ValueProperty)
            {
                if (e.NewValue == null)
                {
                    EditCtrl.Text = "";
                }
                else
                {
                    string str = e.NewValue.ToString();
                    // Example: "line1\r\nline2" sets IsReadOnly and shows "line1..."; "abc" clears
                    // it and shows "abc". IsReadOnly is set before Text, so the TextChanged this
                    // causes sees the new flag. The shortened text is therefore never written
                    // back, while single-line text is written back unchanged.
                    if (str.Contains("\n"))
                    {
                        EditCtrl.IsReadOnly = true;
                        string[] splitStr = str.Split(new char[] { '\n' });
                        EditCtrl.Text = splitStr[0].Replace("\r", "") + "...";
                    }
                    else
                    {
                        EditCtrl.IsReadOnly = false;
                        EditCtrl.Text = str;
                    }
                }
            }
        }
    }
}
