/*
 * Provides routed event arguments that carry the row element involved; the double-click subclass
 * adds no data and only gives double clicks their own argument type.
 */
using System.Windows;

namespace RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop
{
    public class MultiSelectorRowArgs : RoutedEventArgs
    {
        private FrameworkElement _Row;
        public virtual FrameworkElement Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        public MultiSelectorRowArgs(RoutedEvent routedEvent, FrameworkElement row) : base(routedEvent)
        {
            Row = row;
        }
    }

    public class MultiSelectorRowDoubleClickArgs : MultiSelectorRowArgs
    {
        public MultiSelectorRowDoubleClickArgs(RoutedEvent routedEvent, FrameworkElement row)
            : base(routedEvent, row) {}
    }
}
