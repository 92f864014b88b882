/*
 * WPF command hooks: CanExeCmd takes CanExecute routed event args and ExecuteCmd takes Executed
 * routed event args.
 */
using System.Windows.Input;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface ICommandDispatchable
    {
        bool CanExeCmd(object sender, CanExecuteRoutedEventArgs e);
        bool ExecuteCmd(object sender, ExecutedRoutedEventArgs e);
    }
}
