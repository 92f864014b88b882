/*
 * Button that sets Image content to half opacity while disabled and back to full when enabled; any
 * other content is left as it is.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls
{
    public class ExtButton : Button
    {
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property.Equals(IsEnabledProperty) && this.Content is Image)
            {
                ((Image)this.Content).Opacity = (bool)e.NewValue ? 1.0 : 0.5;
            }
        }
    }
}
