/*
 * A multi-line, wrapping, plain-text box that takes its font family and size from the global
 * options. It remembers a baseline text so callers can ask whether the user has edited it. Only
 * when constructed with isSync does it get a ribbon-style context menu. SetText replaces both the
 * shown text and the baseline, and setting IsChanged to false accepts the current text as the new
 * baseline.
 */
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Command;
using ConfigurationFile = RenmeNia.Util.ConfigurationFile;
using RenmeNia.Windows.Controls.Ribbon;

namespace RenmeNia.Windows.Controls.RichText
{
    public class AsciiTextBox : TextBox
    {
        /// <summary>
        /// Baseline against which IsChanged compares; replaced by SetText and by setting IsChanged
        /// to false.
        /// </summary>
        private string _initialText;

        public AsciiTextBox(string text, bool isSync = false)
        {
            _initialText = text;

            Text = text;

            this.FontFamily = ConfigurationFile.GlobalOptions.AsciiTextFontFamily;
            // The option is in points and WPF sizes are in 1/96-inch units, so 12 pt becomes 12 *
            // 96 / 72 = 16.
            this.FontSize = ConfigurationFile.GlobalOptions.AsciiTextSize * 96d / 72d;
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
            TextWrapping = TextWrapping.Wrap;
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            if (isSync)
            {
                // Menu holding one Specification button, renamed and given a screen tip, followed
                // by a separator.
                this.ContextMenu = (ContextMenu)this.GetContextMenu();
            }
        }

        private ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextMenu GetContextMenu()
        {
            ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextMenu cm = new ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextMenu();
            RibbonButton button;
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu myMenu = new ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu();
            cm.Items.Add(myMenu);

            button = new RibbonButton(InoCommands.Specification);
            button.Rename(NlsMenu.Specification2);
            button.SetScreenTipHint(NlsMenu.Specification2TT);
            myMenu.Items.Add(button);
            myMenu.Items.Add(new ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator());

            return cm;
        }

        /// <summary>
        /// True when the text differs from the baseline, but null and empty count as equal. Setting
        /// true does nothing.
        /// </summary>
        public bool IsChanged
        {
            get { return Text != _initialText && !(string.IsNullOrEmpty(Text) && string.IsNullOrEmpty(_initialText)); }
            set
            {
                if (!value) _initialText = this.Text;
            }
        }

        /// <summary>
        /// The baseline is set before Text, so IsChanged reads false for the new text. Text is
        /// assigned only when it differs.
        /// </summary>
        public void SetText(string text)
        {
            _initialText = text;

            if (Text != text)
                Text = text;
        }
    }
}
