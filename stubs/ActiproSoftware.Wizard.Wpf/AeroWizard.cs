// Stand-in for the Actipro wizard library for WPF (ActiproSoftware.Wizard.Wpf): a wizard of pages with Back and Next buttons.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.Wizard
{
	/// <summary>
	/// Shows one page (item) at a time. Back is enabled as BackButtonEnabled says, or, when that is null, whenever a
	/// page before the current one exists.
	/// </summary>
	public class AeroWizard : TabControl
	{
		public static readonly DependencyProperty BackButtonEnabledProperty = DependencyProperty.Register("BackButtonEnabled", typeof(bool?), typeof(AeroWizard));
		public static readonly DependencyProperty BackButtonVisibleProperty = DependencyProperty.Register("BackButtonVisible", typeof(bool), typeof(AeroWizard), new PropertyMetadata(true));

		public AeroWizard()
		{
			CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseBack, (s, e) => SelectedIndex--, (s, e) => e.CanExecute = BackButtonEnabled ?? SelectedIndex > 0));
			CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseForward, (s, e) => SelectedIndex++, (s, e) => e.CanExecute = SelectedIndex < Items.Count - 1));
			var dock = new FrameworkElementFactory(typeof(DockPanel));
			var buttons = new FrameworkElementFactory(typeof(StackPanel));
			buttons.SetValue(DockPanel.DockProperty, Dock.Bottom);
			buttons.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
			buttons.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
			buttons.AppendChild(NavigationButton("< Back", NavigationCommands.BrowseBack, true));
			buttons.AppendChild(NavigationButton("Next >", NavigationCommands.BrowseForward, false));
			var page = new FrameworkElementFactory(typeof(ContentPresenter));
			page.SetValue(ContentPresenter.ContentSourceProperty, "SelectedContent");
			dock.AppendChild(buttons);
			dock.AppendChild(page);
			Template = new ControlTemplate(typeof(AeroWizard)) { VisualTree = dock };
		}

		public bool? BackButtonEnabled { get => (bool?)GetValue(BackButtonEnabledProperty); set => SetValue(BackButtonEnabledProperty, value); }
		public bool BackButtonVisible { get => (bool)GetValue(BackButtonVisibleProperty); set => SetValue(BackButtonVisibleProperty, value); }

		static FrameworkElementFactory NavigationButton(string text, ICommand command, bool isBack)
		{
			var button = new FrameworkElementFactory(typeof(Button));
			button.SetValue(ContentControl.ContentProperty, text);
			button.SetValue(Button.CommandProperty, command);
			button.SetValue(MinWidthProperty, 75.0);
			button.SetValue(MarginProperty, new Thickness(4));
			if (isBack)
				button.SetBinding(VisibilityProperty, new System.Windows.Data.Binding(nameof(BackButtonVisible))
					{ RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent, Converter = new BooleanToVisibilityConverter() });
			return button;
		}
	}
}
