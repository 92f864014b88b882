/*
 * Ribbon font-family combo box that takes over Tab and Enter in its editable text box, so focus
 * can move from a toolbar into a form. After load, once the template's text box is found, its
 * PreviewKeyDown is hooked. Plain Tab moves focus to NextFocusElement and Shift+Tab to
 * PrevFocusElement. Both keys are consumed even when the target is unset, so focus stays put.
 * Enter commits the selected family through Command with a Commit action, but only when the family
 * name is valid.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Input;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

namespace RenmeNia.Windows.Controls
{
    /*
     * Shortening Previous/Next Tabbing Funciton  - Developed to Support Tabbing from Toolbar to Form
     */

    public class ExtFontFamilyComboBox : FontFamilyComboBox
    {
        public System.Windows.UIElement NextFocusElement { get; set; }

        public System.Windows.UIElement PrevFocusElement { get; set; }

        public ExtFontFamilyComboBox()
        {
            this.Loaded += LoadedCb;
        }

        /// <summary>
        /// Unsubscribes only once the text box is found, so a later Loaded tries again if the
        /// template did not provide it yet.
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
                    FontFamily family = this.SelectedValue as FontFamily;
                    // With no selection or an invalid name, Enter is left unhandled and goes on to
                    // the combo box's own handling.
                    if (family != null && FontFamilyComboBox.IsValidFontFamilyName(family.Source))
                    {
                        FontFamilyValueCommandParameter parameter1 = new FontFamilyValueCommandParameter();
                        parameter1.Action = ValueCommandParameterAction.Commit;
                        parameter1.Value = family;
                        this.Command.Execute(parameter1);
                        e.Handled = true;
                    }
                }
            }
            else
            { 
                // Other modifier combinations, such as Ctrl+Tab, fall through unhandled.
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
