// Stand-in for the Actipro ribbon library for WPF (ActiproSoftware.Ribbon.Wpf): the base classes of the ribbon controls.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Input;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives
{
	/// <summary>
	/// A ribbon control with a label and images that runs its command when clicked. Its command's CanExecute sets
	/// whether it is enabled; a checkable control passes a CheckableCommandParameter through which the handler
	/// reports the checked state.
	/// </summary>
	public abstract class ControlBase : Control, ICommandSource
	{
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(ControlBase),
			new PropertyMetadata(null, (d, e) => ((ControlBase)d).OnCommandChanged((ICommand)e.OldValue, (ICommand)e.NewValue)));
		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(ControlBase));
		public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(ControlBase));
		public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(ControlBase));
		public static readonly DependencyProperty ImageSourceSmallProperty = DependencyProperty.Register("ImageSourceSmall", typeof(ImageSource), typeof(ControlBase));
		public static readonly DependencyProperty ImageSourceLargeProperty = DependencyProperty.Register("ImageSourceLarge", typeof(ImageSource), typeof(ControlBase));
		public static readonly DependencyProperty ImageSourceSmallSizeProperty = DependencyProperty.Register("ImageSourceSmallSize", typeof(Size), typeof(ControlBase), new PropertyMetadata(new Size(16, 16)));
		public static readonly DependencyProperty VariantSizeProperty = DependencyProperty.Register("VariantSize", typeof(VariantSize), typeof(ControlBase), new PropertyMetadata(VariantSize.Medium));
		public static readonly DependencyProperty KeyTipAccessTextProperty = DependencyProperty.Register("KeyTipAccessText", typeof(string), typeof(ControlBase));
		public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ControlBase), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty MenuItemDescriptionProperty = DependencyProperty.Register("MenuItemDescription", typeof(string), typeof(ControlBase));
		public static readonly DependencyProperty ScreenTipHeaderProperty = UI.ScreenTipService.ScreenTipHeaderProperty.AddOwner(typeof(ControlBase));
		public static readonly DependencyProperty ScreenTipDescriptionProperty = UI.ScreenTipService.ScreenTipDescriptionProperty.AddOwner(typeof(ControlBase));
		public static readonly DependencyProperty ScreenTipFooterProperty = UI.ScreenTipService.ScreenTipFooterProperty.AddOwner(typeof(ControlBase));
		public static readonly DependencyProperty ScreenTipImageSourceProperty = UI.ScreenTipService.ScreenTipImageSourceProperty.AddOwner(typeof(ControlBase));

		bool canExecute = true;

		static ControlBase()
		{
			FocusableProperty.OverrideMetadata(typeof(ControlBase), new FrameworkPropertyMetadata(false));
		}

		protected ControlBase()
		{
			Template = CreateTemplate();
		}

		public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
		public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
		public IInputElement CommandTarget { get => (IInputElement)GetValue(CommandTargetProperty); set => SetValue(CommandTargetProperty, value); }
		public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
		public ImageSource ImageSourceSmall { get => (ImageSource)GetValue(ImageSourceSmallProperty); set => SetValue(ImageSourceSmallProperty, value); }
		public ImageSource ImageSourceLarge { get => (ImageSource)GetValue(ImageSourceLargeProperty); set => SetValue(ImageSourceLargeProperty, value); }
		public Size ImageSourceSmallSize { get => (Size)GetValue(ImageSourceSmallSizeProperty); set => SetValue(ImageSourceSmallSizeProperty, value); }
		public VariantSize VariantSize { get => (VariantSize)GetValue(VariantSizeProperty); set => SetValue(VariantSizeProperty, value); }
		public string KeyTipAccessText { get => (string)GetValue(KeyTipAccessTextProperty); set => SetValue(KeyTipAccessTextProperty, value); }
		public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
		public string MenuItemDescription { get => (string)GetValue(MenuItemDescriptionProperty); set => SetValue(MenuItemDescriptionProperty, value); }
		public object ScreenTipHeader { get => GetValue(ScreenTipHeaderProperty); set => SetValue(ScreenTipHeaderProperty, value); }
		public object ScreenTipDescription { get => GetValue(ScreenTipDescriptionProperty); set => SetValue(ScreenTipDescriptionProperty, value); }
		public object ScreenTipFooter { get => GetValue(ScreenTipFooterProperty); set => SetValue(ScreenTipFooterProperty, value); }
		public ImageSource ScreenTipImageSource { get => (ImageSource)GetValue(ScreenTipImageSourceProperty); set => SetValue(ScreenTipImageSourceProperty, value); }

		/// <summary>True for controls whose command gets a CheckableCommandParameter.</summary>
		protected virtual bool IsCheckable => false;

		protected override bool IsEnabledCore => base.IsEnabledCore && canExecute;

		void OnCommandChanged(ICommand oldCommand, ICommand newCommand)
		{
			if (oldCommand != null) oldCommand.CanExecuteChanged -= Command_CanExecuteChanged;
			if (newCommand != null) newCommand.CanExecuteChanged += Command_CanExecuteChanged;
			UpdateCanExecute();
		}

		void Command_CanExecuteChanged(object sender, EventArgs e) => UpdateCanExecute();

		/// <summary>The parameter handed to the command: the one set, or a checkable one for checkable controls.</summary>
		protected object EffectiveParameter()
		{
			if (CommandParameter != null) return CommandParameter;
			return IsCheckable ? new CheckableCommandParameter { IsChecked = IsChecked } : null;
		}

		protected void UpdateCanExecute()
		{
			var command = Command;
			var parameter = EffectiveParameter();
			if (command == null) canExecute = true;
			else if (command is RoutedCommand routed) canExecute = routed.CanExecute(parameter, CommandTarget ?? this);
			else canExecute = command.CanExecute(parameter);
			if (parameter is ICheckableCommandParameter checkable && checkable.Handled) IsChecked = checkable.IsChecked;
			CoerceValue(IsEnabledProperty);
		}

		/// <summary>Runs the command with the effective parameter.</summary>
		protected void ExecuteCommand()
		{
			var command = Command;
			if (command == null) return;
			var parameter = EffectiveParameter();
			if (parameter is CheckableCommandParameter checkable && CommandParameter == null) checkable.IsChecked = !(IsChecked ?? false);
			if (command is RoutedCommand routed) { if (routed.CanExecute(parameter, CommandTarget ?? this)) routed.Execute(parameter, CommandTarget ?? this); }
			else if (command.CanExecute(parameter)) command.Execute(parameter);
			UpdateCanExecute();
		}

		/// <summary>The plain look: the image (large or small by the variant size) beside or above the label.</summary>
		protected virtual ControlTemplate CreateTemplate()
		{
			// This template binds only the small image and always lays image and label side by
			// side, whatever VariantSize or ImageSourceLarge are set to; the library's controls
			// are styled by their theme and show the large image above the label at large size.
			var border = new FrameworkElementFactory(typeof(Border));
			border.SetValue(Border.PaddingProperty, new Thickness(3, 1, 3, 1));
			border.SetValue(Border.BackgroundProperty, Brushes.Transparent);
			var panel = new FrameworkElementFactory(typeof(System.Windows.Controls.StackPanel));
			panel.SetValue(System.Windows.Controls.StackPanel.OrientationProperty, Orientation.Horizontal);
			var image = new FrameworkElementFactory(typeof(Image));
			image.SetValue(Image.StretchProperty, Stretch.Uniform);
			image.SetBinding(Image.WidthProperty, new Binding(nameof(ImageSourceSmallSize) + ".Width") { RelativeSource = RelativeSource.TemplatedParent });
			image.SetBinding(Image.HeightProperty, new Binding(nameof(ImageSourceSmallSize) + ".Height") { RelativeSource = RelativeSource.TemplatedParent });
			image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageSourceSmall)) { RelativeSource = RelativeSource.TemplatedParent });
			var text = new FrameworkElementFactory(typeof(TextBlock));
			text.SetValue(TextBlock.MarginProperty, new Thickness(3, 0, 0, 0));
			text.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
			text.SetBinding(TextBlock.TextProperty, new Binding(nameof(Label)) { RelativeSource = RelativeSource.TemplatedParent });
			panel.AppendChild(image);
			panel.AppendChild(text);
			border.AppendChild(panel);
			return new ControlTemplate(GetType()) { VisualTree = border };
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			// Screen tips here become a plain string tooltip: the header, then a new line and the
			// description, set only while ToolTip is unset or already a string. Footer and image
			// are never shown, unlike the library, which opens a rich screen tip popup.
			if (e.Property == ScreenTipHeaderProperty || e.Property == ScreenTipDescriptionProperty)
				if (ToolTip == null || ToolTip is string) ToolTip = ScreenTipHeader is string h ? h + (ScreenTipDescription is string d ? Environment.NewLine + d : "") : null;
		}
	}

	/// <summary>A ribbon control that holds items (a group, a tab, a menu).</summary>
	public abstract class ItemsControlBase : ItemsControl
	{
		public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(ItemsControlBase));
		public static readonly DependencyProperty KeyTipAccessTextProperty = DependencyProperty.Register("KeyTipAccessText", typeof(string), typeof(ItemsControlBase));
		public static readonly DependencyProperty ImageSourceSmallProperty = DependencyProperty.Register("ImageSourceSmall", typeof(ImageSource), typeof(ItemsControlBase));
		public static readonly DependencyProperty ImageSourceLargeProperty = DependencyProperty.Register("ImageSourceLarge", typeof(ImageSource), typeof(ItemsControlBase));

		public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
		public string KeyTipAccessText { get => (string)GetValue(KeyTipAccessTextProperty); set => SetValue(KeyTipAccessTextProperty, value); }
		public ImageSource ImageSourceSmall { get => (ImageSource)GetValue(ImageSourceSmallProperty); set => SetValue(ImageSourceSmallProperty, value); }
		public ImageSource ImageSourceLarge { get => (ImageSource)GetValue(ImageSourceLargeProperty); set => SetValue(ImageSourceLargeProperty, value); }
	}

	/// <summary>A gallery: a list of items to pick from; ActiveItem is the one under the mouse or the selected one.</summary>
	public abstract class GalleryBase : ListBox
	{
		public static readonly DependencyProperty LabelProperty = ControlBase.LabelProperty.AddOwner(typeof(GalleryBase));
		public static readonly DependencyProperty KeyTipAccessTextProperty = ControlBase.KeyTipAccessTextProperty.AddOwner(typeof(GalleryBase));
		public static readonly DependencyProperty ScreenTipDescriptionProperty = UI.ScreenTipService.ScreenTipDescriptionProperty.AddOwner(typeof(GalleryBase));
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(GalleryBase));
		public static readonly DependencyProperty IsSelectionHighlightVisibleProperty = DependencyProperty.Register("IsSelectionHighlightVisible", typeof(bool), typeof(GalleryBase), new PropertyMetadata(true));

		public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
		public bool IsSelectionHighlightVisible { get => (bool)GetValue(IsSelectionHighlightVisibleProperty); set => SetValue(IsSelectionHighlightVisibleProperty, value); }
		public object ActiveItem { get; protected set; }
		public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
		public string KeyTipAccessText { get => (string)GetValue(KeyTipAccessTextProperty); set => SetValue(KeyTipAccessTextProperty, value); }
		public object ScreenTipDescription { get => GetValue(ScreenTipDescriptionProperty); set => SetValue(ScreenTipDescriptionProperty, value); }

		/// <summary>Items shown in groups by their PopupGallery.Category.</summary>
		public System.Collections.IEnumerable CategorizedItemsSource
		{
			get => (ItemsSource as ListCollectionView)?.SourceCollection;
			set
			{
				if (value == null) { ItemsSource = null; return; }
				var view = new ListCollectionView(value is System.Collections.IList list ? list : new System.Collections.ArrayList(value.Cast<object>().ToList()));
				view.GroupDescriptions.Add(new CategoryGroupDescription());
				if (GroupStyle.Count == 0) GroupStyle.Add(new GroupStyle());
				ItemsSource = view;
			}
		}

		sealed class CategoryGroupDescription : System.ComponentModel.GroupDescription
		{
			public override object GroupNameFromItem(object item, int level, System.Globalization.CultureInfo culture) =>
				item is DependencyObject d ? PopupGallery.GetCategory(d) : null;
		}

		protected override void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			base.OnSelectionChanged(e);
			// ActiveItem here only follows the selection, so hovering an item does not change it,
			// unlike the library's galleries, where the item under the mouse becomes the active
			// one.
			ActiveItem = SelectedItem;
			// Only a pick by the user runs the command; a selection set by code does not.
			if (SelectedItem != null && (IsKeyboardFocusWithin || IsMouseOver)) ExecuteCommand(SelectedItem);
		}

		/// <summary>Runs the command with the picked item.</summary>
		protected virtual void ExecuteCommand(object item)
		{
			var command = Command;
			if (command == null) return;
			var parameter = CreateParameter(item);
			if (command is RoutedCommand routed) { if (routed.CanExecute(parameter, this)) routed.Execute(parameter, this); }
			else if (command.CanExecute(parameter)) command.Execute(parameter);
		}

		/// <summary>
		/// Every parameter built here carries the Commit action. This stub never sends Preview or
		/// CancelPreview as the mouse moves over items, so handlers get no live preview, unlike the
		/// library.
		/// </summary>
		protected virtual object CreateParameter(object item) => new ObjectValueCommandParameter { Value = item, Action = ValueCommandParameterAction.Commit };
	}
}
