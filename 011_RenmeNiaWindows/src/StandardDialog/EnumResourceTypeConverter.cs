using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace RenmeNia.Windows.StandardDialog {
    /// <summary>
    /// Shows enum values with the text that the resource class T holds under the key
    /// "&lt;enum type name&gt;&lt;value name&gt;", e.g. "TaskDialogButtonsOK"; a value without text shows its name.
    /// </summary>
    public class EnumResourceTypeConverter<T> : EnumConverter {
        public EnumResourceTypeConverter(Type type) : base(type) {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(string) && value != null && value.GetType().IsEnum) {
                var prop = typeof(T).GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                var rm = prop?.GetValue(null, null) as ResourceManager;
                string text = null;
                try {
                    text = rm?.GetString(value.GetType().Name + value, culture);
                } catch (MissingManifestResourceException) {
                }
                if (!string.IsNullOrEmpty(text))
                    return text;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
