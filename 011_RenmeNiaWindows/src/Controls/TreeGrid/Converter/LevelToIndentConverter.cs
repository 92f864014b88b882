using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RenmeNia.Windows.Controls.TreeGrid.Converter
{
	/// <summary>
	/// Turns the layer of a tree node into the left margin of its tree cell, one indent per layer.
	/// </summary>
	public class LevelToIndentConverter : IValueConverter
	{
		public const double Indent = 16.0;

		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			int level = value is int i ? Math.Max(i, 0) : 0;
			return new Thickness(level * Indent, 0, 0, 0);
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is Thickness t ? (int)(t.Left / Indent) : 0;
		}
	}
}
