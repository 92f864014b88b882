/*
 * Displays the text of a WrapperForArgXTextRep in a MultiLineBlock, copying the wrapper's text,
 * font, weight and underline onto the block. Assigning XText, whether in the constructor or later,
 * is how a wrapper is applied. The Text, TextAlignment and TextDecorations properties read and
 * write TextBlock's dependency properties on this element. CalcMinWidth gives a lower bound for
 * the laid-out width, and Clone builds a new block from the same wrapper.
 */
using System;
using System.Windows.Media.TextFormatting;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using RenmeNia.Windows.Controls.MultiLineBlock;
using RenmeNia.Util.Server;
using RenmeNia.Windows;

namespace RenmeNia.Controls.CtrlArgXTextRep {
	public class CtrlArgXTextRepBlock : MultiLineBlock, ICloneable {
		private WrapperForArgXTextRep _xText;
		public CtrlArgXTextRepBlock(WrapperForArgXTextRep arg, bool isMultiLine)
			: base() {
			VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			// TextWrapping is the base block's flag, true for multi-line text. CalcMinWidth and
			// Clone read it back.
			TextWrapping = isMultiLine;
			Focusable = true;
			// Foreground is taken from the wrapper only here; reassigning XText later leaves it
			// unchanged.
			if (arg.Forground != null)
				Foreground = (Brush)arg.Forground;
			this.setXText(arg);
		}
		private WrapperForArgXTextRep getXText() { return this._xText; }
		private void setXText(WrapperForArgXTextRep value) {
			this._xText = value;
			// DisplayText takes precedence, with StrText used when DisplayText is null.
			Text = value.DisplayText ?? value.StrText;
			if (!value.IgnoreFont) {
				FontFamily = value.FontFamily;
				FontStyle = value.FontStyle;
				FontSize = value.FontSize;
				SetFontWeight(value.DecorateAsDiagram, value.FontWeight);
			} else {
				// With IgnoreFont set, the block keeps its current font, and its current weight is
				// stepped up only when DecorateAsDiagram is set.
				SetFontWeight(value.DecorateAsDiagram, FontWeight);
			}
			// This only ever adds an underline; a wrapper without BUnderline leaves any
			// decorations already on the block.
			if (value.BUnderline) {
				TextDecoration td = new TextDecoration();
				// The underline uses the wrapper's foreground, or black when it has none. Its
				// thickness scales to the font's recommended value.
				Pen p = new Pen() { Brush = (Brush)(value.Forground ?? System.Windows.Media.Brushes.Black), Thickness = 1, DashStyle = DashStyles.Solid };
				td.Pen = p;
				td.PenThicknessUnit = TextDecorationUnit.FontRecommended;
				TextDecorationCollection tdc = new TextDecorationCollection();
				tdc.Add(td);
				TextDecorations = tdc;
			}
		}
		/// <summary>
		/// Steps the weight up to the next heavier named weight. Normal (400) or SemiBold (600)
		/// becomes Bold (700), Bold becomes ExtraBold (800), ExtraBold becomes Black (900) and
		/// Black becomes ExtraBlack (950). ExtraBlack stays as it is.
		/// </summary>
		private void SetFontWeight(bool decorateAsDiagram, FontWeight weight){
			if (decorateAsDiagram){
				if (weight < FontWeights.Bold)
					weight = FontWeights.Bold;
				else if (weight < FontWeights.ExtraBold)
					weight = FontWeights.ExtraBold;
				else if (weight < FontWeights.Black)
					weight = FontWeights.Black;
				else if (weight < FontWeights.ExtraBlack)
					weight = FontWeights.ExtraBlack;
			}
		  FontWeight = weight;
		}
		public object Clone() {
			// The new block shares this wrapper object and re-derives all of its formatting from
			// it. Text, Foreground or decorations set directly on this block after construction
			// are not copied.
			CtrlArgXTextRepBlock o = new CtrlArgXTextRepBlock(XText, TextWrapping);
			return o;
		}

		/// <summary>Calculate the max width required for the longest of this element's text lines.</summary>
		/// <returns>Width of a textblock in pixels.</returns>
		public double CalcMinWidth() {
			return CalcMinWidth(this);
		}
		/// <summary>Calculate the max width required for the longest of this element's text lines.</summary>
		/// <returns>Width of a textblock in pixels.</returns>
		public static double CalcMinWidth(CtrlArgXTextRepBlock box) {
			// Null or empty text returns 0.
			Double minWidth = 0;
			if (!string.IsNullOrEmpty(box.Text)) {
				FontFamily fontFamily = box.FontFamily;
				FontStyle fontStyle = box.FontStyle;
				FontWeight fontWeight = box.FontWeight;
				FontStretch fontStretch = box.FontStretch;
				Double fontSize = box.FontSize;
				Brush fotrground = box.Foreground;
				Typeface typeFace = new Typeface(fontFamily, fontStyle, fontWeight, fontStretch);
				FormattedText fText;
				// Without wrapping, the text cannot break, so the minimum is the width of the
				// whole formatted string, which is its widest line when it holds line breaks.
				if (!box.TextWrapping) {
					fText = new FormattedText(
						box.Text,
						System.Globalization.CultureInfo.CurrentCulture,
						FlowDirection.LeftToRight,
						typeFace,
						fontSize, fotrground);
				} else {
					// ignore line breaks in text when wrapping
					fText = new FormattedText(
						"W",
						System.Globalization.CultureInfo.CurrentCulture,
						FlowDirection.LeftToRight,
						typeFace,
						fontSize, fotrground);
				}
				// In the wrapping case, this is the width of a single "W" in the block's typeface
				// and size, not the width of the text.
				minWidth = fText.Width;
			}
			return minWidth;
		}
		/// <summary> Base Text.</summary>
		private string getText() {
			// Reads TextBlock.TextProperty through this element's GetValue; the Text property
			// below is backed by it.
			return (string)GetValue(TextBlock.TextProperty);
		}
		/// <summary> Base Text.</summary>
		private void setText(string value) {
			SetValue(TextBlock.TextProperty, value);
		}
		/// <summary> Base TextAlignment.</summary>
		private TextAlignment getTextAlignment() {
			return (TextAlignment)GetValue(TextBlock.TextAlignmentProperty);
		}
		/// <summary> Base TextAlignment.</summary>
		private void setTextAlignment(TextAlignment value) {
			SetValue(TextBlock.TextAlignmentProperty, value);
		}

		/// <summary> TextDecorationCollection.</summary>
		private TextDecorationCollection getTextDecorations() {
			return (TextDecorationCollection)GetValue(TextBlock.TextDecorationsProperty);
		}
		/// <summary> TextDecorationCollection.</summary>
		private void setTextDecorations(TextDecorationCollection value) {
			SetValue(TextBlock.TextDecorationsProperty, value);
		}


		/// <summary>
		/// Setting XText reapplies the wrapper's text and formatting through setXText.
		/// </summary>
		public virtual WrapperForArgXTextRep XText {
			get { return getXText(); }
			set { setXText(value); }
		}
		public virtual String Text {
			get { return getText(); }
			set { setText(value); }
		}
		public virtual TextDecorationCollection TextDecorations {
			get { return getTextDecorations(); }
			set { setTextDecorations(value); }
		}
		public virtual TextAlignment TextAlignment {
			get { return getTextAlignment(); }
			set { setTextAlignment(value); }
		}
	}
}
