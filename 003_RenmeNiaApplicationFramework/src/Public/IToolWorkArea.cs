/*
 * Work area for a tool window, identified by a ToolWindowType string.
 */
using System.Windows;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface IToolWorkArea : IWorkArea, IMessageHandable
    {
        string ToolWindowType { get; }
    }
}
