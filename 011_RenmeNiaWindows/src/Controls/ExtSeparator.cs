/*
 * Ribbon separator subclass that adds no behavior of its own.
 */
using System.Windows;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

namespace RenmeNia.Windows.Controls
{
    public class ExtSeparator : Separator
    {
        public ExtSeparator()
        {
        }
    }
}
