// Stand-in for the Actipro ribbon library for WPF (ActiproSoftware.Ribbon.Wpf): ribbon commands and the parameters
// the ribbon controls hand to them.
using System;
using System.Windows.Input;
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.Ribbon.Input
{
	/// <summary>A routed command with a label and a small image.</summary>
	public class RibbonCommand : RoutedUICommand
	{
		public RibbonCommand(string name, Type ownerType, string label, ImageSource imageSourceSmall, string category) : base(label, name, ownerType)
		{
			ImageSourceSmall = imageSourceSmall;
			Category = category;
		}
		public ImageSource ImageSourceSmall { get; set; }
		public string Category { get; set; }
	}

	/// <summary>Lets a command handler tell a checkable control whether it is checked.</summary>
	public interface ICheckableCommandParameter
	{
		bool? IsChecked { get; set; }
		bool Handled { get; set; }
		object Tag { get; set; }
	}

	public class CheckableCommandParameter : ICheckableCommandParameter
	{
		public bool? IsChecked { get; set; }
		public bool Handled { get; set; }
		public object Tag { get; set; }
	}

	public enum ValueCommandParameterAction { Commit, Preview, CancelPreview }

	/// <summary>A value a control hands to its command; a handler may answer with UpdatedValue and Handled.</summary>
	public class ValueCommandParameter<T> : ICheckableCommandParameter
	{
		public ValueCommandParameterAction Action { get; set; }
		public T Value { get; set; }
		public T PreviewValue { get; set; }
		public T UpdatedValue { get; set; }
		/// <summary>Set when the control could not turn the user's input into a value.</summary>
		public Exception ConversionException { get; set; }
		public bool Handled { get; set; }
		public bool? IsChecked { get; set; }
		public object Tag { get; set; }
	}

	public class ObjectValueCommandParameter : ValueCommandParameter<object> { }
	public class DoubleValueCommandParameter : ValueCommandParameter<double> { }
	public class BrushValueCommandParameter : ValueCommandParameter<Brush> { }
	public class FontFamilyValueCommandParameter : ValueCommandParameter<FontFamily> { }
}

namespace ActiproSoftware.Windows.Controls.Ribbon.UI
{
	using System.Windows;

	/// <summary>Screen tip texts a control shows, and whether it shows them.</summary>
	public static class ScreenTipService
	{
		public static readonly DependencyProperty ScreenTipHeaderProperty = DependencyProperty.RegisterAttached("ScreenTipHeader", typeof(object), typeof(ScreenTipService));
		public static readonly DependencyProperty ScreenTipDescriptionProperty = DependencyProperty.RegisterAttached("ScreenTipDescription", typeof(object), typeof(ScreenTipService));
		public static readonly DependencyProperty ScreenTipFooterProperty = DependencyProperty.RegisterAttached("ScreenTipFooter", typeof(object), typeof(ScreenTipService));
		public static readonly DependencyProperty ScreenTipImageSourceProperty = DependencyProperty.RegisterAttached("ScreenTipImageSource", typeof(ImageSource), typeof(ScreenTipService));
		public static readonly DependencyProperty ScreenTipIsEnabledProperty = DependencyProperty.RegisterAttached("ScreenTipIsEnabled", typeof(bool), typeof(ScreenTipService),
			new PropertyMetadata(true, (d, e) => { if (d is FrameworkElement fe) System.Windows.Controls.ToolTipService.SetIsEnabled(fe, (bool)e.NewValue); }));

		public static object GetScreenTipHeader(DependencyObject obj) => obj.GetValue(ScreenTipHeaderProperty);
		public static void SetScreenTipHeader(DependencyObject obj, object value) => obj.SetValue(ScreenTipHeaderProperty, value);
		public static object GetScreenTipDescription(DependencyObject obj) => obj.GetValue(ScreenTipDescriptionProperty);
		public static void SetScreenTipDescription(DependencyObject obj, object value) => obj.SetValue(ScreenTipDescriptionProperty, value);
		public static bool GetScreenTipIsEnabled(DependencyObject obj) => (bool)obj.GetValue(ScreenTipIsEnabledProperty);
		public static void SetScreenTipIsEnabled(DependencyObject obj, bool value) => obj.SetValue(ScreenTipIsEnabledProperty, value);
	}

	/// <summary>Whether a control may be put on the quick access toolbar.</summary>
	public static class CloneService
	{
		public static readonly DependencyProperty CanCloneToQuickAccessToolBarProperty = DependencyProperty.RegisterAttached("CanCloneToQuickAccessToolBar", typeof(bool), typeof(CloneService), new PropertyMetadata(true));
		public static bool GetCanCloneToQuickAccessToolBar(DependencyObject obj) => (bool)obj.GetValue(CanCloneToQuickAccessToolBarProperty);
		public static void SetCanCloneToQuickAccessToolBar(DependencyObject obj, bool value) => obj.SetValue(CanCloneToQuickAccessToolBarProperty, value);
	}
}
