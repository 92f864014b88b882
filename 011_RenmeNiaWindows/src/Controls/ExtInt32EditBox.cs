/*
 * Int32 editor that acts as a command source for a RoutedCommand using a
 * DoubleValueCommandParameter. Setting Command subscribes to its CanExecuteChanged and installs a
 * fresh parameter object. On each CanExecuteChanged, CanExecute is queried with that parameter.
 * The handler can report a current value through UpdatedValue and Handled; that value is copied
 * into the editor, and the result drives IsEnabledCore. Each value change stores the value in the
 * parameter and executes the command. Command must be a RoutedCommand and CommandParameter a
 * DoubleValueCommandParameter, since both are cast.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Editors;
using ActiproSoftware.Windows.Controls.Ribbon.Input;

namespace RenmeNia.Windows.Controls
{
    /// <summary>
    /// Custom Int32Editor, which supports simplified command extension. Used for zoom function on form design
    /// </summary>
    public class ExtInt32EditBox : Int32EditBox, ICommandSource
    {
        /// <summary>
        /// Starts false, so the box is disabled until CanExecuteChanged has run and the command
        /// reports that it can execute.
        /// </summary>
        private bool _canExecute;
        /// <summary>
        /// RoutedCommand passes CanExecuteChanged handlers on to CommandManager.RequerySuggested,
        /// which keeps only weak references, so this field keeps the handler alive.
        /// </summary>
        private EventHandler canExecuteChangedHandler;

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(ExtInt32EditBox), new PropertyMetadata(OnCommandChanged));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(ExtInt32EditBox));
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(ExtInt32EditBox));
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        public bool CommandResetsText { get; set; }

        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }
        private static void OnCommandChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            ((ExtInt32EditBox)dp).HookUpCommand((ICommand)e.OldValue, (ICommand)e.NewValue);
        }
        /// <summary>
        /// Dropping the old subscription first leaves at most one CanExecuteChanged handler
        /// attached at a time.
        /// </summary>
        private void HookUpCommand(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                this.RemoveCommand(oldCommand);
            }
            this.AddCommand(newCommand);
        }
        private void RemoveCommand(ICommand command)
        {
            EventHandler eventHandler = new EventHandler(this.CanExecuteChanged);
            // A new delegate for the same instance method compares equal to the subscribed one, so
            // removal works.
            command.CanExecuteChanged -= eventHandler;
        }
        private void AddCommand(ICommand command)
        {
            EventHandler eventHandler = new EventHandler(this.CanExecuteChanged);
            this.canExecuteChangedHandler = eventHandler;
            if (command != null)
            {
                command.CanExecuteChanged += this.canExecuteChangedHandler;
                // Replaces whatever CommandParameter was set before, including one set before
                // Command; a null command keeps the old parameter.
                this.CommandParameter = new DoubleValueCommandParameter();
            }
        }
        /// <summary>
        /// Disabled when either the base rules disable it or the command cannot execute.
        /// </summary>
        protected override bool IsEnabledCore
        {
            get
            {
                return base.IsEnabledCore && this._canExecute;
            }
        }
        private void CanExecuteChanged(object sender, EventArgs e)
        {
            if (this.Command != null)
            {
                DoubleValueCommandParameter doubleValueCommandParameter = (DoubleValueCommandParameter)this.CommandParameter;
                // The NaN sentinel and the cleared Handled flag mean that a CanExecute handler
                // which does not report a value leaves the editor untouched, or yields null if it
                // sets Handled without a value.
                doubleValueCommandParameter.UpdatedValue = double.NaN;
                doubleValueCommandParameter.Handled = false;
                this._canExecute = ((RoutedCommand)this.Command).CanExecute(this.CommandParameter, this.CommandTarget);
                if (doubleValueCommandParameter.Handled)
                {
                    int? num = null;
                    if (!double.IsNaN(doubleValueCommandParameter.UpdatedValue))
                    {
                        // Convert.ToInt32 rounds half to even, so an UpdatedValue of 150.5 becomes
                        // 150 and 151.5 becomes 152.
                        num = new int?(Convert.ToInt32(doubleValueCommandParameter.UpdatedValue));
                    }
                    int? value = base.Value;
                    int? num2 = num;
                    // The values count as equal when both are null or both hold the same number. A
                    // differing value also fires OnValueChanged, which executes the command with
                    // it.
                    if (!(value.GetValueOrDefault() == num2.GetValueOrDefault() & value.HasValue == num2.HasValue))
                    {
                        base.Value = num;
                    }
                }
            }
            // Re-evaluates IsEnabled so the new _canExecute takes effect; this runs even when
            // Command is null.
            base.CoerceValue(UIElement.IsEnabledProperty);
        }
        /// <summary>
        /// A null value is sent as 0, and every change, including one pushed in by
        /// CanExecuteChanged, executes the command.
        /// </summary>
        protected override void OnValueChanged(int? oldValue, int? newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            if (this.Command != null)
            {
                ((DoubleValueCommandParameter)this.CommandParameter).Value = (double)(base.Value.HasValue ? base.Value.Value : (int?)0);
                ((RoutedCommand)this.Command).Execute(this.CommandParameter, this.CommandTarget);
            }
        }
    }
}
