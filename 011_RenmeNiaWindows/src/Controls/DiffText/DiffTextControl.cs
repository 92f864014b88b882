/*
 * Renders the differences between two texts as a single read-only paragraph. SetText reduces each
 * input to plain text via ResolveText, then adds diff segments in order: equal ones unstyled,
 * inserts and deletions only when their side is shown, marked either green and underlined or red
 * and struck through.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DiffMatchPatch;
using RenmeNia.Util.TextDiff;

namespace RenmeNia.Windows.Controls.DiffText {
    public class DiffTextControl : RichTextBox {
        public const string SrcType = "SrcType";
        public const string TrgType = "TrgType";
        public const string SrcTrgType = "SrcTrgType";

        public DiffTextControl() {
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        private static Brush GreenBrush = new SolidColorBrush(Color.FromArgb(0xFF, 135,245,205));
        private static Brush RedBrush = new SolidColorBrush(Color.FromArgb(0xFF, 255,165,165));
        
		/// <summary>
		/// Yields the plain text of serialized flow-document markup; input not recognized as such,
		/// or failing to repair, parse or cast, comes back unchanged.
		/// </summary>
		private string ResolveText(string text)
		{
			if (Util.Document.FlowDocUtils.IsFlowDocument(text))
			{
				try
				{
                    var doc = (FlowDocument)System.Windows.Markup.XamlReader.Parse(Util.Document.FlowDocXML.Repair(text, false));
					var range = new System.Windows.Documents.TextRange(doc.ContentStart, doc.ContentEnd);
					return range.Text;
				}
				catch
				{
					return text;
				}
			}
			else
			{
				return text;
			}
		}

		public void SetText(string lText, string rText, bool showLeft, bool showRight,bool? leftIsSource=null) {
			lText = ResolveText(lText);
			rText = ResolveText(rText);
			// True when either side is hidden; every shown change is then green and underlined,
			// whatever leftIsSource holds.
			var isDoubleSided = !showLeft || !showRight;
			IsReadOnly = true;
			IsReadOnlyCaretVisible = true;
			Document = new FlowDocument();
			var paragraph = new System.Windows.Documents.Paragraph();
			foreach (var diff in DiffTest.Execute(lText, rText)) {
				var run = new Run(diff.text);
				switch (diff.operation) {
					case Operation.EQUAL:{
						paragraph.Inlines.Add(run);
						break;
					}
					case Operation.INSERT:{
						if (showRight) {
							// With both sides shown, inserts turn green only when leftIsSource is
							// true; false or null gives red strikethrough.
							var resultIsSource = isDoubleSided 
								|| (leftIsSource != null && leftIsSource.Value);
							run.Background = resultIsSource ? GreenBrush : RedBrush;
							run.TextDecorations = resultIsSource ? TextDecorations.Underline : TextDecorations.Strikethrough; 
							paragraph.Inlines.Add(run);
						}
						break;
					}
					case Operation.DELETE:{
						if (showLeft) {
							// Mirrors the insert case: deletions turn green only when leftIsSource
							// is false, so with both sides shown a null value marks every change
							// red.
							var resultIsSource = isDoubleSided 
								|| (leftIsSource != null && leftIsSource.Value == false);
							run.Background = resultIsSource? GreenBrush : RedBrush;
							run.TextDecorations = resultIsSource ? TextDecorations.Underline : TextDecorations.Strikethrough; 
							paragraph.Inlines.Add(run);
						}
						break;
					}
				}
			}
			Document.Blocks.Add(paragraph);
		}
	}
}
