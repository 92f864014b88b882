/*
 * Base class for modal dialogs that choose an owner and a help context, draw a themed top border
 * and keep themselves on a screen. The constructor may pass a call stack to the silent-mode
 * handler, registers a help starter chosen from the process name, and centers on the main window
 * when that window is visible. On Loaded, a Border in the visual tree gets a one-pixel top line,
 * and the window is pulled onto the screen it touches or onto the nearest one. ShowDialog(ref cfg)
 * applies a saved position before showing and hands the final bounds back in cfg. Static helpers
 * clamp windows to the virtual desktop or to one screen.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.Windows;
using RenmeNia.Windows.Controls.GlassWindow2;
using System.Windows.Forms;
using RenmeNia.Core.Services;
using RenmeNia.Util.Help;
using Application = System.Windows.Application;

namespace RenmeNia.Windows.Controls
{
    public class ModalDialog : InoGlassWindow, IDefaultHelpStarter
    {
        private HelpStarter _HelpStarter;
        public HelpStarter HelpStarter
        {
            get { return this._HelpStarter; }
            set { this._HelpStarter = value; }
        }

        #region Application Check
        private static string ApplicationProgramName
        {
            get
            {
                // Cuts the name at its first dot, so "Tool.Debug" gives "Tool"; a name without a
                // dot, or one that starts with a dot, is kept whole.
                string pname = Process.GetCurrentProcess().ProcessName;
                int i = pname.IndexOf('.');
                if (i > 0)
                {
                    pname = pname.Substring(0, i);
                }
                return pname;
            }
        }

        private static string ApplicationHelpDefine
        {
            get
            {
                // Only an exact, case-sensitive match of the trimmed process name selects the
                // first help define; every other process gets the second.
                if (string.Equals(ApplicationProgramName,
                    "InnoAdministration")) 
                    return "INNO_ADMIN";
                else 
                    return "INNOVATOR";
            }
        }

        #endregion

        public ModalDialog()
            : this(false)
        {}

        public ModalDialog(bool isProgress)
        {
            // Progress dialogs are exempt; for other dialogs a stack from the tracer service goes
            // to the silent-mode handler, and any failure there is swallowed so the dialog still
            // opens.
            if (RenmeNia.Util.InternalDebug.ExtMessageBox.SilentMode && !isProgress)
            {
                try
                {
                    var tr = Core.Services.StaticServices.Pool.GetDependency<RenmeNia.Core.Services.Logging.ITracerService>(null, null);
                    string stack = tr.GetStack(16);
                    RenmeNia.Util.InternalDebug.ExtMessageBox.HandleSilentMode("Innovator", null, stack, false);
                }
                catch
                { }
            }
            // detect which help is auto loaded first time on F1 is pressed:
            HelpStarter.CreateHelpStarter(this, ApplicationHelpDefine);

            try
            {
                // The main window becomes owner only if it exists and is visible; otherwise the
                // dialog centers on the screen.
                Owner = (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible) ? Application.Current.MainWindow : null;
                WindowStartupLocation = Owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            }
            catch (Exception)
            {
                // User control has its own Dispatcher and cannot Find the main window
            }
            Loaded += OnLoaded;
            ShowInTaskbar = false;
            // Layout rounding and display text formatting keep borders and text aligned to pixels.
            UseLayoutRounding = true;
            SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Detached so the border styling and screen check run only on the first load.
            Loaded -= OnLoaded;

            // Only the Border returned by the navigator is styled, and it gets a top edge only.
            var border = ElementNavigator.TryFindVisualChild<Border>(this);
            if (border != null)
            {
                border.BorderThickness = new Thickness(0, 1, 0, 0);
                if (Application.Current != null)
                {
                    try
                    {
                        border.BorderBrush = (Brush)Application.Current.FindResource(RenmeNia.Theme.InoResourceKeys.ContainerLightBorderNormalBrushKey);
                    }
                    catch
                    { // if Theme.Generic.Ino not loaded correctly
                        // Same light grey as the branch without an application, so the border
                        // looks alike when the theme resource is missing.
                        border.BorderBrush = new SolidColorBrush(Color.FromRgb(0xD2, 0xD2, 0xD2));
                    }
                }
                else
                {
                    border.BorderBrush = new SolidColorBrush(Color.FromRgb(0xD2, 0xD2, 0xD2));
                }
            }
            EnsureWindowInScreen(this);
        }

        
        /// <summary>
        /// Returns true if opened in Ok Button Mode
        /// </summary>
        /// <param name="cfg"></param>
        /// <param name="cursorLock"></param>
        /// <returns></returns>
        public bool? ShowDialog(ref WindowConfig cfg, bool cursorLock = true
        ) {
            // Failures while locking the cursor or applying cfg are logged, and the dialog is
            // still shown.
            try
            {
                if (cursorLock)
                {
                    MouseCursor.SetCursorLock(true);
                }
                this.SetConfig(cfg);
            }
            catch (Exception e)
            {
                Logger.ExceptionOut(e);
            }
            bool? result = base.ShowDialog();
            try
            {
                // cfg is replaced with the window's bounds after closing, so the caller can pass
                // it in again to reopen at the same place; the lock is released only if it was
                // taken.
                cfg = new WindowConfig(this);
                if (cursorLock) 
                { 
                    MouseCursor.SetCursorLock(false);
                }
            }
            catch (Exception e)
            {
                Logger.ExceptionOut(e);
            }
            return result;
        }

        public static void PlaceWindowOnVirtualScreen(Window win, long left, long top, long width, long height, bool maximized)
        {
            // Clamps the rectangle to the virtual desktop: the size is cut to the desktop's size,
            // then the rectangle is shifted back inside. With a desktop spanning 0..1920, left
            // 1800 and width 400 become left 1520.
            long virtualLeft = (long)SystemParameters.VirtualScreenLeft;
            long virtualTop = (long)SystemParameters.VirtualScreenTop;
            long virtualWidth = (long)SystemParameters.VirtualScreenWidth;
            long virtualHeight = (long)SystemParameters.VirtualScreenHeight;

            long topleft_virtualEnd = virtualLeft + virtualWidth;
            long btmright_virtualEnd = virtualTop + virtualHeight;
            width = Math.Min(width, virtualWidth);
            if (left + width > topleft_virtualEnd)
                left = topleft_virtualEnd - width;
            if (left < virtualLeft)
                left = virtualLeft;

            height = Math.Min(height, virtualHeight);
            if (top + height > btmright_virtualEnd)
                top = btmright_virtualEnd - height;
            if (top < virtualTop)
                top = virtualTop;

            win.Left = left;
            win.Top = top;
            win.Width = width;
            win.Height = height;

            if (maximized)
                win.WindowState = WindowState.Maximized;
        }

        public static void EnsureWindowInScreen(System.Windows.Window wnd)
        {
            // Bounds are truncated to whole numbers for comparison with the integer screen
            // rectangles.
            int curr_x = (int)wnd.Left;
            int curr_x_r = curr_x + (int)wnd.Width; // x right
            int curr_y = (int)wnd.Top;
            int curr_y_b = curr_y + (int)wnd.Height; // y bottom

            Screen bestscreen = null;
            double bestscreenDist = 0.0f;
            foreach (System.Windows.Forms.Screen screen in Screen.AllScreens)
            {
                // If any corner lies on a screen, the window is fitted to the first such screen
                // and the search ends.
                if (screen.Bounds.Contains(curr_x, curr_y) // top left
                    || screen.Bounds.Contains(curr_x_r, curr_y) // top right
                    || screen.Bounds.Contains(curr_x_r, curr_y_b) // bottom right
                    || screen.Bounds.Contains(curr_x, curr_y_b)) // bottom left
                {
                    PlaceInScreen(wnd, screen);
                    return; // no need to repair
                }
                else
                {
                    // find nearest screen
                    if (bestscreen == null)
                    {
                        bestscreen = screen;
                        // The first screen checked starts with the horizontal gap between its left
                        // edge and the window's left edge.
                        bestscreenDist = Math.Abs(screen.Bounds.Left - curr_x); // just some init distance
                    }

                    // check distanc for current screen
                    CheckBestScreen(screen.Bounds, curr_x, curr_y, screen,
                            ref bestscreen, ref bestscreenDist);
                    CheckBestScreen(screen.Bounds, curr_x, curr_y_b, screen,
                            ref bestscreen, ref bestscreenDist);
                    CheckBestScreen(screen.Bounds, curr_x_r, curr_y, screen,
                            ref bestscreen, ref bestscreenDist);
                    CheckBestScreen(screen.Bounds, curr_x_r, curr_y_b, screen,
                            ref bestscreen, ref bestscreenDist);
                }
            }
            // bestscreen stays null only when there are no screens at all.
            if (bestscreen != null)
                PlaceInScreen(wnd, bestscreen);
        }

        public static void PlaceInScreen(System.Windows.Window wnd, Screen screen)
        {
            // The window is first moved right or down onto the screen, then pulled back from the
            // right or bottom edge. A window larger than the screen is shrunk to fit and aligned
            // to its left or top. On a screen spanning 0..1920, Left 1700 with Width 400 becomes
            // Left 1520.
            if (wnd.Left < screen.Bounds.Left)
            {
                wnd.Left = screen.Bounds.Left;
            }

            if (wnd.Top < screen.Bounds.Top)
            {
                wnd.Top = screen.Bounds.Top;
            }

            if (wnd.Left + wnd.Width > screen.Bounds.Right)
            {
                if (wnd.Width > screen.Bounds.Width)
                {
                    wnd.Left = screen.Bounds.Left;
                    wnd.Width = screen.Bounds.Width;
                }
                else
                {
                    wnd.Left = screen.Bounds.Right - wnd.Width;
                }
            }

            if (wnd.Top + wnd.Height > screen.Bounds.Bottom)
            {
                if (wnd.Height > screen.Bounds.Height)
                {
                    wnd.Top = screen.Bounds.Top;
                    wnd.Height = screen.Bounds.Height;
                }
                else
                {
                    wnd.Top = screen.Bounds.Bottom - wnd.Height;
                }
            }
        }

        private static void CheckBestScreen(System.Drawing.Rectangle xcreenrect, int x, int y, Screen screen, ref Screen bestScreen, ref double bestScreenDistance)
        {
            CheckBestScreen(xcreenrect.Left, xcreenrect.Top, x, y, screen,
                    ref bestScreen, ref bestScreenDistance);
            CheckBestScreen(xcreenrect.Left, xcreenrect.Bottom, x, y, screen,
                    ref bestScreen, ref bestScreenDistance);
            CheckBestScreen(xcreenrect.Right, xcreenrect.Top, x, y, screen,
                    ref bestScreen, ref bestScreenDistance);
            CheckBestScreen(xcreenrect.Right, xcreenrect.Bottom, x, y, screen,
                    ref bestScreen, ref bestScreenDistance);
        }

        private static void CheckBestScreen(int screenx, int screeny, int x, int y, Screen screen, ref Screen bestScreen, ref double bestScreenDistance)
        {
            // distance between two points in plane.
            int dx = screenx - x;
            int dy = screeny - y;
            // Plain Euclidean distance; only a strictly smaller value replaces the best, so on a
            // tie the earlier screen is kept.
            double dist = Math.Sqrt(dx * dx + dy * dy);
            if (dist < bestScreenDistance)
            { // closer than existing.
                bestScreen = screen;
                bestScreenDistance = dist;
            }
        }
    }
}
