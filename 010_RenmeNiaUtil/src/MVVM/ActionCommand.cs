/*
 * Wraps delegates as a WPF ICommand that also carries display data (label, icons, tooltip) and a
 * tag of any type. Every shorter constructor leads into the full one, which rejects a null execute
 * delegate. CanExecute and Execute pass the parameter straight to the stored delegates, and WPF
 * asks CanExecute again whenever its CommandManager suggests a requery.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace RenmeNia.Util.MVVM
{

    public class ActionCommand : ICommand
    {
        /// <summary>
        /// Optional; when null, the command always counts as executable.
        /// </summary>
        readonly Predicate<object> canExecute;
        readonly Action<object> execute;
        readonly object tag;
        readonly string label;
        readonly string smallIcon;
        readonly string largeIcon;
        readonly string toolTipText;

        public object Tag { get => tag;}
        public string Label { get => label;}
        public string SmallIcon { get => smallIcon;}
        public string LargeIcon { get => largeIcon;}
        public string ToolTipText { get => toolTipText;}

        /// <summary>
        /// Passes null as the label, so Label is null rather than empty here and in the
        /// two-delegate overload.
        /// </summary>
        public ActionCommand(Action<object> execute) : this(execute, null,null,"","","",null)
        {
        }

        public ActionCommand(Action<object> execute, Predicate<object> canExecute)
            : this(execute, canExecute,null, "", "", "", null)
        {
        }

        /// <summary>
        /// Resolves to the (execute, canExecute, tag) overload, so the whole args array becomes
        /// Tag, even when it is empty, and its elements are not unpacked.
        /// </summary>
        public ActionCommand(Action<object> execute, params object[] args)
            : this(execute,null,(object)args)
        {
        }

        public ActionCommand(Action<object> execute, Predicate<object> canExecute, object tag )
            : this(execute, canExecute, "", "", "", "", tag)
        {
        }

        /// <summary>
        /// Creates a new command.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        public ActionCommand(Action<object> execute, Predicate<object> canExecute = null, string label = "", string smallIcon = "", string largeIcon = "", string toolTipText = "",object tag = null)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            this.execute = execute;
            this.canExecute = canExecute;

            this.label = label;
            this.smallIcon = smallIcon;
            this.largeIcon = largeIcon;
            this.toolTipText = toolTipText;
            this.tag   = tag;
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // Without a predicate, every parameter value yields true, null included.
            return canExecute == null ? true : canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers subscribe to the global RequerySuggested event, so callers never raise this
            // event themselves; CommandManager.InvalidateRequerySuggested forces a re-check.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
