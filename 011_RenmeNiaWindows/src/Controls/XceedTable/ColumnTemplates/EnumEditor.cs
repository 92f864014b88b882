/*
 * Edits a value either as free text or as a choice from a list. A StringEditorTextBox and an
 * EnumComboBox share one grid cell, and only one of them is visible at a time. A non-empty
 * List<string> in ItemsSource shows the combo box; any other value shows the text box. The combo
 * box is read-only unless Options equals Enum_Editable, and that decides whether typed text or
 * selections update Value. Value changes flow back into whichever control holds items, and Data
 * tuples draw indent images through EnumDisplay.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RenmeNia.Windows.Controls.XceedTable.Public;
using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class EnumEditor : BaseTemplate
    {
        /// <summary>
        /// Registered as an inheriting attached property, so a value set on an ancestor element
        /// reaches this editor without being assigned directly.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.RegisterAttached("ItemsSource", typeof(object), typeof(EnumEditor),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        internal EnumComboBox ComboBoxCtrl;
        internal StringEditorTextBox SingleValueCtrl;
        protected Button CustomButton { get; private set; }

        public EnumEditor() : this(null)
        {
        }

        /// <summary>
        /// btn may be null. When it is given, it is added to the container before the grid and kept
        /// in CustomButton for subclasses.
        /// </summary>
        public EnumEditor(Button btn) : base()
        {
            if (btn != null)
            {
                CustomButton = btn;
                Container.Children.Add(btn);
            }

            // The grid has no rows or columns, so both controls overlap in the same cell and only
            // visibility decides which one is seen.
            var grid = new Grid();
            {
                grid.VerticalAlignment = VerticalAlignment.Stretch;
                grid.HorizontalAlignment = HorizontalAlignment.Stretch;
                {
                    DockPanel.SetDock(grid, Dock.Top);
                }
                ;
                Container.Children.Add(grid);
            }
            ;

            SingleValueCtrl = new StringEditorTextBox();
            {
                SingleValueCtrl.TextChanged += singleValue_TextChanged;
                SingleValueCtrl.VerticalAlignment = VerticalAlignment.Center;
                SingleValueCtrl.ContextMenu = null;
                {
                    DockPanel.SetDock(SingleValueCtrl, Dock.Top);
                }
                ;
                grid.Children.Add(SingleValueCtrl);
            }
            ;

            ComboBoxCtrl = new EnumComboBox();
            {
                {
                    // Editable but read-only shows the current text without allowing typing, so in
                    // this mode only selections drive Value.
                    ComboBoxCtrl.IsReadOnly = true;
                    ComboBoxCtrl.IsEditable = true;
                    ComboBoxCtrl.SelectionChanged += comboBox_SelectionChanged;
                }
                ;
                {
                    ComboBoxCtrl.ContextMenu = null;
                    ComboBoxCtrl.Margin = new Thickness(-3, 0, 0, 0);
                    ComboBoxCtrl.VerticalAlignment = VerticalAlignment.Center;
                    ComboBoxCtrl.HorizontalAlignment = HorizontalAlignment.Stretch;
                    ComboBoxCtrl.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                    ComboBoxCtrl.Background = System.Windows.Media.Brushes.Transparent;
                }
                ;
                ComboBoxCtrl.ContextMenu = null;
                // make the Combobox react to text change events as well
                ComboBoxCtrl.AddHandler(TextBox.TextChangedEvent, new TextChangedEventHandler(comboBox_TextChanged));
                this.ContextMenu = null;

                {
                    DockPanel.SetDock(ComboBoxCtrl, Dock.Top);
                }
                ;
                grid.Children.Add(ComboBoxCtrl);
            }
            ;

            // Starts in free-text mode until ItemsSource supplies a non-empty list.
            SingleValueCtrl.Visibility = System.Windows.Visibility.Visible;
            ComboBoxCtrl.Visibility = System.Windows.Visibility.Hidden;
        }

        void singleValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Reads OriginalSource, so nothing is written unless a TextBox raised the event; each
            // change copies the whole text into Value.
            var tbox = e.OriginalSource as TextBox;
            if (tbox != null)
            {
                var tmpVal = tbox.Text;
                Value = tmpVal;
            }
        }

        void comboBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Typed text reaches Value only when Options set Enum_Editable; in read-only mode
            // selection does this instead.
            if (ComboBoxCtrl.IsReadOnly)
                return;

            var tbox = e.OriginalSource as TextBox;
            if (tbox != null)
            {
                var tmpVal = tbox.Text;
                Value = tmpVal;
            }
        }

        protected virtual void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Works only in read-only mode. Comparing string forms keeps a repeat selection from
            // assigning Value again: with Value "Red", selecting "Red" leaves Value untouched.
            if (!ComboBoxCtrl.IsReadOnly) return;
            if (ComboBoxCtrl.SelectedItem != null)
                if (Value == null || ComboBoxCtrl.SelectedItem.ToString() != Value.ToString())
                    Value = ComboBoxCtrl.SelectedItem.ToString();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ItemsSourceProperty)
            {
                // Only a List<string> counts; an array, another enumerable or an empty list falls
                // to the else branch and shows the text box.
                var source = e.NewValue as List<string>;
                if (source != null && source.Count > 0)
                {
                    ComboBoxCtrl.ItemsSource = source;
                    {
                        ComboBoxCtrl.Visibility = System.Windows.Visibility.Visible;
                        SingleValueCtrl.Visibility = System.Windows.Visibility.Hidden;
                    }
                    ;
                    // Copies Value into the combo text, since Value may have been set before the
                    // items arrived.
                    ComboBoxCtrl.Text = Value == null ? "" : Value.ToString();
                }
                else
                {
                    ComboBoxCtrl.ItemsSource = null;
                    // Clearing Items too makes the Items.Count test in the Value branch see zero,
                    // so later values go to the text box.
                    ComboBoxCtrl.Items.Clear();
                    {
                        ComboBoxCtrl.Visibility = System.Windows.Visibility.Hidden;
                        SingleValueCtrl.Visibility = System.Windows.Visibility.Visible;
                    }
                    ;
                }
            }
            if (e.Property == OptionsProperty)
            {
                // This is an equality test, not a flag test: Enum_Editable combined with other
                // flags leaves the combo box read-only. No branch ever sets it back to read-only.
                if ((CellOptions) e.NewValue == CellOptions.Enum_Editable)
                {
                    ComboBoxCtrl.IsReadOnly = false;
                }
            }
            else if (e.Property == ValueProperty)
            {
                // The target is chosen by Items.Count rather than by visibility.
                if (ComboBoxCtrl.Items.Count > 0)
                    ComboBoxCtrl.Text = e.NewValue == null ? "" : e.NewValue.ToString();
                else
                    SingleValueCtrl.Text = e.NewValue == null ? "" : e.NewValue.ToString();
            }
            else if (e.Property == DataProperty)
            {
                // Uses the same indent drawing as EnumDisplay on this editor's container; the
                // images go before the custom button and the grid.
                if (e.NewValue is Tuple<int, int, int>)
                    EnumDisplay.HandleDataPropertyChanged(Container.Children, (Tuple<int, int, int>)e.NewValue);
            }
        }
    }
}
