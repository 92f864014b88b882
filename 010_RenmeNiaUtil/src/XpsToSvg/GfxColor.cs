/*
 * Turns a WPF brush and an extra opacity factor into SVG rgb() and opacity strings, reading the
 * brush's colour through SolidColorBrush.ColorProperty; IsSet is false for a null brush, and both
 * strings need a brush.
 */
using System.Globalization;
using System.Windows.Media;

namespace RenmeNia.Util.XpsToSvg
{
  class GfxColor
  {
    readonly Brush _brush;
    readonly double _opacity;

    internal bool IsSet
    {
      get
      {
        return _brush != null;
      }
    }

    internal GfxColor(Brush brush, double opacity = 1)
    {
      _brush = brush;
      _opacity = opacity;
    }

    internal string SvgOpacity
    {
      get
      {
        // Alpha 128 with opacity 0.5 gives 128 / 255 × 0.5 ≈ 0.251.
        double alpha =
          ((Color)_brush.GetValue(SolidColorBrush.ColorProperty)).A / 255.0 *
          _opacity;
        return alpha.ToString(CultureInfo.InvariantCulture);
      }
    }

    internal string SvgColor
    {
      get
      {
        byte R = ((Color)_brush.GetValue(SolidColorBrush.ColorProperty)).R;
        byte G = ((Color)_brush.GetValue(SolidColorBrush.ColorProperty)).G;
        byte B = ((Color)_brush.GetValue(SolidColorBrush.ColorProperty)).B;
        return string.Format("rgb({0},{1},{2})", R, G, B);
      }
    }
  }
}
