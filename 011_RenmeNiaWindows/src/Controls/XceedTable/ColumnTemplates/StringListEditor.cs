/*
 * Edits a cell through an editable combo box over the cell's list, with a right-docked jump button
 * that opens the value as a link. A separate TextBox bound to the combo box text copies each
 * change into Value once loaded. Selection changes reach the base editor only when an item is
 * actually selected. On the first Value change the jump button is shown only if the value passes
 * the link check, and that decision is kept for the control's lifetime.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class StringListEditor : EnumEditor
    {
        readonly private MultilineManager mlMan = new MultilineManager();
        private TextBox textComponent;
        /// <summary>
        /// CreateButton is static because it runs as the base constructor argument, before the
        /// instance exists. Its click handler is static too and reads the link from the button's
        /// Tag.
        /// </summary>
        public StringListEditor() : base(CreateButton())
        {
            ComboBoxCtrl.IsReadOnly = false;
            textComponent = new TextBox();
            var b = new System.Windows.Data.Binding();
            b.Source = ComboBoxCtrl;
            b.Path = new PropertyPath(ComboBox.TextProperty);
            textComponent.SetBinding(TextBox.TextProperty, b);
            textComponent.TextChanged += textComponent_TextChanged;

            // For when the up/down keys are pressed to select custom edit controls.
            PreviewKeyDown += PreviewKeyDownCb;
        }

        private void PreviewKeyDownCb(object sender, KeyEventArgs e)
        {
            // GetNextElement picks the target for the pressed key from this ordered pair of
            // controls. When it returns null, the key is left to the combo box.
            var keyedControl = GetNextElement(e.Key, new List<UIElement>() { SingleValueCtrl, CustomButton });
            if (keyedControl != null)
            {
                // Set focus to the next control in line.
                FocusHelper.Set(keyedControl);
                e.Handled = true;
            }
        }

        private void textComponent_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsLoaded) Value = textComponent.Text;
        }

        private static Button CreateButton()
        {
            var b = new Button();
            b.ImageSourceSmall = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/EditHyperlink_16.png"));
            b.ToolTip = Nls.NlsWin.PropJumpLink;
            b.Width = 16;
            b.Height = 16;
            b.Padding = new Thickness(0, 0, 2, 0);
            b.Margin = new Thickness(0);
            b.Click += btnClick;
            b.SetValue(System.Windows.Controls.DockPanel.DockProperty, System.Windows.Controls.Dock.Right);
            return b;
        }

        private static void btnClick(object sender, RoutedEventArgs e)
        {
            var b = sender as Button;
            if (b != null)
            {
                // Tag holds the value stored in OnPropertyChanged, so a null or non-string Tag
                // passes null to JumpToUrl.
                Util.FrameworkWrapper.FrameworkAccess.JumpToUrl(b.Tag as string, null);
            }
        }

        protected override void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ComboBoxCtrl.SelectedItem!=null)
                base.comboBox_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Null until the first Value change. Afterwards it stops the link check from running
        /// again, even when Value changes later.
        /// </summary>
        private bool? _hasJumpButton;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            mlMan.HandlePropertyChanged(TableCell, SingleValueCtrl);
            // Turn on jump button if the url could be valid.
            if (e.Property == ValueProperty && !_hasJumpButton.HasValue)
            {
                string val = null;
                // The value may arrive as a whole XTblCell, as CellValueConverter returns on
                // write-back, or as a plain string. Anything else yields null, which is passed to
                // the link check and stored in Tag.
                var tblCell = e.NewValue as Public.XTblCell;
                if (tblCell != null)
                    val = tblCell.Value as string;
                else
                    val = e.NewValue as string;
                _hasJumpButton = Util.ExtUri.IsValidLink(val);
                CustomButton.Tag = val;
                CustomButton.Visibility = (bool)_hasJumpButton ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
