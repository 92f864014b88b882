using System.Windows.Input;
using ICSharpCode.AvalonEdit.Editing;

namespace RenmeNia.Controls.AvalonTextEditor.Search
{
    /// <summary>
    /// Binds the search commands of a text area to its search panel: Ctrl+F opens it, F3 and
    /// Shift+F3 step through the matches, Escape closes it.
    /// </summary>
    public class SearchInputHandler : TextAreaInputHandler
    {
        private readonly SearchPanelExtended _panel;

        internal SearchInputHandler(TextArea textArea, SearchPanelExtended panel)
            : base(textArea)
        {
            _panel = panel;
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Find, ExecuteFind));
            CommandBindings.Add(new CommandBinding(SearchCommands.FindNext, ExecuteFindNext, CanExecuteWhileOpen));
            CommandBindings.Add(new CommandBinding(SearchCommands.FindPrevious, ExecuteFindPrevious, CanExecuteWhileOpen));
            CommandBindings.Add(new CommandBinding(SearchCommands.CloseSearchPanelExtended, ExecuteClose, CanExecuteWhileOpen));
        }

        /// <summary>
        /// Lets F3 and Shift+F3 work from anywhere in the window, not only in the text area.
        /// </summary>
        public void RegisterGlobalCommands(CommandBindingCollection commandBindings)
        {
            commandBindings.Add(new CommandBinding(ApplicationCommands.Find, ExecuteFind));
            commandBindings.Add(new CommandBinding(SearchCommands.FindNext, ExecuteFindNext, CanExecuteWhileOpen));
            commandBindings.Add(new CommandBinding(SearchCommands.FindPrevious, ExecuteFindPrevious, CanExecuteWhileOpen));
        }

        private void ExecuteFind(object sender, ExecutedRoutedEventArgs e)
        {
            _panel.Open();
            _panel.Reactivate();
        }

        private void CanExecuteWhileOpen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !_panel.IsClosed;
        }

        private void ExecuteFindNext(object sender, ExecutedRoutedEventArgs e)
        {
            _panel.FindNext();
            e.Handled = true;
        }

        private void ExecuteFindPrevious(object sender, ExecutedRoutedEventArgs e)
        {
            _panel.FindPrevious();
            e.Handled = true;
        }

        private void ExecuteClose(object sender, ExecutedRoutedEventArgs e)
        {
            _panel.Close();
            e.Handled = true;
        }
    }
}
