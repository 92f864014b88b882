/*
 * Provides the plain text editor for table cells and the borderless, transparent text box it
 * shares with other editors. Typing flows from the text box through textBox_TextChanged into
 * Value. Value changes flow back into the text box in OnPropertyChanged, after MultilineManager
 * has adjusted the box for the cell.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class StringEditor : BaseTemplate
    {
        protected StringEditorTextBox textBox;

        internal event TextChangedEventHandler TextChanged;

        protected MultilineManager MultilineMan = new MultilineManager();
        public StringEditor()
        {
            textBox = new StringEditorTextBox();
            textBox.TextChanged += new TextChangedEventHandler(textBox_TextChanged);
            Container.Children.Add(textBox);
        }

        void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Before Loaded, text changes come from OnPropertyChanged setting the initial value,
            // so Value is not written back; TextChanged listeners are still notified either way.
            if (IsLoaded) Value = textBox.Text;
            if (TextChanged != null) TextChanged(sender, e);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (MultilineMan != null)
            {
                MultilineMan.HandlePropertyChanged(TableCell, textBox);
            }
            if (e.Property == ValueProperty)
            {
                if (e.NewValue == null) textBox.Text = "";
                else textBox.Text = e.NewValue.ToString();
            }
        }
    }

    public class StringEditorTextBox : ExtTextBox
    {
        public StringEditorTextBox()
        {
            Padding = new Thickness(0);
            Margin = new Thickness(0, -1, 0, 0);
            BorderThickness = new Thickness(0);
            Background = Brushes.Transparent;
            ContextMenu = null;
            VerticalAlignment = VerticalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            Loaded += textBox_Loaded;
            GotKeyboardFocus += textBox_GotKeyboardFocus;
            PreviewMouseLeftButtonDown += textBox_PreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// A click on a box without keyboard focus is consumed and handed to FocusHelper.Set
        /// instead of placing the caret. Focus then triggers the select-all handler.
        /// </summary>
        private void textBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsKeyboardFocusWithin)
            {
                e.Handled = true;
                FocusHelper.Set(this);
            }
        }

        private void textBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// On load the caret moves to the end and all text is selected, so typing replaces the
        /// whole value.
        /// </summary>
        private void textBox_Loaded(object sender, RoutedEventArgs e)
        {
            CaretIndex = Text.Length;
            SelectAll();
        }
    }
}
