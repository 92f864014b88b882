// Stand-in for the AvalonEdit text editor library (ICSharpCode.AvalonEdit): the text document, its lines and segments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ICSharpCode.AvalonEdit.Document
{
	public interface ISegment
	{
		int Offset { get; }
		int Length { get; }
		int EndOffset { get; }
	}

	public interface ITextSource
	{
		string Text { get; }
		int TextLength { get; }
		char GetCharAt(int offset);
		string GetText(int offset, int length);
	}

	/// <summary>A line of a TextDocument; offsets exclude the line delimiter.</summary>
	public class DocumentLine : ISegment
	{
		internal DocumentLine(int number, int offset, int length, int delimiterLength)
		{
			LineNumber = number; Offset = offset; Length = length; DelimiterLength = delimiterLength;
		}
		public int LineNumber { get; }
		public int Offset { get; }
		public int Length { get; }
		public int EndOffset => Offset + Length;
		public int DelimiterLength { get; }
		public int TotalLength => Length + DelimiterLength;
	}

	/// <summary>The editor's text; every change raises Changed and TextChanged.</summary>
	public class TextDocument : ITextSource
	{
		string text = "";
		List<DocumentLine> lines;

		public TextDocument() { }
		public TextDocument(string initialText) { text = initialText ?? ""; }

		public event EventHandler TextChanged;

		public string Text
		{
			get => text;
			set => Replace(0, text.Length, value ?? "");
		}
		public int TextLength => text.Length;
		public char GetCharAt(int offset) => text[offset];
		public string GetText(int offset, int length) => text.Substring(offset, length);
		public string GetText(ISegment segment) => GetText(segment.Offset, segment.Length);

		public void Insert(int offset, string value) => Replace(offset, 0, value);
		public void Remove(int offset, int length) => Replace(offset, length, "");
		public void Replace(int offset, int length, string value)
		{
			if (offset < 0 || length < 0 || offset + length > text.Length)
				throw new ArgumentOutOfRangeException(nameof(offset));
			text = text.Substring(0, offset) + (value ?? "") + text.Substring(offset + length);
			lines = null;
			if (updateLevel == 0) TextChanged?.Invoke(this, EventArgs.Empty);
			else changedInUpdate = true;
		}

		int updateLevel;
		bool changedInUpdate;

		/// <summary>Groups changes: TextChanged is raised once, when the outermost update ends.</summary>
		public void BeginUpdate() => updateLevel++;
		public void EndUpdate()
		{
			if (updateLevel == 0) throw new InvalidOperationException("EndUpdate without BeginUpdate");
			if (--updateLevel == 0 && changedInUpdate)
			{
				changedInUpdate = false;
				TextChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public IList<DocumentLine> Lines => lines ?? (lines = SplitLines());
		public int LineCount => Lines.Count;
		public DocumentLine GetLineByNumber(int number) => Lines[number - 1];
		public DocumentLine GetLineByOffset(int offset) => Lines.Last(l => l.Offset <= offset);
		public int GetOffset(int line, int column) => GetLineByNumber(line).Offset + column - 1;

		List<DocumentLine> SplitLines()
		{
			var result = new List<DocumentLine>();
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] != '\r' && text[i] != '\n') continue;
				int delimiter = text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? 2 : 1;
				result.Add(new DocumentLine(result.Count + 1, start, i - start, delimiter));
				i += delimiter - 1;
				start = i + 1;
			}
			result.Add(new DocumentLine(result.Count + 1, start, text.Length - start, 0));
			return result;
		}
	}

	/// <summary>A segment kept in a TextSegmentCollection.</summary>
	public class TextSegment : ISegment
	{
		public int StartOffset { get; set; }
		public int EndOffset { get; set; }
		public int Length { get => EndOffset - StartOffset; set => EndOffset = StartOffset + value; }
		int ISegment.Offset => StartOffset;
	}

	/// <summary>Segments kept in the order of their start offsets.</summary>
	public class TextSegmentCollection<T> : ICollection<T> where T : TextSegment
	{
		readonly List<T> items = new List<T>();

		public int Count => items.Count;
		public bool IsReadOnly => false;
		public T FirstSegment => items.FirstOrDefault();
		public T LastSegment => items.LastOrDefault();

		public void Add(T item)
		{
			int i = items.Count;
			while (i > 0 && items[i - 1].StartOffset > item.StartOffset) i--;
			items.Insert(i, item);
		}
		public void Clear() => items.Clear();
		public bool Contains(T item) => items.Contains(item);
		public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
		public bool Remove(T item) => items.Remove(item);
		public T FindFirstSegmentWithStartAfter(int startOffset) => items.FirstOrDefault(s => s.StartOffset >= startOffset);
		public T GetPreviousSegment(T segment) { int i = items.IndexOf(segment); return i > 0 ? items[i - 1] : null; }
		public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
	}
}
