/*
 * Adds an autocomplete popup to a hyperlink-aware rich text box. Ctrl+Space asks the info provider
 * for a list, finds the word being typed before the caret, and opens an IntellisensePopup at the
 * screen point under the caret, with its insert position at the start of that word. While the
 * popup is open, it gets first chance at each previewed key, and text changes refilter it. Typing
 * a separator schedules a list refresh, and mouse presses or focus loss close it. The IntelliPopup
 * field is the shared state: non-null means a popup is open, and OnIntellisensePopupClosed resets
 * it.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using System.Windows.Threading;
using RenmeNia.Util;
using RenmeNia.Util.Extensions;
using RenmeNia.Windows.Controls.Intellisense;

namespace RenmeNia.Windows.Controls.RichText
{
	public class IntelliRichTextBox : HyperRichTextBox
	{
		protected IntellisensePopup IntelliPopup;

		private IIntellisenseInfo _provider;

		/// <summary>
		/// Falls back to the control itself when no provider was attached; if neither exists the
		/// result is null and Ctrl+Space opens nothing.
		/// </summary>
		internal IIntellisenseInfo IntelliInfo
		{
			get { return _provider ?? (this as IIntellisenseInfo); }
		}

		public void AttachIntellisenseInfoProvider(IIntellisenseInfo provider)
		{
			_provider = provider;

			PreviewKeyDown += IntelliPreviewKeyDownCb;
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			if (IntelliPopup != null)
				IntelliPopup.FilterItems();

			base.OnTextChanged(e);
		}

		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			if (IntelliPopup != null) IntelliPopup.Close();
			base.OnPreviewMouseDown(e);
		}

		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			if (IntelliPopup != null) IntelliPopup.Close();
			base.OnLostKeyboardFocus(e);
		}
		/// <summary>
		/// Clearing the field lets the next Ctrl+Space build a new popup instead of returning
		/// early.
		/// </summary>
		public  virtual void OnIntellisensePopupClosed()
		{
			IntelliPopup = null;
		}

		/// <summary>
		/// A selection containing hyperlinks blocks the popup.
		/// </summary>
		private bool IsIntelliSenseValid()
		{
			if (Selection.IsEmpty)
				return true;
			var links = this.GetSelectedHyperlinks(null);
			//Check for links 
			return links == null || links.Count == 0;
		}

		/// <summary>
		/// A key the popup consumed is marked handled, so the text box never receives it.
		/// </summary>
		protected bool HandleIntelliPopup(object sender, KeyEventArgs e)
		{
			if (IntelliPopup != null && IntelliPopup.KeyHandler(this, e))
			{
				e.Handled = true;
				return true;
			}
			return false;
		}

		protected virtual void IntelliPreviewKeyDownCb(object sender, KeyEventArgs e)
		{
			bool z = HandleIntelliPopup(sender, e);

			if (z)
			{
				return;
			}

			if (e.Key == Key.Space)
			{
				if (Keyboard.Modifiers == ModifierKeys.Control && !IsReadOnly && IntelliInfo != null)
				{
					if (IsIntelliSenseValid())
					{
						// filter suppresses space
						e.Handled = true;
						if (IntelliPopup != null)
							return;

						Point apt;
						TextPointer insertPos;

						var list = GetIntellisenseEntries(out apt, out insertPos);
						if (list != null)
						{
							IntelliPopup = new IntellisensePopup(this, apt, list, insertPos);
						}
					}
					else
					{
						e.Handled = true;
						return;
					}
				}
			}
			else if (Keyboard.Modifiers == 0 && IntelliPopup != null)
			{
				// With a popup open, keys typed over a non-empty selection are swallowed, so the
				// selection is not overwritten while the list shows.
				if (Selection.IsEmpty)
				{
					var info = IntelliInfo;
					var c = KeyboardHelper.GetCharFromKey(e.Key);
					if (info.Separators.Contains(c))
					{

						// Queued at ApplicationIdle so the separator is already in the document
						// when entries and position are recomputed; a null list closes the popup.
						Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
							new SendOrPostCallback(delegate(object state)
							{
								Point apt2;
								TextPointer insertPos;

								var list = GetIntellisenseEntries(out apt2, out insertPos);
								if (list != null)
								{
									IntelliPopup.Update(apt2, list, insertPos);
								}
								else
								{
									IntelliPopup.Close();
								}

							}), null);
					}
				}
				else
				{
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Takes the word before the caret, or the selected text, as filter. When that word
		/// directly follows a separator, the hyperlink just before the caret's inline is passed to
		/// GetList. Any exception or an empty list yields null, meaning no popup.
		/// </summary>
		private IntellisenseList GetIntellisenseEntries(out Point apt, out TextPointer startPos)
		{
			apt = default(Point);
			startPos = null;

			try
			{
				var info = IntelliInfo;
				var pos = CaretPosition.GetPositionAtOffset(0, LogicalDirection.Backward);
				Hyperlink prevHl = null;
				string filterText = null;

				if (Selection.IsEmpty)
				{
					var prevText = pos.GetTextInRun(LogicalDirection.Backward);
					bool isSep;
					filterText = this.GetFilterText(prevText, out isSep);
					if (isSep)
					{
						var inline = pos.Parent as Inline;
						prevHl = (inline != null ? inline.PreviousInline : null) as Hyperlink;
					}
				}
				else
				{
					if ((CaretPosition.GetOffsetToPosition(Selection.End) != 0) && Selection.Start.IsAtInsertionPosition)
						return null;

					filterText = Selection.Text;
				}

				var lst = info.GetList(prevHl);

				if (lst != null && lst.Count > 0)
				{
					var autoCompleteList = lst;

					var after = pos.GetCharacterRect(LogicalDirection.Forward);
					apt = PointToScreen(new Point(after.Left, after.Bottom));

					// insert position points to the start of the filter
					startPos = pos;
					// For filter text "de" the insert position moves two positions back, so the
					// chosen entry replaces the partly typed word.
					if (filterText.Length > 0)
					{
						startPos = pos.GetPointerAtOffset(-(filterText.Length));
					}

					return autoCompleteList;
				}
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Scans backward for the last separator or whitespace char and returns what follows it.
		/// With '.' in Separators, "x.de" gives "de" with isSep false, while ".de" gives "de" with
		/// isSep true, since isSep holds only when the break char is the first char. Text without a
		/// break char comes back whole.
		/// </summary>
		public string GetFilterText(string prevText, out bool isSep)
		{
			isSep = false;
			// first remove a word-separating char
			if (prevText.Length > 0)
			{
				var info = IntelliInfo;

				for (int i = prevText.Length - 1; i >= 0; i--)
				{
					if (info.Separators.Contains(prevText[i]) || info.WhiteSpaces.Contains(prevText[i]))
					{
						isSep = (i == 0) && info.Separators.Contains(prevText[i]);
						return prevText.Substring(i + 1);
					}
				}
			}

			return prevText;
		}
	}
}
