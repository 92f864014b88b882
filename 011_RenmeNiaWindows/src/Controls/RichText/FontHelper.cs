/*
 * Applies one font attribute to the hyperlinks inside the editor's current selection, then strips
 * that attribute from their inner elements so the hyperlink's value shows through.
 * SetFontAttribute walks the selection with DocumentParser.ParseTextRange, passing
 * SetFontAttributeTravCb as the callback and attr through as its second argument. For each
 * Hyperlink it receives, that callback sets the value and then walks the hyperlink with
 * ClearFontAttributeTravCb. The runtime type of attr picks the property: FontWeight, FontStyle,
 * FontFamily, double for font size, or Brush for background.
 */
namespace RenmeNia.Windows.Controls.RichText {
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public static class FontHelper {
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		public static void SetFontAttribute(ExtRichText edit, object attr) {
			// Any exception from the walk is swallowed, so a failure leaves no report and keeps
			// whatever changes were already made.
			try {
				System.Windows.Documents.TextRange r = edit.Selection;
				RenmeNia.Util.Document.DocumentParser.ParseTextRange(
					edit.Document, r, 
					new RenmeNia.Util.Document.ParsingCallback(SetFontAttributeTravCb), 
					attr
				);
			}
			catch {}
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		static void SetFontAttributeTravCb(System.Windows.Documents.TextElement el, object attr) {
			System.Windows.Documents.Hyperlink h = el as System.Windows.Documents.Hyperlink;
			// Elements that are not hyperlinks are ignored, so this helper does not format text
			// outside hyperlinks.
			if(h != null) {
				if(attr is System.Windows.FontWeight) {
					System.Windows.FontWeight fontWeight = (System.Windows.FontWeight) attr;
					el.FontWeight = fontWeight;
				}
				else if(attr is System.Windows.FontStyle) {
					System.Windows.FontStyle fontStyle = (System.Windows.FontStyle) attr;
					el.FontStyle = fontStyle;
				}
				else if(attr is System.Windows.Media.FontFamily) {
					System.Windows.Media.FontFamily family = attr as System.Windows.Media.FontFamily;
					el.FontFamily = family;
				}
				else if(attr is double) {
					double fontSize = (double) attr;
					el.FontSize = fontSize;
				}
				else if(attr is System.Windows.Media.Brush) {
					// A Brush becomes the hyperlink's background, not its foreground.
					System.Windows.Media.Brush brush = attr as System.Windows.Media.Brush;
					el.Background = brush;
				}
				// Local values on child elements would override the value the hyperlink passes
				// down to them, so those values are cleared once the hyperlink has been set.
				RenmeNia.Util.Document.DocumentParser.ParseInline(
					h, new RenmeNia.Util.Document.ParsingCallback(ClearFontAttributeTravCb), 
					attr, true, false
				);
			}
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		static void ClearFontAttributeTravCb(System.Windows.Documents.TextElement el, object attr) {
			// If the walk hands back the hyperlink itself, it is skipped so the value just set on
			// it survives.
			if(!(el is System.Windows.Documents.Hyperlink)) {
				System.Windows.DependencyProperty property = null;
				if(attr is System.Windows.FontWeight) {
					property = System.Windows.Documents.TextElement.FontWeightProperty;
				}
				else if(attr is System.Windows.FontStyle) {
					property = System.Windows.Documents.TextElement.FontStyleProperty;
				}
				else if(attr is System.Windows.Media.FontFamily) {
					property = System.Windows.Documents.TextElement.FontFamilyProperty;
				}
				else if(attr is double) {
					property = System.Windows.Documents.TextElement.FontSizeProperty;
				}
				// A Brush maps to no property here, so background values on child elements are
				// left in place.
				if(property != null) {
					el.ClearValue(property);
				}
			}
		}
	
	}
}
