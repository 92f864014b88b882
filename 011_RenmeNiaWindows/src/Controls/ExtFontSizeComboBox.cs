/*
 * Ribbon font-size combo box with the same Tab and Shift+Tab focus hand-off as the font-family
 * box. The text box's PreviewKeyDown is hooked on load, once the template's text box is found.
 * Enter parses the typed text as a double and commits it through Command with a Commit action.
 * Text that does not parse leaves Enter unhandled.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Input;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

namespace RenmeNia.Windows.Controls
{
    public class ExtFontSizeComboBox : FontSizeComboBox
    {
        public System.Windows.UIElement NextFocusElement { get; set; }

        public System.Windows.UIElement PrevFocusElement { get; set; }

        public ExtFontSizeComboBox()
        {

            this.Loaded += LoadedCb;
        }

        /// <summary>
        /// Stays subscribed until the template's text box is found, so a later Loaded can still
        /// attach the key handler.
        /// </summary>
        private void LoadedCb(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.TextBox box = this.Template.FindName("PART_EditableTextBox", this) as System.Windows.Controls.TextBox;
            if (box != null)
            {
                this.Loaded -= LoadedCb;
                box.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.PreviewKeyDownCb);
            }
        }

        private void PreviewKeyDownCb(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            if (key != Key.Tab)
            {
                if (key == Key.Return)
                {
                    double num = 0d;
                    // Parsing uses the current culture: "12.5" becomes 12.5 where the decimal
                    // separator is a dot, while "abc" fails and nothing is committed.
                    if (double.TryParse(this.Text, out num))
                    {
                        DoubleValueCommandParameter parameter1 = new DoubleValueCommandParameter();
                        parameter1.Action = ValueCommandParameterAction.Commit;
                        parameter1.Value = num;
                        this.Command.Execute(parameter1);
                        e.Handled = true;
                    }
                }
            }
            else
            {
                // Tab with no modifier or with Shift alone is always consumed, even with no focus
                // target set; other combinations pass through.
                if (Keyboard.Modifiers == ModifierKeys.None)
                {
                    if (this.NextFocusElement != null)
                        FocusHelper.Set(this.NextFocusElement);

                    e.Handled = true;
                }
                else if (Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    if (this.PrevFocusElement != null)
                        FocusHelper.Set(this.PrevFocusElement);

                    e.Handled = true;
                }
            }
        }
    }
}
