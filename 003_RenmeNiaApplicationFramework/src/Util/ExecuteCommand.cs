using System.Windows;

using RenmeNia.Util;
using RenmeNia.Util.UndoRedo.RakHistory;


namespace RenmeNia.ApplicationFramework.Util;

/// <summary>
/// Both parameters are optional, so a callback can be called with no arguments; msg is nullable and
/// leadingBlanks defaults to 0.
/// </summary>
public delegate void ProtocolCallback(string? msg = null, int leadingBlanks = 0);

/// <summary>
/// A handler exposes only this flag; it does not define how a command is executed.
/// </summary>
public interface IExecuteCommandHandler {

    /// <summary>
    /// For special cases in which the caller needs to call the command
    /// regardless of whether the programmer has determined that the command can be executed with the <see cref="CommandWithExecuteHandler.CanExecute"/> method.
    /// 
    /// => CanExecute-method will not be contradicted (!CanExecute)
    /// </summary>
    public Flag IgnoreCanExecute { get; }
}
