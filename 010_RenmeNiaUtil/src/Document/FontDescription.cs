using System;
using System.Linq;
using System.Windows.Media;

namespace RenmeNia.Util.Document
{
    /// <summary>
    /// Fonts of the system
    /// </summary>
    public static class FontDescription
    {
        /// <summary> true when a font family of this name is installed </summary>
        public static bool IsValidFontFamilyName(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && Fonts.SystemFontFamilies.Any(f => string.Equals(f.Source, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
