/*
 * Builds a modal WPF message window entirely in code and reports which button closed it. Create
 * fills a TaskDialog with title, header, content and icon, and calls SetButtons, which turns the
 * standard button flags (in a fixed order) plus any custom TaskDialogButtonData into WPF buttons
 * that carry their data in Tag. ShowTaskDialog runs ShowDialog and wraps whatever OnButtonClick
 * stored in ResultButton; ShowAskBox maps that onto AskBoxResult. Escape closes the window without
 * a button, so the result is null, unless cancellation was turned off. Check boxes added with
 * AddCheckbox before showing stay with the caller, who reads them after the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using RenmeNia.Nls;

namespace RenmeNia.Windows.StandardDialog
{
    /// <summary>
    /// One button of a task dialog: a single TaskDialogButtons value and the text shown on it.
    /// </summary>
    public class TaskDialogButtonData
    {
        public TaskDialogButtonData(TaskDialogButtons button, string text = null)
        {
            // Only one flag (or a custom value above CustomBase) names a button.
            int value = (int)button;
            // value & (value - 1) clears the lowest set bit, so it is zero only for a single flag:
            // 4 & 3 = 0 passes, 6 & 5 = 4 throws, and 0 throws outright; values at or above
            // CustomBase skip the test.
            if (value < (int)TaskDialogButtons.CustomBase && (value == 0 || (value & (value - 1)) != 0))
                throw new ArgumentException(NlsDlg.TaskDialogButtonSingleValueException, "button");
            Button = button;
            // Without a text, the label comes from the type converter registered for
            // TaskDialogButtons.
            Text = text ?? TypeDescriptor.GetConverter(typeof(TaskDialogButtons)).ConvertToString(button);
        }

        public TaskDialogButtons Button { get; private set; }

        public string Text { get; private set; }
    }

    /// <summary>
    /// The outcome of a task dialog: the button pressed, or null when it was closed without one.
    /// </summary>
    public class TaskDialogResult
    {
        public TaskDialogResult(TaskDialogButtonData buttonData)
        {
            ButtonData = buttonData;
        }

        public TaskDialogButtonData ButtonData { get; private set; }
    }

    /// <summary>
    /// Modal message window with a header, a content, an icon and a row of buttons.
    /// </summary>
    public class TaskDialog : Window
    {
        /// <summary>
        /// Sets the left-to-right order of the standard buttons whatever the numeric values of the
        /// flags; a flag not in this list never produces a standard button.
        /// </summary>
        private static readonly TaskDialogButtons[] StandardOrder =
        {
            TaskDialogButtons.OK, TaskDialogButtons.Yes, TaskDialogButtons.No,
            TaskDialogButtons.Retry, TaskDialogButtons.Cancel, TaskDialogButtons.Close
        };

        private readonly TextBlock _header = new TextBlock { FontSize = 15, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8), Foreground = new SolidColorBrush(Color.FromRgb(0x00, 0x33, 0x99)) };
        private readonly ContentControl _content = new ContentControl();
        private readonly Image _icon = new Image { Width = 32, Height = 32, Margin = new Thickness(0, 0, 12, 0), VerticalAlignment = VerticalAlignment.Top };
        private readonly StackPanel _checkBoxes = new StackPanel { Orientation = Orientation.Vertical, VerticalAlignment = VerticalAlignment.Center };
        private readonly StackPanel _buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
        /// <summary>
        /// Only Create sets this; OnPreviewKeyDown reads it.
        /// </summary>
        private bool _allowDialogCancellation = true;

        /// <summary>
        /// Builds the visual tree in code; SizeToContent with a width between 320 and 640 lets
        /// wrapped text break at 640 instead of widening the window.
        /// </summary>
        public TaskDialog()
        {
            Title = NlsDlg.TaskDialogWindowTitle;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            MinWidth = 320;
            MaxWidth = 640;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            UseLayoutRounding = true;

            var body = new DockPanel { Margin = new Thickness(12) };
            DockPanel.SetDock(_icon, Dock.Left);
            body.Children.Add(_icon);
            var texts = new StackPanel();
            texts.Children.Add(_header);
            texts.Children.Add(_content);
            body.Children.Add(texts);

            // The footer band fills its width with the system control colour; the inner panel only
            // adds the padding.
            var footer = new DockPanel { Background = SystemColors.ControlBrush };
            // LastChildFill is off so the button row stays docked right instead of stretching over
            // the free space.
            var footerInner = new DockPanel { Margin = new Thickness(12, 8, 12, 8), LastChildFill = false };
            DockPanel.SetDock(_checkBoxes, Dock.Left);
            DockPanel.SetDock(_buttons, Dock.Right);
            footerInner.Children.Add(_checkBoxes);
            footerInner.Children.Add(_buttons);
            footer.Children.Add(footerInner);

            // The footer is added first so that, docked at the bottom, it takes its height before
            // the body fills what remains.
            var root = new DockPanel();
            DockPanel.SetDock(footer, Dock.Bottom);
            root.Children.Add(footer);
            root.Children.Add(body);
            Content = root;

            // PreviewKeyDown sees Escape before the focused control or an IsCancel button can
            // react to it.
            PreviewKeyDown += OnPreviewKeyDown;
        }

        /// <summary>
        /// The button pressed; null while the dialog is open or when it was closed without a button.
        /// </summary>
        public TaskDialogButtonData ResultButton { get; private set; }

        public string Header
        {
            get { return _header.Text; }
            set
            {
                _header.Text = value;
                // Collapsed, an empty header takes no space, its bottom margin included.
                _header.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public object Message
        {
            get { return _content.Content; }
            set { _content.Content = value; }
        }

        public TaskDialogIcon MainIcon
        {
            set
            {
                // GetIconSource gives null for any value it does not map, which hides the image
                // together with its right margin.
                _icon.Source = GetIconSource(value);
                _icon.Visibility = _icon.Source == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Replaces the button row: the standard buttons in their usual order, then the custom ones.
        /// </summary>
        public void SetButtons(TaskDialogButtons standardButtons, IEnumerable<TaskDialogButtonData> customButtons)
        {
            // Clearing first makes a second call replace the row instead of appending to it.
            _buttons.Children.Clear();
            // (standardButtons & b) == b keeps each listed flag that is set; for Yes, No and
            // Cancel the row is Yes, No, Cancel, followed by the custom buttons in their given
            // order.
            var all = StandardOrder.Where(b => (standardButtons & b) == b).Select(b => new TaskDialogButtonData(b)).ToList();
            if (customButtons != null)
                all.AddRange(customButtons);
            // Throws when neither the flags nor the custom list produce a button, because the
            // dialog could then only be left with Escape.
            if (all.Count == 0)
                throw new ArgumentException(NlsDlg.TaskDialogSetStandardButtonException, "standardButtons");
            foreach (var data in all)
            {
                var btn = new Button { Content = data.Text, MinWidth = 75, Margin = new Thickness(8, 0, 0, 0), Padding = new Thickness(8, 2, 8, 2), Tag = data };
                // Only the first button added becomes the Enter default, so a standard button
                // takes precedence over the custom ones.
                btn.IsDefault = _buttons.Children.Count == 0;
                // With cancellation turned off, Escape reaches the IsCancel button instead of
                // being handled in OnPreviewKeyDown.
                btn.IsCancel = data.Button == TaskDialogButtons.Cancel || data.Button == TaskDialogButtons.Close;
                btn.Click += OnButtonClick;
                _buttons.Children.Add(btn);
            }
        }

        public CheckBox AddCheckbox(string label)
        {
            var checkBox = new CheckBox { Content = label, Margin = new Thickness(0, 0, 12, 0) };
            // An empty label still adds the box, collapsed, and returns it, so callers can treat
            // every row alike.
            if (string.IsNullOrEmpty(label))
                checkBox.Visibility = Visibility.Collapsed;
            _checkBoxes.Children.Add(checkBox);
            return checkBox;
        }

        /// <summary>
        /// Shows the dialog modally; the result holds the button pressed or null.
        /// </summary>
        public TaskDialogResult ShowTaskDialog()
        {
            // ResultButton stays null unless OnButtonClick runs, so closing by Escape or by the
            // title bar yields a result without a button.
            ResultButton = null;
            ShowDialog();
            return new TaskDialogResult(ResultButton);
        }

        /// <summary>
        /// Shows a dialog made by CreateAskbox; see AskBox for how the buttons map.
        /// </summary>
        public AskBoxResult ShowAskBox()
        {
            TaskDialogButtonData data = ShowTaskDialog().ButtonData;
            // No button is read as Cancel.
            if (data == null)
                return AskBoxResult.Cancel;
            if (data.Button == TaskDialogButtons.OK || data.Button == TaskDialogButtons.Yes)
                return AskBoxResult.Yes;
            // No maps to No; Cancel, Close and every custom button map to Cancel.
            return data.Button == TaskDialogButtons.No ? AskBoxResult.No : AskBoxResult.Cancel;
        }

        /// <summary>
        /// The dialog is returned unshown so check boxes can be added before ShowAskBox. The header
        /// argument becomes the window title and the in-window header stays empty and collapsed.
        /// YesNo and OkCancel map directly, and any other value gives Yes, No and Cancel; Error,
        /// Info and Question map to their icons, and any other type shows Warning.
        /// </summary>
        public static TaskDialog CreateAskbox(Window owner, string header, string text, AskBoxType type, AskBoxButtons btns)
        {
            TaskDialogButtons buttons = btns == AskBoxButtons.YesNo ? TaskDialogButtons.Yes | TaskDialogButtons.No
                : (btns == AskBoxButtons.OkCancel ? TaskDialogButtons.OK | TaskDialogButtons.Cancel
                : TaskDialogButtons.Yes | TaskDialogButtons.No | TaskDialogButtons.Cancel);
            TaskDialogIcon icon = type == AskBoxType.Error ? TaskDialogIcon.Error
                : (type == AskBoxType.Info ? TaskDialogIcon.Information
                : (type == AskBoxType.Question ? TaskDialogIcon.Question : TaskDialogIcon.Warning));
            return Create(owner, null, text, header, buttons, icon, true, null);
        }

        public static TaskDialogResult Show(DependencyObject owner, string header, object content, string title, TaskDialogButtons standardButtons, TaskDialogIcon icon)
        {
            return ShowCore(owner, header, content, title, standardButtons, icon, true, new TaskDialogButtonData[0]);
        }

        public static TaskDialogResult Show(string header, string content, string title, TaskDialogButtons standardButtons, TaskDialogIcon icon)
        {
            return ShowCore(null, header, content, title, standardButtons, icon, true, new TaskDialogButtonData[0]);
        }

        /// <param name="allowDialogCancellation">When false, Escape does not close a dialog that has no Cancel or Close button.</param>
        public static TaskDialogResult ShowCore(DependencyObject owner, string header, object content, string title, TaskDialogButtons standardButtons, TaskDialogIcon icon, bool allowDialogCancellation, TaskDialogButtonData[] customButtons)
        {
            // Builds the dialog and shows it in one step, so the caller only gets the result.
            return Create(owner, header, content, title, standardButtons, icon, allowDialogCancellation, customButtons).ShowTaskDialog();
        }

        private static TaskDialog Create(DependencyObject owner, string header, object content, string title, TaskDialogButtons standardButtons, TaskDialogIcon icon, bool allowDialogCancellation, TaskDialogButtonData[] customButtons)
        {
            var dlg = new TaskDialog();
            // An empty title keeps the default title that the constructor set.
            if (!string.IsNullOrEmpty(title))
                dlg.Title = title;
            dlg.Header = header;
            // A string is wrapped in a wrapping TextBlock so long text breaks inside the window's
            // maximum width; any other content is shown as given.
            dlg.Message = content is string text ? new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap } : content;
            dlg.MainIcon = icon;
            dlg._allowDialogCancellation = allowDialogCancellation;
            dlg.SetButtons(standardButtons, customButtons);
            // The owner may be a window or any element inside one. Only a visible window becomes
            // owner and centres the dialog; otherwise the dialog stays centred on the screen.
            Window ownerWindow = owner as Window ?? (owner != null ? GetWindow(owner) : null);
            if (ownerWindow != null && ownerWindow.IsVisible)
            {
                dlg.Owner = ownerWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            return dlg;
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Tag holds the data that SetButtons attached; setting DialogResult closes the modal
            // window and returns from ShowDialog.
            ResultButton = (TaskDialogButtonData)((Button)sender).Tag;
            DialogResult = true;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && _allowDialogCancellation)
            {
                // Handled keeps Escape from also reaching an IsCancel button; Close without a
                // DialogResult leaves ResultButton null.
                e.Handled = true;
                Close();
            }
        }

        private static ImageSource GetIconSource(TaskDialogIcon icon)
        {
            System.Drawing.Icon sysIcon;
            switch (icon)
            {
                case TaskDialogIcon.Warning: sysIcon = System.Drawing.SystemIcons.Warning; break;
                case TaskDialogIcon.Error: sysIcon = System.Drawing.SystemIcons.Error; break;
                case TaskDialogIcon.Information: sysIcon = System.Drawing.SystemIcons.Information; break;
                case TaskDialogIcon.Question: sysIcon = System.Drawing.SystemIcons.Question; break;
                case TaskDialogIcon.Shield: sysIcon = System.Drawing.SystemIcons.Shield; break;
                default: return null;
            }
            // Converts the system icon's handle into a WPF bitmap; Int32Rect.Empty takes the whole
            // icon at its own size.
            return Imaging.CreateBitmapSourceFromHIcon(sysIcon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
