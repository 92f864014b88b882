using System.Windows;

namespace RenmeNia.ApplicationFramework.StatusBar
{
  /// <summary>Base for custom work area text statusbar items</summary>
  public class StatusBarTextItemBase : StatusBarItemBase
  {
    /// <summary>Identifies the 'Text' dependency property.</summary>
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StatusBarTextItemBase));
    /// <summary>Identifies the 'TextVisibility' dependency property.</summary>
    public static readonly DependencyProperty TextVisibilityProperty = DependencyProperty.Register("TextVisibility", typeof(Visibility), typeof(StatusBarTextItemBase));
    /// <summary>Identifies the 'Icon' dependency property.</summary>
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(string), typeof(StatusBarTextItemBase));
    /// <summary>Identifies the 'IconSource' dependency property.</summary>
    public static readonly DependencyProperty IconSourceProperty = DependencyProperty.Register("IconSource", typeof(IconSourceType), typeof(StatusBarTextItemBase));
    /// <summary>Identifies the 'IconVisibility' dependency property.</summary>
    public static readonly DependencyProperty IconVisibilityProperty = DependencyProperty.Register("IconVisibility", typeof(Visibility), typeof(StatusBarTextItemBase));

    /// <summary>Gets or sets the text that is displayed in the statusbar item.</summary>
    public virtual string Text
    {
      // No default is registered, so this returns null until a value is set.
      get { return (string)GetValue(TextProperty); }
      // XAML and bindings call SetValue directly, so an override of this setter runs only when
      // code assigns the property.
      set { SetValue(TextProperty, value); }
    }

    /// <summary>Gets or sets the visibility of the statisbar item text.</summary>
    public virtual Visibility TextVisibility
    {
      // No default is registered, so the text starts as Visible, the zero value of Visibility.
      get { return (Visibility)GetValue(TextVisibilityProperty); }
      set { SetValue(TextVisibilityProperty, value); }
    }

    /// <summary>Gets or sets the icon for the status bar item.</summary>
    public virtual string Icon
    {
      get { return (string)GetValue(IconProperty); }
      set { SetValue(IconProperty, value); }
    }

    /// <summary>Gets or sets the source (imagestream, file, embedded resource, etc) of the item's icon.</summary>
    public virtual IconSourceType IconSource
    {
      // Unset, this returns the zero member of IconSourceType, since the registration gives no
      // default.
      get { return (IconSourceType)GetValue(IconSourceProperty); }
      set { SetValue(IconSourceProperty, value); }
    }

    /// <summary>Gets or sets the visibility of the statisbar item icon.</summary>
    public virtual Visibility IconVisibility
    {
      // Also starts as Visible, independently of whether Icon is set.
      get { return (Visibility)GetValue(IconVisibilityProperty); }
      set { SetValue(IconVisibilityProperty, value); }
    }
  }
}
