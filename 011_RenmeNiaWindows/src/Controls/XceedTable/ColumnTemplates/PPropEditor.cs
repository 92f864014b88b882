/*
 * Shows a property cell's value as text beside three toggle switches labelled P, N and NN. Each
 * switch's checked state mirrors one flag of Options and is refreshed whenever Options changes. A
 * click is passed through handleButton to the column's ButtonPress delegate with the matching
 * button type, but only when the cell, its column and the delegate are all present. Value appears
 * through its ToString, or as empty text when it is null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Editor for property cells: the value and three switches (primary, null, not null) that
    /// show the cell's options. A press is handed on as a button press of that kind; the options
    /// change only when the cell's options do.
    /// </summary>
    internal class PPropEditor : BaseTemplate
    {
        private readonly TextBlock textBlock;
        private readonly ToggleButton primaryButton;
        private readonly ToggleButton nullButton;
        private readonly ToggleButton notNullButton;

        public PPropEditor()
        {
            // Right-docked children stack from the right edge inward, so the switches appear as P,
            // N, NN from left to right; the text block is added last and, as the panel's last
            // child, fills the space to their left.
            notNullButton = createSwitch("NN", CellOptions.PProp_NotNull, XTblCellButtonType.PProp_NotNull);
            nullButton = createSwitch("N", CellOptions.PProp_Null, XTblCellButtonType.PProp_Null);
            primaryButton = createSwitch("P", CellOptions.PProp_Primary, XTblCellButtonType.PProp_Primary);

            textBlock = new TextBlock();
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(2, 0, 2, 0);
            Container.Children.Add(textBlock);
        }

        private ToggleButton createSwitch(string label, CellOptions option, XTblCellButtonType buttonType)
        {
            var button = new ToggleButton { Content = label, MinWidth = 18, Margin = new Thickness(0, -1, 1, -1) };
            button.SetValue(DockPanel.DockProperty, Dock.Right);
            button.Click += (sender, e) =>
            {
                // A ToggleButton has already flipped IsChecked when Click fires; resetting it from
                // Options discards that flip, so the switch moves only when the options themselves
                // change.
                button.IsChecked = Options.HasFlag(option);
                handleButton(buttonType);
            };
            Container.Children.Add(button);
            return button;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ValueProperty)
            {
                textBlock.Text = e.NewValue == null ? "" : e.NewValue.ToString();
            }
            else if (e.Property == OptionsProperty)
            {
                var options = (CellOptions)e.NewValue;
                primaryButton.IsChecked = options.HasFlag(CellOptions.PProp_Primary);
                nullButton.IsChecked = options.HasFlag(CellOptions.PProp_Null);
                notNullButton.IsChecked = options.HasFlag(CellOptions.PProp_NotNull);
            }
        }
    }
}
