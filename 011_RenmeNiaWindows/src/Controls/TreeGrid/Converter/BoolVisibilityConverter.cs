/*
 * Maps a bool to a Visibility for WPF bindings using the configurable TrueIs and FalseIs values,
 * which default to Visible and Collapsed. Converting back treats Hidden and Collapsed as
 * interchangeable when only one of them is configured.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Converter
{
	public class BoolVisibilityConverter : IValueConverter
	{
		#region Constructor

		public BoolVisibilityConverter()
		{
			TrueIs = Visibility.Visible;
			FalseIs = Visibility.Collapsed;
			Default = false;
		}

		#endregion

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter,
							  System.Globalization.CultureInfo culture)
		{
			// The value must be a boolean; a null or any other type makes this cast throw.
			bool truth = (bool)value;
			if (truth)
				return TrueIs;
			else
				return FalseIs;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
								  System.Globalization.CultureInfo culture)
		{
			// Try to convert back.
			// We give it a try even if it's not two-way.

			bool again = false;

			Visibility visible = (Visibility)value;

			// The loop runs at most twice. If the value matches neither setting and is Hidden or
			// Collapsed, it retries once with the other of those two. For example, with FalseIs =
			// Hidden, Collapsed becomes Hidden on the second pass and returns false; Visible never
			// retries and falls through to Default.
			while (true)
			{
				if (TrueIs == visible)
					return true;
				else if (FalseIs == visible)
					return false;

				if (again || visible == Visibility.Visible)
					break;

				if (visible == Visibility.Collapsed)
					visible = Visibility.Hidden;
				else
					visible = Visibility.Collapsed;

				again = true;
			}

			// If we don't get a match, return the default.
			return Default;
		}

		#endregion

		#region Public properties

		public virtual Visibility TrueIs
		{
			get { return _TrueIs; }
			set { _TrueIs = value; }
		}

		public virtual Visibility FalseIs
		{
			get { return _FalseIs; }
			set { _FalseIs = value; }
		}

		public virtual bool Default
		{
			get { return _Default; }
			set { _Default = value; }
		}

		#endregion

		#region Member vars

		private Visibility _TrueIs;
		private Visibility _FalseIs;
		private bool _Default;

		#endregion
	}
}
