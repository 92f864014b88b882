using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using RenmeNia.ApplicationFramework.ContentManager;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.InterProcessCommunication;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Windows.Controls.Ribbon;

namespace ShellHost
{
    /// <summary>
    /// The program's main window: the framework's ribbon above its dock site, whose model site
    /// (InternalModelDockSite) is the program's Ino.Site. Other copies find the window by its
    /// IPC property and send it requests by WM_COPYDATA, which go to IPCRequest.Execute.
    /// </summary>
    internal sealed class ShellWindow : ExtRibbonWindow
    {
        private readonly ExtRibbon _ribbon = new ExtRibbon();
        private readonly ExtDockSite _dockSite;

        public ShellWindow()
        {
            // The dock site hooks the ribbon made before it (ExtRibbon.Instance).
            _dockSite = new ExtDockSite();
            var panel = new DockPanel();
            DockPanel.SetDock(_ribbon, Dock.Top);
            panel.Children.Add(_ribbon);
            panel.Children.Add(_dockSite);
            Content = panel;
            Ino.Site = _dockSite.Data;
        }

        public override ExtRibbon Ribbon => _ribbon;

        public override ExtDockSite DockingManager => _dockSite;

        public override ModelDockSite Site => _dockSite.Data;

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var source = (HwndSource)PresentationSource.FromVisual(this);
            IPC.SetProp(source.Handle);
            source.AddHook(WndProc);
        }

        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == Win32.WM_COPYDATA)
            {
                var data = (Win32.CopyDataStruct)Marshal.PtrToStructure(lParam, typeof(Win32.CopyDataStruct));
                IPCRequest.Execute(Marshal.PtrToStringUni(data.lpData));
                handled = true;
            }
            return IntPtr.Zero;
        }
    }
}
