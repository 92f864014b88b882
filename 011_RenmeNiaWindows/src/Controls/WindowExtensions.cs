/*
 * Remembers the last bounds of each window type across non-modal shows. ExtShow applies the entry
 * stored for the window's runtime type, and a Closing handler saves the bounds again when the
 * window closes. The next window of that type therefore opens where the last one was. The table is
 * static, so every window in the process shares it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using RenmeNia.Util.Public;

namespace RenmeNia.Windows.Controls
{
    public static class WindowExtensions
    {
        internal static void SetConfig(this Window w, WindowConfig cfg)
        {
            if (cfg != null)
            {
                // A known position switches to manual placement, since WPF otherwise places the
                // window by its startup location and ignores Left and Top.
                if (cfg.IsPositioned)
                    w.WindowStartupLocation = WindowStartupLocation.Manual;
                cfg.Apply(w);
            }
        }

        private static readonly Dictionary<Type, WindowConfig> ConfigDict = new Dictionary<Type, WindowConfig>();

        private static WindowConfig GetEntry(Type key)
        {
            // A type that has never closed has no entry, so SetConfig receives null and does
            // nothing.
            if (!ConfigDict.TryGetValue(key, out var value))
                return null;
            return value;
        }

        private static void SetEntry(Type key, WindowConfig value)
        {
            if (ConfigDict.ContainsKey(key))
                ConfigDict[key] = value;
            else
                ConfigDict.Add(key, value);
        }

        // Should be the sole method used to show a PopUpDialog.
        // The last location of a window of the same type is restored.
        public static void ExtShow(this Window w)
        {
            try
            {
                w.SetConfig(GetEntry(w.GetType()));
            }
            catch (Exception e)
            {
                Logger.ExceptionOut(e);
            }

            w.Closing += WindowClosingCb;
            w.Show();
        }

        private static void WindowClosingCb(object sender, CancelEventArgs e)
        {
            try
            {
                ((Window)sender).Closing -= WindowClosingCb;
                SetEntry(sender.GetType(), new WindowConfig((Window)sender));
            }
            catch (Exception x)
            {
                Logger.ExceptionOut(x);
            }
        }
    }
}
