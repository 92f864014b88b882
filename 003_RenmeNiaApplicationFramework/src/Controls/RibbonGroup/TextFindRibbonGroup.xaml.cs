/*
 * Handles find, replace and the match-case and whole-word toggles for the text-search ribbon
 * groups on the read-only and text tabs. The static CanExeCmd and ExecuteCmd return true when they
 * recognise the command identifier, and false when they do not. They act on whichever group
 * belongs to the selected tab. The pattern and replacement boxes keep most-recently-used lists.
 * The toggle states are static and so shared by both groups.
 */
using System.Collections.ObjectModel;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Input;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util.Public;
using RenmeNia.Windows.StandardDialog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RenmeNia.Util.Command;
using RenmeNia.Windows.Public.Controls;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup
{
	public partial class TextFindRibbonGroup : RenmeNia.Windows.Public.Controls.RibbonGroup
	{
		private ObservableCollection<string> PatternList = new ObservableCollection<string>();

		private ObservableCollection<string> ReplacementList = new ObservableCollection<string>();

		private static bool MatchCaseState;
		private static bool WholeWordState;

		public TextFindRibbonGroup()
		{
			this.InitializeComponent();

			this.uxPattern.ItemsSource = this.PatternList;
			// Sets the keyboard focus chain: pattern box, then split button, then replacement box,
			// then replace button.
			this.uxPattern.NextFocusElement = this.uxFindSplitButton;

			this.uxReplacement.ItemsSource = this.ReplacementList;
			this.uxReplacement.PrevFocusElement = this.uxFindSplitButton;
			this.uxReplacement.NextFocusElement = this.uxReplaceButton;

			this.uxPattern.PreviewKeyDown += this.uxPattern_KeyDown;
		}

		private void uxPattern_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the pattern box runs the split button's current command, which is the last
			// direction used.
			if (e.Key == Key.Return) {
				this.uxFindSplitButton.Command.Execute(null);
				e.Handled = true;
				return;
			}
		}

		/// <summary>
		/// Returns null when a tab other than these two is selected. The CanExecute checks rely on
		/// this to disable find and replace.
		/// </summary>
		private static TextFindRibbonGroup ActiveTextFindRibbonGroup {
			get {
				var tab = Ino.Ribbon.SelectedTab;
				if (Ino.Ribbon.ReadonlyTab.Equals(tab))
					return tab.FindName("ROStartFindinTextRibbonGroup") as TextFindRibbonGroup;
				if (Ino.Ribbon.TextTab.Equals(tab))
					return tab.FindName("SpecificationToolsTextFindandReplaceRibbonGroup") as TextFindRibbonGroup;

				return null;
			}
		}

		public static bool CanExeCmd(object sender, CanExecuteRoutedEventArgs e, EditInfoBase editInfo)
		{
			string cmd = ((ExtCommand)e.Command).Identifier;

			// Toggle buttons
			switch (cmd) {
				// The toggles are always enabled. Their check boxes are set to the stored static
				// state, which the find code then reads through IsChecked.
				case "EditFindMatchCase":
				case "EditFindWholeWord":
					var item = e.Parameter as ICheckableCommandParameter;
					bool state = ((ExtCommand)e.Command).Identifier == "EditFindMatchCase" ?
						MatchCaseState :
						WholeWordState;

					if (item != null) {
						if (item.IsChecked != state) {
							item.Handled = true;
							item.IsChecked = state;
						}
					}
					e.CanExecute = true;
					return true;
			}

			// Find & Replace elements
			switch (cmd) {
				case "EditFindNext":
				case "EditFindPrev":
					{
						var tfrg = ActiveTextFindRibbonGroup;
						// Find is enabled only when there is a non-empty pattern in the active
						// group.
						e.CanExecute = tfrg != null && !string.IsNullOrEmpty(tfrg.uxPattern.Text);
						return true;
					}

				case "EditFindPattern":
					e.CanExecute = true;
					return true;

				case "EditReplaceText":
				case "EditReplace":
				case "EditReplaceAll":
					{
						var tfrg = ActiveTextFindRibbonGroup;
						// Replace also needs an editor that exists and is not read-only.
						e.CanExecute = editInfo != null
							&& !editInfo.IsReadOnly
							&& tfrg != null
							&& !string.IsNullOrEmpty(tfrg.uxPattern.Text);
						return true;
					}
			}

			return false;
		}

		public static bool ExecuteCmd(object sender, ExecutedRoutedEventArgs e, EditInfoBase editInfo)
		{
			string cmd = ((ExtCommand)e.Command).Identifier;
			switch (cmd) {
				case "EditFindMatchCase":
					MatchCaseState = !MatchCaseState;
					return true;

				case "EditFindWholeWord":
					WholeWordState = !WholeWordState;
					return true;

				case "EditFindNext":
				case "EditFindPrev":
					{
						bool fwd = ((ExtCommand)e.Command).Identifier == "EditFindNext";

						var tfrg = ActiveTextFindRibbonGroup;
						var pattern = tfrg.uxPattern.Text;

						// A check box in the indeterminate (null) state counts as false.
						bool matchCase = tfrg.uxMatchCase.IsChecked ?? false;
						bool wholeWord = tfrg.uxWholeWord.IsChecked ?? false;

						bool found = editInfo.FindText(pattern, fwd, matchCase, wholeWord);

						UpdateLists(pattern);

						// The split button remembers the direction just used, so Enter and
						// EditReplace repeat it.
						tfrg.uxFindSplitButton.Command = fwd ? InoCommands.EditFindNext : InoCommands.EditFindPrev;
						if (!found) {
							// When nothing is found, the user is asked to wrap around. Answering
							// Yes selects the start point for the wrap and runs the same search
							// again.
							if (AskBox.Show(
								NlsMenu.EditFindPattern,
								fwd ? NlsDlg.FindTextPatternNotFoundFwd : NlsDlg.FindTextPatternNotFoundBwd,
								AskBoxType.Question,
								AskBoxButtons.OkCancel) == AskBoxResult.Yes) {

								editInfo.SelectWrapAroundStart(fwd);
								tfrg.uxFindSplitButton.Command.Execute(null);
							}
						}

						return true;
					}

				case "EditReplace":
					{
						var tfrg = ActiveTextFindRibbonGroup;
						// Replace uses the direction remembered by the split button.
						var fwd = ((ExtCommand)tfrg.uxFindSplitButton.Command).Identifier == "EditFindNext";

						bool matchCase = tfrg.uxMatchCase.IsChecked ?? false;
						bool wholeWord = tfrg.uxWholeWord.IsChecked ?? false;
						string pattern = tfrg.uxPattern.Text;
						string newText = tfrg.uxReplacement.Text;

						editInfo.ReplaceText(pattern, newText, fwd, matchCase, wholeWord);

						UpdateLists(pattern, newText);

						// After replacing, the code moves to the next match in the same direction,
						// with the same wrap-around prompt as find.
						if (!editInfo.FindText(pattern, fwd, matchCase, wholeWord)) {
							if (AskBox.Show(
								NlsMenu.EditFindPattern,
								fwd ? NlsDlg.FindTextPatternNotFoundFwd : NlsDlg.FindTextPatternNotFoundBwd,
								AskBoxType.Question,
								AskBoxButtons.OkCancel) == AskBoxResult.Yes) {

								editInfo.SelectWrapAroundStart(fwd);
								tfrg.uxFindSplitButton.Command.Execute(null);
							}
						}

						return true;
					}

				case "EditReplaceAll":
					{
						bool fwd, matchCase, wholeWord;
						GetOptions(out fwd, out matchCase, out wholeWord);
						editInfo.ReplaceAll(
							ActiveTextFindRibbonGroup.uxPattern.Text,
							ActiveTextFindRibbonGroup.uxReplacement.Text,
							matchCase,
							wholeWord);
						UpdateLists(
							ActiveTextFindRibbonGroup.uxPattern.Text,
							ActiveTextFindRibbonGroup.uxReplacement.Text);
						return true;
					}
			}

			return false;
		}

		private static void UpdateLists(string pattern, string newText = null)
		{
			var tfrg = ActiveTextFindRibbonGroup;

			// Moves the entry to the front without duplicates. For example, ["b","a"] with "a"
			// becomes ["a","b"].
			if (tfrg.PatternList.Contains(pattern))
				tfrg.PatternList.Remove(pattern);
			tfrg.PatternList.Insert(0, pattern);
			tfrg.uxPattern.SelectedItem = pattern;

			// An empty replacement text is still applied, but it is not added to the history.
			if (!string.IsNullOrEmpty(newText)) {
				if (tfrg.ReplacementList.Contains(newText))
					tfrg.ReplacementList.Remove(newText);
				tfrg.ReplacementList.Insert(0, newText);
				tfrg.uxReplacement.SelectedItem = newText;
			}
		}

		private static void GetOptions(out bool fwd, out bool matchCase, out bool wholeWord, string cmdID = null)
		{
			var trfg = ActiveTextFindRibbonGroup;

			// Without an explicit identifier, the direction comes from the split button's current
			// command.
			cmdID = cmdID ?? ((ExtCommand)trfg.uxFindSplitButton.Command).Identifier;
			fwd = cmdID == "EditFindNext";

			matchCase = trfg.uxMatchCase.IsChecked ?? false;
			wholeWord = trfg.uxWholeWord.IsChecked ?? false;
		}
	}
}
