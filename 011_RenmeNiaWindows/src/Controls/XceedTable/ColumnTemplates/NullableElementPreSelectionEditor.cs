/*
 * Extends the element editor so that its clear button is shown. When ItemsSource is a non-empty
 * list, a combo box of that list takes the place of the display. Picking an item writes it into
 * Value once the control is loaded. A null, an empty list or anything that is not an IList hides
 * the combo box and brings the display back.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Element editor whose value can always be cleared. When the cell gives a list of elements to
    /// choose from, a combo box offers them in place of the display.
    /// </summary>
    internal class NullableElementPreSelectionEditor : ElementEditor
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(NullableElementPreSelectionEditor));

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private readonly ComboBox _preSelection;

        public NullableElementPreSelectionEditor()
        {
            NullValueButton.Visibility = Visibility.Visible;

            _preSelection = new ComboBox();
            _preSelection.VerticalAlignment = VerticalAlignment.Center;
            _preSelection.Visibility = Visibility.Collapsed;
            _preSelection.SelectionChanged += preSelection_SelectionChanged;
            Container.Children.Add(_preSelection);
        }

        void preSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection leaves Value unchanged, so the combo box never clears the cell;
            // clearing goes through the null-value button.
            if (IsLoaded && _preSelection.SelectedItem != null) Value = _preSelection.SelectedItem;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ItemsSourceProperty)
            {
                // An empty list counts as no list and is not handed to the combo box, so the
                // display stays visible instead of an empty drop-down.
                var list = e.NewValue as IList;
                bool hasList = list != null && list.Count > 0;
                _preSelection.ItemsSource = hasList ? list : null;
                _preSelection.Visibility = hasList ? Visibility.Visible : Visibility.Collapsed;
                Display.Visibility = hasList ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }
}
