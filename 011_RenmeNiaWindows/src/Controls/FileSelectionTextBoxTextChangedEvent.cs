/*
 * Delegate with the same parameters as TextChangedEventHandler, taking WPF text-change arguments.
 */
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls
{
    public delegate void FileSelectionTextBoxTextChangedEvent(object sender, TextChangedEventArgs e);
}
