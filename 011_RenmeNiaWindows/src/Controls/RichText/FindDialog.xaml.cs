/*
 * Finds a text pattern in a FlowDocument one paragraph at a time, forward or backward, with case
 * and whole-word options, and can replace every match. FindNext finds the paragraph that holds the
 * start pointer and searches the part of it that lies in the search direction. It then searches
 * each following or preceding paragraph in full and returns the first hit as a TextRange.
 * ParagraphRuns and ParagraphString do the matching and turn text offsets back into TextPointers.
 * ReplaceAll starts at the first run and calls FindNext again from the end of each match.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Core.Registry;
using RenmeNia.Windows.Controls.RichText;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.Extensions;
using System.Windows.Documents;
using RenmeNia.Util.Document;

namespace RenmeNia.Windows.Controls.RichText {
	/// <summary>
	/// Declares no members.
	/// </summary>
	internal class TextFindData {
	}
	/// <summary>
	/// The search settings are fixed in the constructor and no position is stored, so each FindNext
	/// call must be given its start pointer.
	/// </summary>
	public sealed class TextFindEngine {
		#region Properties
		private string _pattern;
		public string Pattern { get { return this._pattern; } }
		private bool _searchBackward;
		public bool SearchBackward { get { return this._searchBackward; } }
		private bool _caseSensitive;
		public bool CaseSensitive { get { return this._caseSensitive; } }
		private bool _wholeWord;
		public bool WholeWord { get { return this._wholeWord; } }
		#endregion

		#region Calculated Properties
		/// <summary>
		/// Passed to ParagraphRuns.GetText so the text read from the start pointer runs toward the
		/// end of the paragraph, or toward its start when searching backward.
		/// </summary>
		private LogicalDirection Direction {
			get {
				return this._searchBackward ? LogicalDirection.Backward : LogicalDirection.Forward;
			}
		}
		#endregion

		#region Constructor
		public TextFindEngine(string pattern, bool searchBackward, bool caseSensitive, bool wholeWord) {
			this._pattern = pattern;
			this._searchBackward = searchBackward;
			this._caseSensitive = caseSensitive;
			this._wholeWord = wholeWord;
		}
		#endregion
		/// <summary>
		/// Falls back to the document start when there is no paragraph, and to the start of the
		/// first paragraph when it has no runs.
		/// </summary>
		private TextPointer GetFirstRunStart(FlowDocument doc, Paragraph[] paragraphs) {
			if (paragraphs.Length == 0) {
				return doc.ContentStart;
			}
			var runs = DocumentParser.GetRuns(paragraphs[0]);
			if (runs.Count == 0) {
				return paragraphs[0].ContentStart;
			}
			return runs[0].ContentStart;
		}
		/// <summary>
		/// Item1 counts the matches replaced and Item2 counts the matches skipped because
		/// edit.GetHyperlink found a hyperlink there, which are left unchanged. Any exception stops
		/// the loop and is logged, and the counts reached so far are returned.
		/// </summary>
		public Tuple<int, int> ReplaceAll(ExtRichText edit, string replText) {
			var doc = edit.Document;
			int cReplaces = 0;  // Number of replaces done
			int cOmit = 0;  // Number of viewer omit in replacement
			var paragraphs = this.GetParagraphs(doc);
			var startPos = this.GetFirstRunStart(doc, paragraphs);
			if (startPos == null) {
				return new Tuple<int, int>(0, 0);
			}
			try {
				TextRange range;
				while (true) {
					range = this.FindNext(doc, startPos);
					if (range == null) {
						break;
					}
					var target = edit.GetHyperlink(range);
					FormatState format = FormatState.GetExtended(edit, range);
					if (target == null) { // kein Hyperlink
						// character formatting will be lost in this calling.
						// so, needs to save character formatting in advance.
						range.Text = replText;
						// after calling above, the value of range is also changed.
						format.ApplyCharacterFormat(edit, range);
						cReplaces += 1;
					} else
						cOmit += 1;
					// After a replacement the range covers the inserted text, so the search goes
					// on after it. Replacing "a" with "aa" therefore never finds the new "a"
					// again.
					startPos = range.End;
				}
			} catch (Exception ex) {
				Logger.ExceptionOut(ex);
			}
			return new Tuple<int, int>(cReplaces, cOmit);
		}

		/// <summary>
		/// Builds the paragraph array again and finds the index of the paragraph holding startPos.
		/// If startPos is in none of them the index is -1 and the result is null.
		/// </summary>
		public TextRange FindNext(FlowDocument doc, TextPointer startPos) {
			Paragraph[] paragraphs = this.GetParagraphs(doc);
			int paraIndex = this.GetParagraphIndex(paragraphs, startPos);
			return this.FindNext(doc, startPos, paragraphs, paraIndex);
		}
		/// <summary>
		/// Example: with three paragraphs, a backward search starting in index 1 searches index 1
		/// from the pointer, then all of index 0, and returns null if neither matches.
		/// </summary>
		public TextRange FindNext(FlowDocument doc, TextPointer startPos, Paragraph[] paragraphs, int startParaIndex) {
			if (startParaIndex == -1) {
				return null;
			}
			TextRange range = this.GetRange(paragraphs[startParaIndex], startPos);
			if (range != null) {
				return range;
			}
			if (!this._searchBackward) {
				for (int i = startParaIndex + 1; i < paragraphs.Length; i++) {
					range = this.GetRange(paragraphs[i]);
					if (range != null) {
						return range;
					}
				}
			} else {
				for (int i = startParaIndex - 1; i >= 0; i--) {
					range = this.GetRange(paragraphs[i]);
					if (range != null) {
						return range;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null when startPos is not inside one of the paragraph's runs. A forward offset
		/// is counted from startPos, and a backward offset is resolved with the same one-argument
		/// GetPosition that the whole-paragraph search uses.
		/// </summary>
		private TextRange GetRange(Paragraph startPara, TextPointer startPos) {
			ParagraphRuns runInfos = new ParagraphRuns(startPara);
			if (runInfos.GetRunIndex(startPos) != -1) {
				ParagraphString paraStr = new ParagraphString(runInfos.GetText(startPos, this.Direction), !this.SearchBackward, this.CaseSensitive, this.WholeWord);
				int index = paraStr.GetIndex(this._pattern);
				TextPointer patternStart = this.SearchBackward ? runInfos.GetPosition(index) : runInfos.GetPosition(startPos, index);
				if (patternStart != null) {
					// The end pointer is found by moving Pattern.Length characters from the start.
					// If either pointer is null, no range is returned.
					TextPointer patternEnd = runInfos.GetPosition(patternStart, this._pattern.Length);
					if (patternEnd != null) {
						return new TextRange(patternStart, patternEnd);
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Searches the whole text of a paragraph. FindNext uses it for every paragraph after the
		/// one holding the start pointer.
		/// </summary>
		private TextRange GetRange(Paragraph p) {
			ParagraphRuns runInfos = new ParagraphRuns(p);
			ParagraphString paraStr = new ParagraphString(
				runInfos.GetText(),
				!this.SearchBackward, this.CaseSensitive, this.WholeWord);
			int index = paraStr.GetIndex(this._pattern);
			TextPointer patternStart = runInfos.GetPosition(index);
			if (patternStart != null) {
				TextPointer patternEnd = runInfos.GetPosition(patternStart, this._pattern.Length);
				if (patternEnd != null) {
					return new TextRange(patternStart, patternEnd);
				}
			}
			return null;
		}
		private Paragraph[] GetParagraphs(FlowDocument doc) {
			return DocumentParser.GetParagraphs(doc).ToArray();
		}
		/// <summary>
		/// Compares each entry with Equals in a linear scan. Returns -1 when the pointer has no
		/// Paragraph ancestor or its paragraph is not in the array.
		/// </summary>
		private int GetParagraphIndex(Paragraph[] paragraphs, TextPointer pos) {
			var ownerPara = this.GetParagraph(pos);
			if (ownerPara != null) {
				for (int i = 0; i < paragraphs.Length; i++) {
					if (ownerPara.Equals(paragraphs[i])) {
						return i;
					}
				}
			}
			return -1;
		}
		private Paragraph GetParagraph(TextPointer ptr) {
			FrameworkContentElement parent = ptr.Parent as FrameworkContentElement;
			// Walks up the parent chain and stops at the first Paragraph it meets, so a paragraph
			// nested inside another element (such as a table cell) gives the innermost one. The
			// walk ends with null as soon as a parent is not a FrameworkContentElement.
			for (; parent != null; parent = parent.Parent as FrameworkContentElement) {
				if (parent is Paragraph) {
					return parent as Paragraph;
				}
			}
			return null;
		}
	}
}
