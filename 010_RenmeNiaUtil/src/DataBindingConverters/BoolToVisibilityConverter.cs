using System;
using System.Windows;
using System.Windows.Data;

namespace RenmeNia.Util.DataBindingConverters {
    /// <summary>
    /// Provides a <see cref="System.Windows.Data.IValueConverter"/> to convert a <see cref="bool"/> data type to a <see cref="Visibility"/> type.
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter {
        #region  Boolean Converter Implementation

		/// <summary>
		/// Specifies whether a false value will result in a System.Windows.Visibility type
		/// of collapsed or hidden.  
		/// </summary>		
		private bool _FalseIsHidden;
		public virtual bool FalseIsHidden {
			get { return _FalseIsHidden; }
			set { _FalseIsHidden = value; }
		}
        public static readonly string NegateParameter = "negate";        
		/// <summary>
		/// Converts a boolean value to a <see cref="System.Windows.Visibility"/> value.
		/// </summary>		
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture ) {
            
            //Treat nulls as false:
			bool? _value = (bool?)value;
			if (!_value.HasValue) _value = false;	
			// The parameter must equal "negate" exactly; negation is applied after null has been
			// turned into false.
			if (parameter != null && parameter.ToString() == NegateParameter) _value = !_value;
            if (_value.Value) return Visibility.Visible;			
			// Hidden keeps the element's layout space, Collapsed releases it.
			return FalseIsHidden ? Visibility.Hidden : Visibility.Collapsed;

		}

		/// <summary>
		/// Converts a <see cref="System.Windows.Visibility"/> value to a boolean value.
		/// </summary>
		/// <remarks>
		/// Any Visibility value besides Visible will result in a boolean value of false,
        /// including hidden visibility values.
		/// </remarks>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Hidden and Collapsed both give false; null also gives false instead of throwing.
            return value != null && (Visibility)value == Visibility.Visible;
		}

		#endregion  Boolean Implementation
	}
}
