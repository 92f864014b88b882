using System.Windows.Controls;
using System.Windows.Input;

namespace RenmeNia.Windows.Controls
{
    public class ExtTextBox : TextBox
    {
        /// <summary>
        /// Provides watermark like functionality in OfficeRibbon parlance. "Hint" because there can be
        /// confusion between the hint texts here and help found on the office ribbon. Maintains 
        /// compatibility with a hint text found elsewhere.
        /// </summary>
        public string Hint { get; set; }

        /// <summary>
        /// Simulates KeyTip from OfficeRibbon API
        /// </summary>
        public string KeyTipAccessText { get; set; }

        /// <summary>
        /// Stores the text in ToolTip; the getter casts, so a non-string ToolTip set elsewhere
        /// throws InvalidCastException.
        /// </summary>
        public string ScreenTipDescription
        {
            get { return (string)ToolTip; }
            set { ToolTip = value; }
        }

        public ExtTextBox()
        {
        }

        /// <summary>
        /// Selects all text whenever keyboard focus arrives, so typing replaces the whole value.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            SelectAll();
        }
    }
}
