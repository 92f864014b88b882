using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace RenmeNia.Windows
{
    /// <summary>
    /// Moves the logical and keyboard focus to an element, at once or once the dispatcher has
    /// finished loading and layout; the "IfActive" forms only while the element's window is active.
    /// </summary>
    public static class FocusHelper
    {
        public static void Set(UIElement element)
        {
            if (element == null)
                return;
            element.Focus();
            Keyboard.Focus(element);
        }

        /// <summary>
        /// Keyboard focus only; the logical focus of the focus scope stays where it is.
        /// </summary>
        public static void SetKeyboard(UIElement element)
        {
            if (element != null)
                Keyboard.Focus(element);
        }

        public static void SetIfActive(UIElement element)
        {
            if (IsWindowActive(element))
                Set(element);
        }

        public static void SetDelayed(UIElement element)
        {
            if (element != null)
                element.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => Set(element)));
        }

        public static void SetDelayedIfActive(UIElement element)
        {
            if (element != null)
                element.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => SetIfActive(element)));
        }

        private static bool IsWindowActive(UIElement element)
        {
            if (element == null)
                return false;
            Window window = Window.GetWindow(element);
            return window != null && window.IsActive;
        }
    }
}
