// Stand-in for Office (Word interop): an in-memory document. Its story is one text; content controls,
// tables and styles are spans over it that move with every edit, as do live ranges.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>A stretch of the story [Start, End) that moves when text before or inside it changes.</summary>
	public abstract class Span
	{
		internal int SpanStart;
		internal int SpanEnd;

		internal void Adjust(int s, int e, int n)
		{
			int delta = n - (e - s);
			SpanStart = SpanStart <= s ? SpanStart : SpanStart >= e ? SpanStart + delta : s;
			SpanEnd = SpanEnd < s ? SpanEnd : SpanEnd >= e ? SpanEnd + delta : s + n;
			if (SpanEnd < SpanStart) SpanEnd = SpanStart;
		}
	}

	/// <summary>The document's members (Document adds nothing but the name the callers use).</summary>
	public class _Document
	{
		/// <summary>Marks around a content control's contents; they take a position each, as in Word, but no text.</summary>
		internal const char OpenMark = '\uE000';
		internal const char CloseMark = '\uE001';

		internal string FullNameValue;
		internal System.Text.StringBuilder Story = new System.Text.StringBuilder("\r");
		internal readonly List<ContentControl> Controls = new List<ContentControl>();
		internal readonly List<Table> TableSpans = new List<Table>();
		internal readonly List<StyleSpan> Styles = new List<StyleSpan>();
		internal readonly List<Revision> RevisionSpans = new List<Revision>();
		private readonly List<WeakReference<Range>> _ranges = new List<WeakReference<Range>>();
		private int _nextId = 1000;

		internal _Document(Application application, string name)
		{
			Application = application;
			Name = name;
			Selection = new Selection((Document)this);
		}

		public Application Application { get; }

		public string Name { get; private set; }

		public string FullName => FullNameValue ?? Name;

		public bool Saved { get; set; } = true;

		public bool TrackRevisions { get; set; }

		public CustomXMLParts CustomXMLParts { get; } = new CustomXMLParts();

		internal Selection Selection { get; }

		public Range Content => new Range((Document)this, 0, Story.Length);

		public Paragraphs Paragraphs => Content.Paragraphs;

		public Tables Tables => Content.Tables;

		public ContentControls ContentControls => new ContentControls((Document)this, Controls.ToList());

		public string WordOpenXML => Content.WordOpenXML;

		public Range Range(ref object Start, ref object End) => Range(Start, End);

		/// <summary>The range from Start to End; a missing Start is the story's start, a missing End its end.</summary>
		public Range Range(object Start = null, object End = null)
		{
			int start = Start == null || Start is System.Reflection.Missing ? 0 : Convert.ToInt32(Start);
			int end = End == null || End is System.Reflection.Missing ? Story.Length : Convert.ToInt32(End);
			return new Range((Document)this, start, end);
		}

		public void Activate() => Application.Documents.Activate((Document)this);

		public void Save()
		{
			Saved = true;
		}

		public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) => Close(SaveChanges, OriginalFormat, RouteDocument);

		public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null) => Application.Documents.Close((Document)this);

		#region Story editing

		internal void Track(Range range)
		{
			if (_ranges.Count > 256) _ranges.RemoveAll(w => !w.TryGetTarget(out _));
			_ranges.Add(new WeakReference<Range>(range));
		}

		internal string NewId() => (++_nextId).ToString();

		internal int Clamp(int position) => Math.Max(0, Math.Min(position, Story.Length));

		/// <summary>Replaces [s, e) by text and moves every span; edits inside contents that are locked are refused.</summary>
		internal void Edit(int s, int e, string text)
		{
			s = Clamp(s);
			e = Math.Max(s, Clamp(e));
			if (Controls.Any(c => c.LockContents && s >= c.SpanStart && e <= c.SpanEnd && (text.Length > 0 || e > s)))
				throw new System.Runtime.InteropServices.COMException("This content control's contents are locked.");
			Story.Remove(s, e - s);
			Story.Insert(s, text);
			// Spans whose contents were cut out with their marks are gone.
			Controls.RemoveAll(c => c.SpanStart - 1 >= s && c.SpanEnd + 1 <= e && e > s);
			foreach (var span in Controls.Cast<Span>().Concat(TableSpans).Concat(Styles).Concat(RevisionSpans)) span.Adjust(s, e, text.Length);
			if (TrackRevisions)
			{
				if (e > s) RevisionSpans.Add(new Revision { SpanStart = s, SpanEnd = s });
				if (text.Length > 0) RevisionSpans.Add(new Revision { SpanStart = s, SpanEnd = s + text.Length });
			}
			foreach (var weak in _ranges)
				if (weak.TryGetTarget(out var range)) range.Adjust(s, e, text.Length);
			Saved = false;
		}

		internal static string Visible(string story) => new string(story.Where(ch => ch != OpenMark && ch != CloseMark).ToArray());

		internal ContentControl AddControl(WdContentControlType type, int start, int end, string id = null)
		{
			Edit(end, end, CloseMark.ToString());
			Edit(start, start, OpenMark.ToString());
			var control = new ContentControl((Document)this, type, id != null && Controls.All(c => c.ID != id) ? id : NewId()) { SpanStart = start + 1, SpanEnd = end + 1 };
			Controls.Add(control);
			return control;
		}

		#endregion
	}

	public delegate void DocumentEvents2_ContentControlOnEnterEventHandler(ContentControl ContentControl);
	public delegate void DocumentEvents2_ContentControlOnExitEventHandler(ContentControl ContentControl, ref bool Cancel);

	public class Document : _Document
	{
		internal Document(Application application, string name) : base(application, name) { }

		/// <summary>Raised when the selection moves into a content control.</summary>
		public event DocumentEvents2_ContentControlOnEnterEventHandler ContentControlOnEnter;

		/// <summary>Raised when the selection leaves a content control; Cancel keeps it there.</summary>
		public event DocumentEvents2_ContentControlOnExitEventHandler ContentControlOnExit;

		internal void OnContentControlEnter(ContentControl control) => ContentControlOnEnter?.Invoke(control);

		internal bool OnContentControlExit(ContentControl control)
		{
			bool cancel = false;
			ContentControlOnExit?.Invoke(control, ref cancel);
			return cancel;
		}
	}

	/// <summary>A change made while revisions were tracked: an insertion, or a deletion (empty span).</summary>
	public class Revision : Span
	{
	}

	public class Revisions : IEnumerable
	{
		private readonly List<Revision> _revisions;

		internal Revisions(List<Revision> revisions)
		{
			_revisions = revisions;
		}

		public int Count => _revisions.Count;

		public IEnumerator GetEnumerator() => _revisions.GetEnumerator();
	}

	/// <summary>A style laid on a stretch of the story.</summary>
	internal class StyleSpan : Span
	{
		public Style Style;
	}

	public class Style
	{
		internal Style(string name)
		{
			NameLocal = name;
			Description = name;
		}

		public string NameLocal { get; }

		public string Description { get; set; }

		public override string ToString() => NameLocal;
	}

	public class Paragraphs : IEnumerable
	{
		private readonly List<Paragraph> _paragraphs;

		internal Paragraphs(List<Paragraph> paragraphs)
		{
			_paragraphs = paragraphs;
		}

		public int Count => _paragraphs.Count;

		public Paragraph First => _paragraphs.FirstOrDefault();

		public Paragraph Last => _paragraphs.LastOrDefault();

		/// <summary>Word indexes from 1.</summary>
		public Paragraph this[int Index] => Index >= 1 && Index <= _paragraphs.Count ? _paragraphs[Index - 1] : throw new System.Runtime.InteropServices.COMException("The requested member of the collection does not exist.");

		public IEnumerator GetEnumerator() => _paragraphs.GetEnumerator();
	}

	public class Paragraph
	{
		internal Paragraph(Range range)
		{
			Range = range;
		}

		public Range Range { get; }
	}

	public class Table : Span
	{
		private readonly Document _document;

		internal Table(Document document)
		{
			_document = document;
		}

		public Range Range => new Range(_document, SpanStart, SpanEnd);

		public Range ConvertToText(ref object Separator, ref object NestedTables) => ConvertToText(Separator, NestedTables);

		/// <summary>Leaves the text and drops the table.</summary>
		public Range ConvertToText(object Separator = null, object NestedTables = null)
		{
			_document.TableSpans.Remove(this);
			return Range;
		}

		public void Delete()
		{
			_document.TableSpans.Remove(this);
			_document.Edit(SpanStart, SpanEnd, "");
		}
	}

	public class Tables : IEnumerable
	{
		private readonly Document _document;
		private readonly List<Table> _tables;

		internal Tables(Document document, List<Table> tables)
		{
			_document = document;
			_tables = tables;
		}

		public int Count => _tables.Count;

		public Table this[int Index] => Index >= 1 && Index <= _tables.Count ? _tables[Index - 1] : throw new System.Runtime.InteropServices.COMException("The requested member of the collection does not exist.");

		/// <summary>Makes a table of the range; the stand-in keeps its extent, not its cells.</summary>
		public Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null)
		{
			var table = new Table(_document) { SpanStart = Range.Start, SpanEnd = Range.End };
			_document.TableSpans.Add(table);
			return table;
		}

		public IEnumerator GetEnumerator() => _tables.GetEnumerator();
	}

	public class Selection
	{
		private readonly Range _range;

		internal Selection(Document document)
		{
			Document = document;
			_range = new Range(document, 0, 0);
		}

		public Document Document { get; }

		public Range Range => _range.Duplicate;

		public int Start { get => _range.Start; set => _range.Start = value; }

		public int End { get => _range.End; set => _range.End = value; }

		public string Text { get => _range.Text; set => _range.Text = value; }

		public int StoryLength => _range.StoryLength;

		public ContentControls ContentControls => _range.ContentControls;

		public ContentControl ParentContentControl => _range.ParentContentControl;

		public Tables Tables => _range.Tables;

		public Paragraphs Paragraphs => _range.Paragraphs;

		/// <summary>Moves the selection; leaving or entering a content control raises the document's events.</summary>
		internal void Set(int start, int end)
		{
			var before = _range.ParentContentControl;
			var probe = new Range(Document, start, end);
			var after = probe.ParentContentControl;
			if (before != null && before != after && Document.Controls.Contains(before) && Document.OnContentControlExit(before)) return;
			_range.SetRange(start, end);
			if (after != null && after != before) Document.OnContentControlEnter(after);
		}

		public void Paste() => _range.Paste();
	}
}
