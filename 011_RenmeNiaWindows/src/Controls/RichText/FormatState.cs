/*
 * Captures the formatting at the start of a rich-text range, which defaults to the editor's
 * selection, and copies it onto another range. Update reads character properties, list markers,
 * alignment and any enclosing hyperlink. In extended mode it also reads indent, margin and the
 * foreground and background brushes; otherwise it reads table info instead. Results are cached:
 * after Update has run, later calls return at once until SetInvalid is called.
 * ApplyCharacterFormat and ApplyParagraphFormat write the stored values back through SetProperty
 * and the list editing commands.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using RenmeNia.Util.Document;
using RenmeNia.Util.Extensions;

namespace RenmeNia.Windows.Controls.RichText {
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public class FormatState {
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		FontWeight BoldProp {
			get;
			set;
		}
		internal bool Bold {
			get {
				// FontWeight compares by weight, so Bold and anything heavier, such as ExtraBold
				// or Black, counts as bold, while SemiBold does not.
				return BoldProp >= FontWeights.Bold;
			}
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		FontStyle ItalicsProp {
			get;
			set;
		}
		internal bool Italics {
			get {
				// Oblique counts as italic too.
				return ItalicsProp == FontStyles.Italic || ItalicsProp == FontStyles.Oblique;
			}
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		TextDecorationCollection TextDecoration {
			get;
			set;
		}
		internal bool Underlined {
			get {
				if(TextDecoration != null) {
					// Returns true as soon as any decoration sits at the underline location; a
					// null collection means no decorations.
					foreach(TextDecoration dec in TextDecoration) {
						if(dec.Location == TextDecorationLocation.Underline) {
							return true;
						}
					}
				}
				return false;
			}
		}
		internal bool Strikethrough {
			get {
				// Uses the same scan as Underlined, but matches the strikethrough location.
				if(TextDecoration != null) {
					foreach(TextDecoration dec in TextDecoration) {
						if(dec.Location == TextDecorationLocation.Strikethrough) {
							return true;
						}
					}
				}
				return false;
			}
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal Brush Foreground {
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal Brush Background {
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal FontFamily FontFamily {
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal double FontSize72 {
			// Font size in points, derived from FontSize96 in Update and rounded to a whole
			// number.
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal double FontSize96 {
			// Font size in device-independent units (1/96 inch), as the document stores it.
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal TextAlignment Alignment {
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal double Indent {
			// First-line indent of the paragraph; only an extended update fills it, otherwise it
			// stays 0.
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal Thickness Margin {
			// Paragraph margin; only an extended update fills it, otherwise it stays a zero
			// thickness.
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal bool Bullets {
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal bool Numbering {
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal System.Uri HyperlinkUri {
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal TableInfo TableInfo {
			// Only a non-extended update fills this, so an extended snapshot leaves it null.
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		public static FormatState GetExtended(ExtRichText edit, TextRange range = null) {
			// Returns a new snapshot that includes indent, margin and brushes, but not TableInfo.
			FormatState format = new FormatState();
			format.Update(edit, true, range);
			return format;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		bool _invalidData = true;
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal FormatState() {
			// Left is the fallback alignment until Update reads the real one.
			Alignment = TextAlignment.Left;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		public void Update(ExtRichText edit) {
			Update(edit, false);
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		void Update(ExtRichText edit, bool extended, TextRange range = null) {
			// A second Update without SetInvalid returns at once, even when it is given a
			// different editor or range.
			if(!_invalidData) { return; }
			TextRange r = range ?? edit.Selection;
			// Every read goes through GetProperty, which looks only at the range start, so a
			// selection with mixed formatting reports the values at its first position.
			Alignment = GetProperty<TextAlignment>(r, Block.TextAlignmentProperty);
			if(extended) {
				Indent = GetProperty<double>(r, Paragraph.TextIndentProperty, true);
				Margin = GetMargin(r);
			}
			Bullets = false;
			Numbering = false;
			// Decimal markers mean numbering and Disc markers mean bullets; any other marker style
			// sets neither.
			System.Windows.TextMarkerStyle markers = r.Start.GetTextMarkerStyle();
			if(markers == TextMarkerStyle.Decimal) {
				Numbering = true;
			}
			else if(markers == TextMarkerStyle.Disc) {
				Bullets = true;
			}
			BoldProp = GetProperty<FontWeight>(r, TextElement.FontWeightProperty);
			ItalicsProp = GetProperty<FontStyle>(r, TextElement.FontStyleProperty);
			TextDecoration = GetProperty<TextDecorationCollection>(r, Inline.TextDecorationsProperty);
			FontFamily = GetProperty<FontFamily>(r, TextElement.FontFamilyProperty);
			FontSize96 = GetProperty<double>(r, TextElement.FontSizeProperty);
			// Worked example: 16 DIP gives 16*72/96 = 12 pt, while 14 DIP gives 10.5, which
			// Convert.ToInt32 rounds to the even value 10.
			FontSize72 = System.Convert.ToInt32(FontSize96 * 72d / 96d);
			if(extended) {
				Foreground = r.GetForeground();
				Background = r.GetBackground();
			}
			// Keeps the URI of the hyperlink enclosing the range start; with no enclosing
			// hyperlink, or no TextElement parent, the URI is cleared.
			System.Windows.Documents.TextElement te = r.Start.Parent as System.Windows.Documents.TextElement;
			if(te != null) {
				Hyperlink h = te.GetParentHyperlink();
				if(h != null) {
					if(HyperlinkUri == null || HyperlinkUri != h.NavigateUri) {
						HyperlinkUri = h.NavigateUri;
					}
				}
				else {
					HyperlinkUri = null;
				}
			}
			else {
				HyperlinkUri = null;
			}
			if(!extended) {
				TableInfo = edit.GetTableInfo();
			}
			// Marks the snapshot as current, so later Update calls are skipped until SetInvalid.
			_invalidData = false;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal void SetInvalid() {
			_invalidData = true;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal T GetProperty<T>(TextRange r, DependencyProperty property, bool useParagraph = false) {
			object o = null;
			try {
				if(r != null) {
					if(useParagraph && r.Start.Paragraph != null) {
						o = r.Start.Paragraph.GetValue(property);
					}
					else {
						o = r.Start.Parent.GetValue(property);
					}
					if(o is T) {
						return (T) o;
					}
				}
			}
			catch(Exception ex) {
				RenmeNia.Util.Public.Logger.ExceptionOut(ex);
			}
			return default(T);
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		Thickness GetMargin(TextRange r) {
			try {
				if(r != null && r.Start.Paragraph != null) {
					return r.Start.Paragraph.Margin;
				}
			}
			catch(Exception ex) {
				RenmeNia.Util.Public.Logger.ExceptionOut(ex);
			}
			return new Thickness();
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		public void ApplyCharacterFormat(ExtRichText edit, TextRange range = null) {
			try {
				TextRange r = range ?? edit.Selection;
				// Clears all existing character formatting on the target first, so any property
				// not re-applied below falls back to its inherited value.
				r.ClearAllProperties();
				SetProperty<FontWeight>(r, TextElement.FontWeightProperty, BoldProp);
				SetProperty<FontStyle>(r, TextElement.FontStyleProperty, ItalicsProp);
				SetProperty<TextDecorationCollection>(r, Inline.TextDecorationsProperty, TextDecoration);
				// Brushes are only captured by an extended update; when they are null, the target
				// keeps the colours left after clearing.
				if(Foreground != null) {
					r.SetForeground(Foreground);
				}
				if(Background != null) {
					r.SetBackground(Background);
				}
				SetProperty<FontFamily>(r, TextElement.FontFamilyProperty, FontFamily);
				SetProperty<double>(r, TextElement.FontSizeProperty, FontSize96);
				// Rebuilds a captured hyperlink around the whole target range, using the URI's
				// original string.
				if(HyperlinkUri != null) {
					Hyperlink h = new Hyperlink(r.Start, r.End);
					h.SetAttributes(HyperlinkUri.OriginalString);
					h.InstallClickAction();
				}
			}
			catch(Exception ex) {
				// An exception stops the remaining steps and leaves the earlier changes in place.
				RenmeNia.Util.Public.Logger.ExceptionOut(ex);
			}
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal void ApplyParagraphFormat(ExtRichText edit) {
			try {
				TextRange r = edit.Selection;
				// Alignment and indent go to the whole selection; the margin goes only to the
				// paragraph at its start.
				SetProperty<TextAlignment>(r, Block.TextAlignmentProperty, Alignment);
				// Indent and Margin keep their defaults unless this state came from an extended
				// update, so a plain snapshot resets indent to 0 and margin to a zero thickness.
				SetProperty<double>(r, Paragraph.TextIndentProperty, Indent);
				if(r != null && r.Start.Paragraph != null) {
					r.Start.Paragraph.Margin = Margin;
				}
				// Reads the list state at the caret, not at the selection start, and compares it
				// with the wanted state because the editing commands toggle.
				System.Windows.TextMarkerStyle markers = edit.CaretPosition.GetTextMarkerStyle();
				// Example: with Numbering wanted and the caret in a Disc list, ToggleNumbering
				// runs once.
				if(Numbering) {
					//Only toggle if different.
					if(markers != TextMarkerStyle.Decimal) {
						System.Windows.Documents.EditingCommands.ToggleNumbering.Execute(null, edit);
					}
				}
				else if(Bullets) {
					//Only toggle if different.
					if(markers != TextMarkerStyle.Disc) {
						System.Windows.Documents.EditingCommands.ToggleBullets.Execute(null, edit);
					}
				}
				else {
					// When neither list type is wanted, an existing list of either kind is toggled
					// off.
					if(markers == TextMarkerStyle.Decimal) {
						System.Windows.Documents.EditingCommands.ToggleNumbering.Execute(null, edit);
					}
					else if(markers == TextMarkerStyle.Disc) {
						System.Windows.Documents.EditingCommands.ToggleBullets.Execute(null, edit);
					}
				}
			}
			catch(Exception ex) {
				RenmeNia.Util.Public.Logger.ExceptionOut(ex);
			}
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		static void SetProperty<T>(TextRange r, DependencyProperty property, T value) {
			if(r != null) {
				// Applies the value to a new TextRange over the same start and end; a null range
				// does nothing.
				TextRange nr = new TextRange(r.Start, r.End);
				nr.ApplyPropertyValue(property, value);
			}
		}
	}
}
