/*
 * Reads and applies foreground and background brushes on a text range. A getter returns null when
 * the value is unset, which WPF reports when the range mixes values. A null passed to a setter
 * applies a black foreground or a white background.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Extensions {
  public static class TextRangeExtensions {

    public static Brush GetForeground(this TextRange r) {
      var value = r.GetPropertyValue(TextElement.ForegroundProperty);
      if (value == DependencyProperty.UnsetValue) {
        return null;
      }
      return (Brush)value;
    }

    public static void SetForeground(this TextRange r, Brush value) {
      r.ApplyPropertyValue(
          TextElement.ForegroundProperty,
          value != null ? value : Brushes.Black);
    }

    public static Brush GetBackground(this TextRange r) {
      var value = r.GetPropertyValue(TextElement.BackgroundProperty);
      if (value == DependencyProperty.UnsetValue) {
        return null;
      }
      return (Brush)value;
    }

    public static void SetBackground(this TextRange r, Brush value) {
      r.ApplyPropertyValue(
          TextElement.BackgroundProperty,
          value != null ? value : Brushes.White);
    }

  }
}
