using System;
using System.Windows;
using System.Windows.Data;
namespace RenmeNia.Util.DataBindingConverters {
	public class BoolVisibilityConverter : IValueConverter {
		#region Constructor(s)
		
		public BoolVisibilityConverter() {
			TrueIs = Visibility.Visible; 
			FalseIs = Visibility.Collapsed; 
			Default = false;
		}
		#endregion Constructor(s)
		#region Private Methods

		private object oConvert(object  value, Type targetType,System.Object parameter, System.Globalization.CultureInfo culture)
		{
        			return (bool)value ? TrueIs : FalseIs;
		}

		private object oConvertBack(object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture) {
            bool bReverse = false;
			Visibility objValue = (Visibility)value;
			
			while (true) {
				if (TrueIs == objValue) return true;
				if (FalseIs == objValue) return false;
				if (bReverse || objValue == Visibility.Visible) break;
				objValue = (objValue == Visibility.Collapsed) ? Visibility.Hidden : Visibility.Collapsed;
				bReverse = true;
			}
			return Default;
		}
		#endregion Private Methods
		#region Public Methods

		[System.CodeDom.Compiler.GeneratedCode("Innovator","10.1")]
		[System.Diagnostics.DebuggerNonUserCode]
		public virtual object Convert(object  value, Type targetType,System.Object parameter, System.Globalization.CultureInfo culture) {
			object returnValue = oConvert(value,targetType,parameter,culture);
			return returnValue;
		}

		[System.CodeDom.Compiler.GeneratedCode("Innovator","10.1")]
		[System.Diagnostics.DebuggerNonUserCode]
		public virtual object ConvertBack(object value, Type targetType, System.Object parameter, System.Globalization.CultureInfo culture) {
			object returnValue = oConvertBack(value,targetType,parameter,culture);
			return returnValue;
		}
		#endregion Public Methods

        private Visibility _TrueIs;
        public virtual Visibility TrueIs {
            get { return _TrueIs; }
            set { _TrueIs = value; }
        }

        private Visibility _FalseIs;
        public virtual Visibility FalseIs {
            get { return _FalseIs; }
            set { _FalseIs = value; }
        }

        private bool _Default;
        public virtual bool Default {
            get { return _Default; }
            set { _Default = value; }
        }

	}
}
