/*
 * Wraps a spectrum color picker and a color preview in a user control, with four dependency
 * properties a ribbon can set. The SelectedColor, InitialColor and IsPreviewEnabled setters store
 * the value and also push it into the picker or the preview, while Command is only stored.
 * Clicking apply wraps the picker's current brush in a BrushValueCommandParameter and runs Command
 * with it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.ColorSelection;
using ActiproSoftware.Windows.Controls.Ribbon.Input;
using RenmeNia.Util.Public;

namespace RenmeNia.Windows.Controls.Ribbon
{
  public partial class ColorChooser : UserControl
  {
    public static readonly DependencyProperty CommandProperty =
      DependencyProperty.Register("Command", typeof(ExtCommand), typeof(ColorChooser));
    public static readonly DependencyProperty SelectedColorProperty =
      DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorChooser));
    public static readonly DependencyProperty InitialColorProperty =
      DependencyProperty.Register("InitialColor", typeof(Color), typeof(ColorChooser));
    public static readonly DependencyProperty IsPreviewEnabledProperty =
      DependencyProperty.Register("IsPreviewEnabled", typeof (bool), typeof (ColorChooser));

    public ColorChooser()
    {
      InitializeComponent();
    }

    public virtual ExtCommand Command
    {
      get => (ExtCommand)GetValue(CommandProperty);
      set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// The picker is updated only when this CLR setter runs; a binding or style that sets
    /// SelectedColorProperty goes through SetValue directly and leaves the picker as it was.
    /// </summary>
    public virtual Color SelectedColor
    {
      get => (Color)GetValue(SelectedColorProperty);
      set
      {
        SetValue(SelectedColorProperty, value);
        spectrumColorPicker.SelectedColor = value;
      }
    }

    public virtual Color InitialColor
    {
      get => (Color)GetValue(InitialColorProperty);
      set
      {
        SetValue(InitialColorProperty, value);
        spectrumColorPicker.InitialColor = value;
      }
    }

    public virtual bool IsPreviewEnabled
    {
      get => (bool)GetValue(IsPreviewEnabledProperty);
      set
      {
        SetValue(IsPreviewEnabledProperty, value);
        // Collapsed rather than Hidden, so a disabled preview takes no layout space.
        colorPreview.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
      }
    }

    private void OnApplyClick(object sender, RoutedEventArgs e)
    {
      var parameter = new BrushValueCommandParameter
      {
        Value = spectrumColorPicker.SelectedColorBrush
      };

      Command.Execute(parameter, null);
    }

  }
}
