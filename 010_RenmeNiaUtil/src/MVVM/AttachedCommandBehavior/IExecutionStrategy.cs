namespace RenmeNia.Util.MVVM.AttachedCommandBehavior
{
    /// <summary>
    /// Exposes a method that executes a command.
    /// </summary>
    public interface IExecutionStrategy
    {
        #region Properties

        /// <summary>
        /// Gets/sets the attached behavior.
        /// </summary>
        CommandBehaviorBinding Behavior { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="parameter">The action parameter</param>
        void Execute(object parameter);

        #endregion Methods
    }
}
