/*
 * Stores the program's theme name and applies it in one step: the Actipro ThemeManager, the
 * dynamic brushes in the application resources, and the Quick Access Toolbar of the main window.
 * The toolbar buttons draw their glyphs as Path elements, so after each theme switch their strokes
 * and fills are recoloured: the customize button in the theme's color, the overflow button in
 * black. The overflow glyph only exists once that button becomes visible, so a visibility handler
 * repeats that step.
 */
namespace RenmeNia.ApplicationFramework.Util
{
    using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
    using ActiproSoftware.Windows.Themes;
    using RenmeNia.ApplicationFramework.Public;
    using RenmeNia.Theme;
    using RenmeNia.Util;
    using RenmeNia.Util.Public;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    /// <summary>
    /// Verwaltet Themenwechsel für das gesamte Programm, auch bei den vom Programm verwendeten Komponenten von Actipro
    /// </summary>
    public class ThemeManagerWrapper
    {
        private static readonly List<string> RegisteredThemeCatalogs = new List<string>();
        /// <summary>
        /// Set only by SetCurrentTheme and null until then; AdjustQATColors looks up the toolbar
        /// color by this name.
        /// </summary>
        private static string CurrentInoTheme;
        /// <summary>
        /// Prüft, ob ein Theme unterstützt wird.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsValidTheme(string name)
        {
            return SOLNONEXThemes.IsValidThemeName(name);
        }
        /// <summary>
        /// Holt das aktuell eingestellte Theme.
        /// </summary>
        public static string GetCurrentTheme()
        {
            return CurrentInoTheme;
        }
        /// <summary>
        /// Stellt ein neues Theme ein.
        /// </summary>
        /// <param name="inoName">
        /// Name des Themes
        /// </param>
        public static void SetCurrentTheme(string inoName)
        {
            // Stored first because AdjustQATColors, which runs last, reads it to pick the color
            // after the theme and brushes have changed.
            CurrentInoTheme = inoName;
            ThemeManager.CurrentTheme = inoName;
            DynamicBrushes.Instance.Refresh(Application.Current.Resources);
            AdjustQATColors();
        }
        /// <summary>
        /// Does nothing without a main window; any error is logged instead of thrown, so the
        /// toolbar recolouring cannot make a theme switch fail.
        /// </summary>
        public static void AdjustQATColors()
        {
            if (Ino.Window == null)
                return;

            try
            {
                Color color = SOLNONEXThemes.GetQATColor(CurrentInoTheme);

                QuickAccessToolBarCustomizeButton qatcb = Ino.Window.QATCustomizeButton;
                if (qatcb != null)
                {
                    foreach (Path qatcbp in qatcb.TryFindVisualChildren<Path>(ElementNavigatorMode.FullDown))
                    {
                        // Only visible parts are recoloured; transparent strokes or fills stay
                        // transparent so the glyph keeps its shape.
                        if (!IsTransparentColor(qatcbp.Stroke))
                            qatcbp.Stroke = new SolidColorBrush(color);
                        if (!IsTransparentColor(qatcbp.Fill))
                            qatcbp.Fill = new SolidColorBrush(color);
                    }
                }

                QuickAccessToolBarOverflowButton qatob = Ino.Window.QATOverflowButton;
                if (qatob != null)
                {
                    // The handler is attached once per program run, to the overflow button present
                    // at that moment.
                    if (!IsOverflowBtnVisibleChangedEventInstalled)
                    {
                        IsOverflowBtnVisibleChangedEventInstalled = true;
                        qatob.IsVisibleChanged += ob_IsVisibleChanged;
                    }

                    AdjustOverviewButtonColors();
                }
            }
            catch (Exception ex) { Logger.ExceptionOut(ex); }
        }

        private static bool IsOverflowBtnVisibleChangedEventInstalled = false;

        // die Pfeilzeichnung wird erst erzeugt, wenn der Button sichtbar wird
        private static void ob_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Recolours only when the button becomes visible.
            if ((bool)e.NewValue)
                AdjustOverviewButtonColors();
        }

        // die Pfeilfarbe des Overflow Buttons aufhübschen
        private static void AdjustOverviewButtonColors()
        {
            try
            {
                QuickAccessToolBarOverflowButton ob = Ino.Window.QATOverflowButton;
                if (ob != null)
                {
                    // Black regardless of the theme.
                    Color color = Color.FromRgb(0, 0, 0);
                    foreach (Path p in ob.TryFindVisualChildren<Path>(ElementNavigatorMode.FullDown))
                    {
                        if (!IsTransparentColor(p.Stroke))
                            p.Stroke = new SolidColorBrush(color);
                        if (!IsTransparentColor(p.Fill))
                            p.Fill = new SolidColorBrush(color);
                    }
                }

                // Separtor ausblenden, um QAT unterhalb des Ribbons sauber aussehen zu lassen
                IEnumerable<ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator> ribbonSeparators = Ino.Window.QAT.TryFindVisualChildren<ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator>(ElementNavigatorMode.FullDown);
                // Every separator found in the QAT is collapsed on each call.
                foreach (ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator ribbonSeparator in ribbonSeparators)
                    ribbonSeparator.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex) { Logger.ExceptionOut(ex); }
        }

        /// <summary>
        /// Null or a SolidColorBrush with alpha 0 counts as transparent; any other brush type
        /// counts as visible and gets replaced by a solid color.
        /// </summary>
        private static bool IsTransparentColor(Brush b)
        {
            if (b == null)
                return true;

            SolidColorBrush scb = b as SolidColorBrush;
            if (scb != null)
                return scb.Color.A == 0;

            return false;
        }
    }
}
