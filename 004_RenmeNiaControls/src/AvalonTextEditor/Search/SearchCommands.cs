/*
 * Declares the routed commands of the extended search panel, each owned by SearchPanelExtended;
 * only FindNext, FindPrevious and CloseSearchPanelExtended get a default key gesture here.
 */
using System.Windows.Input;

namespace RenmeNia.Controls.AvalonTextEditor.Search
{
    /// <summary>
    /// The commands of the extended search panel.
    /// </summary>
    public static class SearchCommands
    {
        /// <summary>
        /// The F3 gesture lives on the command itself, so any CommandBinding for it, such as those
        /// SearchInputHandler adds, reacts to F3 without a separate InputBinding.
        /// </summary>
        public static readonly RoutedCommand FindNext = new RoutedCommand("FindNext", typeof(SearchPanelExtended),
            new InputGestureCollection { new KeyGesture(Key.F3) });

        /// <summary>
        /// Same key as FindNext; only the Shift modifier tells the two apart.
        /// </summary>
        public static readonly RoutedCommand FindPrevious = new RoutedCommand("FindPrevious", typeof(SearchPanelExtended),
            new InputGestureCollection { new KeyGesture(Key.F3, ModifierKeys.Shift) });

        /// <summary>
        /// Escape closes the panel; SearchInputHandler enables this only while the panel is open.
        /// </summary>
        public static readonly RoutedCommand CloseSearchPanelExtended = new RoutedCommand("CloseSearchPanelExtended", typeof(SearchPanelExtended),
            new InputGestureCollection { new KeyGesture(Key.Escape) });

        /// <summary>
        /// Has no key gesture, so it runs only when invoked explicitly.
        /// </summary>
        public static readonly RoutedCommand Replace = new RoutedCommand("Replace", typeof(SearchPanelExtended));

        public static readonly RoutedCommand ReplaceAll = new RoutedCommand("ReplaceAll", typeof(SearchPanelExtended));

        public static readonly RoutedCommand MatchCase = new RoutedCommand("MatchCase", typeof(SearchPanelExtended));

        public static readonly RoutedCommand MatchWholeWords = new RoutedCommand("MatchWholeWords", typeof(SearchPanelExtended));

        public static readonly RoutedCommand UseRegex = new RoutedCommand("UseRegex", typeof(SearchPanelExtended));
    }
}
