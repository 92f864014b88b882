using System.Windows.Controls;

namespace RenmeNia.Controls.CtrlArgXTextRep
{
    /// <summary>
    /// The panel whose text a CtrlArgXTextBoxAdorner edits.
    /// </summary>
    public class CtrlArgXTextRepBox : StackPanel
    {
    }
}
