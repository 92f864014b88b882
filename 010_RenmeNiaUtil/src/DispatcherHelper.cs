using System;
using System.Windows;
using System.Windows.Threading;

namespace RenmeNia.Util
{
    /// <summary>
    /// Runs an action later on the thread of the application (priority as named); without an application it runs at once.
    /// </summary>
    public static class DispatcherHelper
    {
        public static void ApplicationIdle(Delegate action)
        {
            Invoke(DispatcherPriority.ApplicationIdle, action);
        }

        public static void Loaded(Delegate action)
        {
            Invoke(DispatcherPriority.Loaded, action);
        }

        public static void Render(Delegate action)
        {
            Invoke(DispatcherPriority.Render, action);
        }

        public static void Normal(Delegate action)
        {
            Invoke(DispatcherPriority.Normal, action);
        }

        /// <summary> runs the action at once (synchronously) on the thread of the application </summary>
        public static void Send(Delegate action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action.DynamicInvoke();
            else
                dispatcher.Invoke(DispatcherPriority.Send, action);
        }

        private static void Invoke(DispatcherPriority priority, Delegate action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
                action.DynamicInvoke();
            else
                dispatcher.BeginInvoke(priority, action);
        }
    }
}
