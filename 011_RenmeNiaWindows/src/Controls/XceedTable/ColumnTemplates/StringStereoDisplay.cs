/*
 * Shows a cell value as a single line. Multi-line text is cut at the first line feed, carriage
 * returns in that line are removed and an ellipsis is appended, overwriting the full text the base
 * class set. Example: "ab\r\ncd" displays as "ab..."; text without a line feed is shown unchanged,
 * and null as empty.
 */
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class StringStereoDisplay : StringDisplay
    {
        public StringStereoDisplay() { }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ValueProperty)
            {
                if (e.NewValue == null)
                {
                    textBlock.Text = "";
                }
                else
                {
                    string str = e.NewValue.ToString();
                    if (str.Contains("\n"))
                    {
                        string[] splitStr = str.Split(new char[] { '\n' });
                        textBlock.Text = splitStr[0].Replace("\r", "") + "...";
                    }
                    else
                    {
                        textBlock.Text = str;
                    }
                }
            }
        }
    }
}
