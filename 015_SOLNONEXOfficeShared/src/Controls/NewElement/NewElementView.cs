/*
 * Builds the new-element window's layout in code as a vertical stack and ties each control to a
 * view-model property by name through data binding. Nothing here reads the view model directly, so
 * the binding paths must match its property names. The position and template selections and both
 * radio buttons write back two-way, and the create button runs the view model's command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Texts = SOLNONEX.Office.Shared.Internationalization.Resources;

namespace SOLNONEX.Office.Shared.Controls.NewElement
{
    /// <summary>
    /// The new-element window's content, bound to a <see cref="NewElementViewModel"/>: position,
    /// templates, use of selected text and the create button.
    /// </summary>
    public class NewElementView : UserControl
    {
        /// <param name="showDoNotDisplayAgain">Offer the box that hides the window next time.</param>
        public NewElementView(bool showDoNotDisplayAgain)
        {
            var panel = new StackPanel { Margin = new Thickness(8) };

            panel.Children.Add(new Label { Content = Texts.NewReqLblPosition });
            // DisplayMemberPath shows each position's Text.
            var positions = new ComboBox { DisplayMemberPath = "Text" };
            positions.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Positions"));
            // This is two-way, so choosing a position writes back to the view model, whose setter
            // then reloads the templates.
            positions.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedElementPosition") { Mode = BindingMode.TwoWay });
            panel.Children.Add(positions);

            panel.Children.Add(new Label { Content = Texts.NewReqLblTemplates });
            // Inside a StackPanel the list would otherwise get unlimited height and never scroll,
            // so the fixed height keeps a long template list scrolling.
            var templates = new ListBox { Height = 200, DisplayMemberPath = "Name" };
            templates.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("SelectableTemplates"));
            templates.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedTemplate") { Mode = BindingMode.TwoWay });
            panel.Children.Add(templates);

            // The two radio buttons share a parent and set no GroupName, so they form one group
            // and checking one unchecks the other; each is enabled by its own property.
            var asName = new RadioButton { Content = Texts.NewReqRbAsName };
            asName.SetBinding(ToggleButton.IsCheckedProperty, new Binding("UseSelectedTextAsName") { Mode = BindingMode.TwoWay });
            asName.SetBinding(IsEnabledProperty, new Binding("HasSelectedText"));
            panel.Children.Add(asName);
            var asText = new RadioButton { Content = Texts.NewReqRbAsText };
            asText.SetBinding(ToggleButton.IsCheckedProperty, new Binding("UseSelectedTextAsText") { Mode = BindingMode.TwoWay });
            asText.SetBinding(IsEnabledProperty, new Binding("IsTextInsertionAvailable"));
            panel.Children.Add(asText);

            // The checkbox is only created, and so only bound, when the caller asks for it.
            if (showDoNotDisplayAgain)
            {
                var hide = new CheckBox { Content = Texts.NewReqChkDisplayed };
                hide.SetBinding(ToggleButton.IsCheckedProperty, new Binding("DoNotDisplayWindowAgain") { Mode = BindingMode.TwoWay });
                panel.Children.Add(hide);
            }

            var create = new Button { Content = Texts.NewReqBtnCreate, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            // The button's enabled state follows the command's CanExecute.
            create.SetBinding(Button.CommandProperty, new Binding("CreateElementCommand"));
            panel.Children.Add(create);

            Content = panel;
        }
    }
}
