/*
 * Wizard window base that makes the visible main window its owner when there is one, stays out of
 * the taskbar, centers on its owner, shows a resize grip and uses display text formatting. Its
 * Loaded handler does nothing.
 */
using System;
using System.Windows;
using System.Windows.Media;
using RenmeNia.Windows.Controls.GlassWindow2;

namespace RenmeNia.Windows.Controls
{
    public class WizardDialog : InoWizardWindow
    {
        public WizardDialog()
        {
            try
            {
                // Any failure while reading the main window is ignored, and the wizard opens
                // without an owner.
                Owner = (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible) ? Application.Current.MainWindow : null;
            }
            catch (Exception) { }

            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.CanResizeWithGrip;
            Loaded += OnLoaded;
            SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
