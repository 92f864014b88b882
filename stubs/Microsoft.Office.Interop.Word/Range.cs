// Stand-in for Office (Word interop): a live range of an in-memory document.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
	public class ListFormat
	{
		/// <summary>The stand-in makes no numbered lists, so no range is numbered.</summary>
		public WdListType ListType => WdListType.wdListNoNumbering;

		/// <summary>
		/// Does nothing in this stub; Word removes the numbers or bullets from the range's
		/// paragraphs.
		/// </summary>
		public void RemoveNumbers(ref object NumberType) { }

		public void RemoveNumbers(object NumberType = null) { }
	}

	public class Range : Span
	{
		private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

		internal Range(Document document, int start, int end)
		{
			Document = document;
			SpanStart = document.Clamp(Math.Min(start, end));
			SpanEnd = document.Clamp(Math.Max(start, end));
			document.Track(this);
		}

		public Document Document { get; }

		public Application Application => Document.Application;

		public int Start
		{
			get => SpanStart;
			set { SpanStart = Document.Clamp(value); if (SpanEnd < SpanStart) SpanEnd = SpanStart; }
		}

		public int End
		{
			get => SpanEnd;
			set { SpanEnd = Document.Clamp(value); if (SpanStart > SpanEnd) SpanStart = SpanEnd; }
		}

		public int StoryLength => Document.Story.Length;

		public Range Duplicate => new Range(Document, SpanStart, SpanEnd);

		/// <summary>The visible text; an empty control shows its placeholder text.</summary>
		public string Text
		{
			get
			{
				var control = Document.Controls.FirstOrDefault(c => c.SpanStart == SpanStart && c.SpanEnd == SpanEnd);
				if (SpanStart == SpanEnd && control?.PlaceholderText != null) return control.PlaceholderText.Value;
				return _Document.Visible(Document.Story.ToString(SpanStart, SpanEnd - SpanStart));
			}
			set => Document.Edit(SpanStart, SpanEnd, value ?? "");
		}

		public void SetRange(int Start, int End)
		{
			SpanStart = Document.Clamp(Math.Min(Start, End));
			SpanEnd = Document.Clamp(Math.Max(Start, End));
		}

		public void InsertBefore(string Text)
		{
			int start = SpanStart, end = SpanEnd;
			Document.Edit(start, start, Text);
			SetRange(start, end + Text.Length);
		}

		public void InsertAfter(string Text)
		{
			int start = SpanStart, end = SpanEnd;
			Document.Edit(end, end, Text);
			SetRange(start, end + Text.Length);
		}

		public void InsertParagraphAfter() => InsertAfter("\r");

		public int Delete(ref object Unit, ref object Count) => Delete(Unit, Count);

		/// <summary>Deletes the range's contents; an empty range deletes the character after it.</summary>
		public int Delete(object Unit = null, object Count = null)
		{
			// Unit and Count are ignored and any deletion returns 1; Word deletes Count units of
			// the given kind and returns how many it deleted.
			int end = SpanEnd == SpanStart ? Math.Min(SpanStart + 1, Document.Story.Length) : SpanEnd;
			if (end == SpanStart) return 0;
			Document.Edit(SpanStart, end, "");
			return 1;
		}

		public void Select() => Document.Selection.Set(SpanStart, SpanEnd);

		public bool IsEqual(Range Range) => Range != null && Range.Document == Document && Range.Start == SpanStart && Range.End == SpanEnd;

		public bool InRange(Range Range) => Range != null && Range.Document == Document && SpanStart >= Range.Start && SpanEnd <= Range.End;

		public ListFormat ListFormat => new ListFormat();

		public Revisions Revisions => new Revisions(Document.RevisionSpans.Where(r => r.SpanStart >= SpanStart && r.SpanEnd <= SpanEnd).ToList());

		/// <summary>The style of the range's start: the last one laid over it, else "Normal".</summary>
		public dynamic Style
		{
			get => Document.Styles.LastOrDefault(s => s.SpanStart <= SpanStart && s.SpanEnd > SpanStart)?.Style ?? new Style("Normal");
			set
			{
				object given = value;
				// Any name makes a new style here; Word looks the name up among the document's
				// styles and raises an error when none has it.
				var style = given as Style ?? new Style(Convert.ToString(given));
				Document.Styles.Add(new StyleSpan { Style = style, SpanStart = SpanStart, SpanEnd = Math.Max(SpanEnd, SpanStart + 1) });
			}
		}

		public Paragraphs Paragraphs
		{
			get
			{
				var story = Document.Story.ToString();
				var list = new List<Paragraph>();
				int start = 0;
				while (start < story.Length)
				{
					int mark = story.IndexOf('\r', start);
					int end = mark < 0 ? story.Length : mark + 1;
					if (end > SpanStart && start <= Math.Max(SpanStart, SpanEnd - 1))
						list.Add(new Paragraph(new Range(Document, start, end)));
					start = end;
				}
				return new Paragraphs(list);
			}
		}

		public Tables Tables => new Tables(Document, Document.TableSpans.Where(t => t.SpanStart < Math.Max(SpanEnd, SpanStart + 1) && t.SpanEnd > SpanStart).OrderBy(t => t.SpanStart).ToList());

		public ContentControls ContentControls => new ContentControls(Document, Document.Controls.Where(c => c.SpanStart - 1 >= SpanStart && c.SpanEnd + 1 <= SpanEnd).ToList(), this);

		/// <summary>The innermost content control around the range; null when there is none.</summary>
		public ContentControl ParentContentControl => Document.Controls.Where(c => c.SpanStart <= SpanStart && c.SpanEnd >= SpanEnd).OrderBy(c => c.SpanEnd - c.SpanStart).FirstOrDefault();

		/// <summary>The range with its formatting; set it to copy another range's contents here.</summary>
		public Range FormattedText
		{
			get => Duplicate;
			set => InsertXML(value.WordOpenXML);
		}

		#region Open XML

		/// <summary>The range as WordprocessingML: runs of text, paragraph ends and content controls (w:sdt) with their properties; empty elements end in "/>", as Word writes them.</summary>
		public string WordOpenXML
		{
			get
			{
				var body = new XElement(W + "body");
				var stack = new Stack<XElement>();
				stack.Push(body);
				var text = new StringBuilder();
				void flush()
				{
					if (text.Length == 0) return;
					stack.Peek().Add(new XElement(W + "r", new XElement(W + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), text.ToString())));
					text.Clear();
				}
				for (int i = SpanStart; i < SpanEnd; i++)
				{
					char ch = Document.Story[i];
					if (ch == _Document.OpenMark)
					{
						flush();
						var control = Document.Controls.FirstOrDefault(c => c.SpanStart == i + 1);
						var sdt = new XElement(W + "sdt", control?.ToProperties(W));
						var content = new XElement(W + "sdtContent");
						sdt.Add(content);
						stack.Peek().Add(sdt);
						stack.Push(content);
					}
					else if (ch == _Document.CloseMark)
					{
						flush();
						if (stack.Count > 1) stack.Pop();
					}
					else if (ch == '\r')
					{
						flush();
						stack.Peek().Add(new XElement(W + "p"));
					}
					else text.Append(ch);
				}
				flush();
				// The result is a bare w:document whose runs sit directly in the body, with each
				// paragraph end an empty w:p; Word gives a flat OPC package whose document part
				// puts runs inside their paragraphs.
				return new XDocument(new XElement(W + "document", new XAttribute(XNamespace.Xmlns + "w", W.NamespaceName), body)).ToString(SaveOptions.DisableFormatting).Replace(" />", "/>");
			}
		}

		public void InsertXML(string XML, ref object Transform) => InsertXML(XML, Transform);

		/// <summary>Replaces the range by the contents of WordprocessingML as WordOpenXML gives it; the range then covers them.</summary>
		public void InsertXML(string XML, object Transform = null)
		{
			var root = XDocument.Parse(XML).Root;
			var body = root.Descendants(W + "body").FirstOrDefault() ?? root;
			int start = SpanStart;
			Document.Edit(SpanStart, SpanEnd, "");
			int position = start;
			void write(XElement parent)
			{
				// Only w:r, w:p and w:sdt children are read; anything else, such as a table, is
				// skipped with its text, whereas Word inserts it.
				foreach (var element in parent.Elements())
				{
					if (element.Name == W + "r")
					{
						var text = string.Concat(element.Elements(W + "t").Select(t => t.Value));
						Document.Edit(position, position, text);
						position += text.Length;
					}
					else if (element.Name == W + "p")
					{
						write(element);
						Document.Edit(position, position, "\r");
						position++;
					}
					else if (element.Name == W + "sdt")
					{
						int contentStart = position;
						var properties = element.Element(W + "sdtPr");
						var control = Document.AddControl(ContentControl.TypeOf(properties), position, position, properties?.Element(W + "id")?.Attribute(W + "val")?.Value);
						control.FromProperties(properties, W);
						position = control.SpanStart;
						var content = element.Element(W + "sdtContent");
						if (content != null) write(content);
						position = control.SpanEnd + 1;
					}
				}
			}
			write(body);
			SetRange(start, position);
		}

		#endregion

		#region Clipboard

		public void Copy()
		{
			// The copy is kept in OfficeClipboard's fields, not on the Windows clipboard that
			// Word's Copy fills.
			OfficeClipboard.Source = WordOpenXML;
			OfficeClipboard.Text = Text;
		}

		/// <summary>Copies the range, then deletes its contents.</summary>
		public void Cut()
		{
			Copy();
			if (SpanEnd > SpanStart)
				Delete();
		}

		/// <summary>Replaces the range by what was copied: Word contents with their controls, else plain text.</summary>
		public void Paste()
		{
			if (OfficeClipboard.Source is string xml)
				InsertXML(xml);
			else
			{
				var text = (OfficeClipboard.Text ?? "").Replace("\r\n", "\r").Replace('\n', '\r');
				int start = SpanStart;
				Document.Edit(SpanStart, SpanEnd, text);
				SetRange(start, start + text.Length);
			}
		}

		public void PasteAndFormat(WdRecoveryType Type) => Paste();

		#endregion
	}
}
