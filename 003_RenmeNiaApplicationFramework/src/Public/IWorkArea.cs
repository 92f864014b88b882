/*
 * Base work area contract with a settable ElementSet selection, a selection propagation type and
 * the same two WPF command hooks that ICommandDispatchable declares.
 */
using System.Windows;
using System.Windows.Input;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface IWorkArea : IMessageHandable
    {
        ElementSet Selection { get; set; }

        SelectionType SelectionPropagation { get; }

        bool CanExeCmd(object sender, CanExecuteRoutedEventArgs e);
        bool ExecuteCmd(object sender, ExecutedRoutedEventArgs e);
    }
}
