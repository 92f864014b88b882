using System.Collections.Generic;
using System.Windows.Media;

namespace RenmeNia.Theme
{
    /// <summary>
    /// The themes the program offers (theme names of the control suite) and the colour of the quick access toolbar's
    /// buttons in each.
    /// </summary>
    public static class SOLNONEXThemes
    {
        private static readonly Dictionary<string, Color> QATColors = new Dictionary<string, Color>
        {
            { "OfficeSilver", Color.FromRgb(0x3B, 0x3B, 0x3B) },
            { "MetroLight", Colors.Black }
        };

        public static bool IsValidThemeName(string name)
        {
            return name != null && QATColors.ContainsKey(name);
        }

        /// <summary> the colour of the quick access toolbar's buttons in the theme (black for an unknown theme) </summary>
        public static Color GetQATColor(string theme)
        {
            return theme != null && QATColors.TryGetValue(theme, out Color color) ? color : Colors.Black;
        }
    }
}
