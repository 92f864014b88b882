using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Base of the cell display and editor templates: the controls sit in Container, the cell's
    /// value, read-only state, options and data arrive through the dependency properties.
    /// </summary>
    internal class BaseTemplate : UserControl
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(BaseTemplate));
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(BaseTemplate));
        public static readonly DependencyProperty OptionsProperty =
            DependencyProperty.Register("Options", typeof(CellOptions), typeof(BaseTemplate), new PropertyMetadata(CellOptions.None));
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BaseTemplate));

        protected DockPanel Container { get; private set; }

        public BaseTemplate()
        {
            Container = new DockPanel();
            Content = Container;
        }

        /// <summary>
        /// The cell (display templates) or, while edited, the cell or the text typed into it.
        /// </summary>
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public CellOptions Options
        {
            get { return (CellOptions)GetValue(OptionsProperty); }
            set { SetValue(OptionsProperty, value); }
        }

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        /// <summary>
        /// The cell shown; the template's data context is the grid cell's content.
        /// </summary>
        protected XTblCell TableCell
        {
            get { return Value as XTblCell ?? DataContext as XTblCell; }
        }

        /// <summary>
        /// The cell's value when a whole cell is given, else the value itself.
        /// </summary>
        protected static object CellValue(object value)
        {
            var cell = value as XTblCell;
            return cell != null ? cell.Value : value;
        }

        protected void handleMore()
        {
            handleButton(XTblCellButtonType.More);
        }

        protected void handleRemove()
        {
            handleButton(XTblCellButtonType.Remove);
        }

        /// <summary>
        /// Hands a button press on to the cell's column.
        /// </summary>
        protected void handleButton(XTblCellButtonType buttonType)
        {
            var cell = TableCell;
            if (cell != null && cell.Column != null && cell.Column.ButtonPress != null)
            {
                cell.Column.ButtonPress(cell, buttonType);
            }
        }

        /// <summary>
        /// For the up and down keys: the next visible element of the list before or after the one
        /// that holds the focus; null when there is none in that direction or another key was
        /// pressed.
        /// </summary>
        protected UIElement GetNextElement(Key key, List<UIElement> elements)
        {
            int step = key == Key.Down ? 1 : key == Key.Up ? -1 : 0;
            if (step == 0)
            {
                return null;
            }
            int pos = elements.FindIndex(el => el != null && el.IsKeyboardFocusWithin);
            for (int i = pos + step; i >= 0 && i < elements.Count; i += step)
            {
                if (elements[i] != null && elements[i].IsVisible && elements[i].Focusable)
                {
                    return elements[i];
                }
            }
            return null;
        }
    }
}
