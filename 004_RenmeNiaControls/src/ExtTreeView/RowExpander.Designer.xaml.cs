/*
 * Declares a control with no code of its own whose static constructor makes WPF look up its
 * default style by its own type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace RenmeNia.Controls.ExtTreeView
{
    public class RowExpander : System.Windows.Controls.Control
    {
        static RowExpander()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RowExpander), new FrameworkPropertyMetadata(typeof(RowExpander)));
        }
    }
}
