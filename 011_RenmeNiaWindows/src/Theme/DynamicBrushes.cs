using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RenmeNia.Theme
{
    /// <summary>
    /// Resource keys of the theme brushes; a theme's resource dictionary holds a brush under each.
    /// </summary>
    public static class InoResourceKeys
    {
        public static readonly ComponentResourceKey ContainerLightBorderNormalBrushKey = new ComponentResourceKey(typeof(InoResourceKeys), "ContainerLightBorderNormalBrush");
        public static readonly ComponentResourceKey ControlForegroundNormalBrushKey = new ComponentResourceKey(typeof(InoResourceKeys), "ControlForegroundNormalBrush");
        public static readonly ComponentResourceKey XCeedInvalidCellBackgroundBrushKey = new ComponentResourceKey(typeof(InoResourceKeys), "XCeedInvalidCellBackgroundBrush");
    }

    /// <summary>
    /// The theme brushes that code sets directly, read from the resources of the current theme; null
    /// where the theme holds none.
    /// </summary>
    public class DynamicBrushes
    {
        private static DynamicBrushes _instance;

        public static DynamicBrushes Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DynamicBrushes();
                    if (Application.Current != null)
                        _instance.Refresh(Application.Current.Resources);
                }
                return _instance;
            }
        }

        public Brush ControlForegroundNormalBrush { get; private set; }

        public Brush XCeedInvalidCellBackgroundBrush { get; private set; }

        /// <summary>
        /// Reads the brushes again, e.g. after a theme switch.
        /// </summary>
        public void Refresh(ResourceDictionary resources)
        {
            ControlForegroundNormalBrush = resources?[InoResourceKeys.ControlForegroundNormalBrushKey] as Brush;
            XCeedInvalidCellBackgroundBrush = resources?[InoResourceKeys.XCeedInvalidCellBackgroundBrushKey] as Brush;
        }
    }
}
