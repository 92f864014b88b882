/*
 * A Border subclass that adds nothing of its own.
 */
using System;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls.TreeGrid.Converter
{
    class TreeGridCheckboxChildrenCheckedControl: Border
    {
        public TreeGridCheckboxChildrenCheckedControl()
        { }
    }
}
