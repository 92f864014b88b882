using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using RenmeNia.IconLibrary;

namespace RenmeNia.Util.Public
{
    /// <summary>
    /// A routed command with the texts and images shown for it in ribbons, menus and tool tips.
    /// The commands of <see cref="Command.InoCommands"/> are declared in Command\cmddict.xaml.
    /// </summary>
    public class ExtCommand : RoutedUICommand
    {
        public ExtCommand()
        {
        }

        public ExtCommand(string identifier, string label)
        {
            Identifier = identifier;
            LabelTitle = label;
        }

        /// <summary> unique name of the command </summary>
        public string Identifier { get; set; }

        /// <summary> label in ribbons and menus </summary>
        public string LabelTitle
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary> shortcut as "Key" or "Modifiers Key" (c, s, a: Ctrl, Shift, Alt), e.g. "c Z" </summary>
        public string ShortcutText { get; set; }

        public string ToolTipText { get; set; }

        /// <summary> icon of the <see cref="IconLoader"/>, used where no image source is set </summary>
        public string IconName { get; set; }

        private ImageSource _smallImageSource;
        public ImageSource SmallImageSource
        {
            get { return _smallImageSource ?? (string.IsNullOrEmpty(IconName) ? null : IconLoader.Instance.GetSmallIcon(IconName)); }
            set { _smallImageSource = value; }
        }

        private ImageSource _largeImageSource;
        public ImageSource LargeImageSource
        {
            get { return _largeImageSource ?? (string.IsNullOrEmpty(IconName) ? null : IconLoader.Instance.GetLargeIcon(IconName)); }
            set { _largeImageSource = value; }
        }

        public ImageSource ToolTipImageSource { get; set; }

        public object Tag { get; set; }
    }
}
