/*
 * Shows a modal window with one checkbox per entry, ticked when `selected` contains it, and
 * returns the labels still ticked once the window closes. The constructor fills `_container`, and
 * `GetSelectedEntries` reads it after `ShowDialog` returns. When the test setting is off, nothing
 * is shown.
 */
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using RenmeNia.Util.InternalDebug.Settings;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CheckBox = ActiproSoftware.Windows.Controls.Ribbon.Controls.CheckBox;
using StackPanel = System.Windows.Controls.StackPanel;

namespace RenmeNia.Dialog.Public.InternalDebug
{
    public class SwitchBox : Window
    {
        private StackPanel _container;


        /// <summary>
        /// gets Options
        /// </summary>
        public static List<string> GetOptions(List<string> entries, List<string> selected)
        {

            // With the setting off, the caller gets an empty list rather than its earlier
            // `selected` list.
            if (!TestSettingsTable.GetBoolValue("TestSettingsDialog"))
            {
                return new List<string>();
            }

            var box = new SwitchBox(entries, selected);
            // `ShowDialog` blocks until the window closes, so the read below sees the final tick
            // states.
            box.ShowDialog();
            return box.GetSelectedEntries();
            
        }

        private SwitchBox(List<string> entries, List<string> selected)
        {            
            WindowStyle = WindowStyle.SingleBorderWindow;
            Title = "Debug-Optionen";
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            MinWidth = 120;
            MinHeight = 120;
            Topmost = true;
            _container = new StackPanel();
            _container.Orientation = Orientation.Vertical;
            foreach (string entry in entries)
            {
                var cb = new CheckBox();
                cb.Label = entry;
                cb.IsChecked = selected.Contains(entry);
                _container.Children.Add(cb);
            }
            Content = _container;
        }


        private List<string> GetSelectedEntries()
        {
            var list = new List<string>();
            // The cast holds because the constructor adds only `CheckBox` children.
            foreach (CheckBox checkbox in _container.Children)
            {
                // A null `IsChecked` counts as unticked.
                if (!checkbox.IsChecked.GetValueOrDefault()) continue;                
                list.Add(checkbox.Label);
            }
            return list;
        }
    }
}
