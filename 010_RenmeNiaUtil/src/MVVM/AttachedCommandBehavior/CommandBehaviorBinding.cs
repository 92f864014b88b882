namespace RenmeNia.Util.MVVM.AttachedCommandBehavior
{
    /// <summary>
    /// Binding of a command to the event of an element, executed through an <see cref="IExecutionStrategy"/>.
    /// </summary>
    public class CommandBehaviorBinding
    {
    }
}
