// Stand-in for the AvalonEdit text editor library (ICSharpCode.AvalonEdit): the editor control, its text area,
// caret, selection, view and options. The text is shown and edited in a plain WPF TextBox bound to the document.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Indentation;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit
{
	/// <summary>A caret position as line and column (both 1-based).</summary>
	public struct TextViewPosition
	{
		public TextViewPosition(int line, int column) { Line = line; Column = column; }
		public int Line { get; set; }
		public int Column { get; set; }
	}

	public class TextEditorOptions
	{
		public int IndentationSize { get; set; } = 4;
		public bool ConvertTabsToSpaces { get; set; }
		public string IndentationString => ConvertTabsToSpaces ? new string(' ', IndentationSize) : "\t";
	}

	/// <summary>The editor control: a text area over a TextDocument.</summary>
	public class TextEditor : Control
	{
		public static readonly DependencyProperty WordWrapProperty = DependencyProperty.Register("WordWrap", typeof(bool), typeof(TextEditor),
			new FrameworkPropertyMetadata(false, (d, e) => ((TextEditor)d).TextArea.Surface.TextWrapping = (bool)e.NewValue ? TextWrapping.Wrap : TextWrapping.NoWrap));
		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextEditor),
			new FrameworkPropertyMetadata(false, (d, e) => ((TextEditor)d).TextArea.Surface.IsReadOnly = (bool)e.NewValue));
		public static readonly DependencyProperty SyntaxHighlightingProperty = DependencyProperty.Register("SyntaxHighlighting", typeof(IHighlightingDefinition), typeof(TextEditor));

		public TextEditor() : this(new TextArea()) { }

		protected TextEditor(TextArea textArea)
		{
			TextArea = textArea;
			Options = textArea.Options;
			AddVisualChild(textArea);
			AddLogicalChild(textArea);
			textArea.DocumentChanged += (s, e) => OnDocumentChanged();
			textArea.Document = new TextDocument();
		}

		public TextArea TextArea { get; }
		public TextEditorOptions Options { get; set; }
		public event EventHandler TextChanged;

		public TextDocument Document { get => TextArea.Document; set => TextArea.Document = value; }
		public string Text
		{
			get => Document?.Text ?? "";
			set { if (Document == null) Document = new TextDocument(); Document.Text = value; CaretOffset = 0; }
		}
		public bool WordWrap { get => (bool)GetValue(WordWrapProperty); set => SetValue(WordWrapProperty, value); }
		public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
		public IHighlightingDefinition SyntaxHighlighting { get => (IHighlightingDefinition)GetValue(SyntaxHighlightingProperty); set => SetValue(SyntaxHighlightingProperty, value); }

		public int CaretOffset { get => TextArea.Caret.Offset; set => TextArea.Caret.Offset = value; }
		public int SelectionStart { get => TextArea.Surface.SelectionStart; set => TextArea.Surface.SelectionStart = value; }
		public int SelectionLength { get => TextArea.Surface.SelectionLength; set => TextArea.Surface.SelectionLength = value; }

		public void Copy() => TextArea.Surface.Copy();
		public void Paste() => TextArea.Surface.Paste();
		public void BeginChange() => Document.BeginUpdate();
		public void EndChange() => Document.EndUpdate();
		public void ScrollToLine(int line) => TextArea.Surface.ScrollToLine(Math.Max(0, line - 1));

		void OnDocumentChanged()
		{
			if (Document != null) Document.TextChanged += (s, e) => { if (s == Document) TextChanged?.Invoke(this, EventArgs.Empty); };
		}

		protected override int VisualChildrenCount => 1;
		protected override Visual GetVisualChild(int index) => TextArea;
		protected override Size MeasureOverride(Size constraint) { TextArea.Measure(constraint); return TextArea.DesiredSize; }
		protected override Size ArrangeOverride(Size arrangeBounds) { TextArea.Arrange(new Rect(arrangeBounds)); return arrangeBounds; }
	}
}

namespace ICSharpCode.AvalonEdit.Editing
{
	/// <summary>The editing surface of a TextEditor; its text mirrors the document both ways.</summary>
	public class TextArea : Control
	{
		TextDocument document;
		bool syncing;

		public TextArea()
		{
			Surface = new TextBox { AcceptsReturn = true, AcceptsTab = true, FontFamily = new FontFamily("Consolas"),
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
			Surface.TextChanged += (s, e) => { if (!syncing && document != null && document.Text != Surface.Text) Sync(() => document.Text = Surface.Text); };
			TextView = new TextView();
			Caret = new Caret(this);
			DefaultInputHandler = new TextAreaDefaultInputHandler(this);
			AddVisualChild(Surface);
			AddLogicalChild(Surface);
		}

		internal TextBox Surface { get; }
		internal List<FoldingManager> FoldingManagers { get; } = new List<FoldingManager>();

		public event EventHandler DocumentChanged;
		public TextDocument Document
		{
			get => document;
			set
			{
				if (document == value) return;
				if (document != null) document.TextChanged -= Document_TextChanged;
				document = value;
				TextView.Document = value;
				if (document != null) document.TextChanged += Document_TextChanged;
				Sync(() => Surface.Text = document?.Text ?? "");
				DocumentChanged?.Invoke(this, EventArgs.Empty);
			}
		}
		public TextEditorOptions Options { get; set; } = new TextEditorOptions();
		public TextView TextView { get; }
		public Caret Caret { get; }
		public IIndentationStrategy IndentationStrategy { get; set; } = new DefaultIndentationStrategy();
		public TextAreaDefaultInputHandler DefaultInputHandler { get; }

		public Selection Selection
		{
			get => Selection.Create(this, Surface.SelectionStart, Surface.SelectionStart + Surface.SelectionLength);
			set
			{
				var segment = value?.SurroundingSegment;
				if (segment == null) { Surface.SelectionLength = 0; return; }
				Surface.Select(segment.Offset, segment.Length);
			}
		}
		public void ClearSelection() => Surface.SelectionLength = 0;

		void Document_TextChanged(object sender, EventArgs e)
		{
			if (!syncing && Surface.Text != document.Text) Sync(() => Surface.Text = document.Text);
		}

		void Sync(Action action)
		{
			syncing = true;
			try { action(); } finally { syncing = false; }
		}

		protected override int VisualChildrenCount => 1;
		protected override Visual GetVisualChild(int index) => Surface;
		protected override Size MeasureOverride(Size constraint) { Surface.Measure(constraint); return Surface.DesiredSize; }
		protected override Size ArrangeOverride(Size arrangeBounds) { Surface.Arrange(new Rect(arrangeBounds)); return arrangeBounds; }
	}

	/// <summary>The caret of a text area.</summary>
	public class Caret
	{
		readonly TextArea textArea;
		internal Caret(TextArea textArea) { this.textArea = textArea; }

		public int Offset
		{
			get => textArea.Surface.CaretIndex;
			set => textArea.Surface.CaretIndex = Math.Max(0, Math.Min(value, textArea.Document?.TextLength ?? 0));
		}
		public TextViewPosition Position
		{
			get { var l = textArea.Document.GetLineByOffset(Offset); return new TextViewPosition(l.LineNumber, Offset - l.Offset + 1); }
			set => Offset = Math.Min(textArea.Document.GetOffset(value.Line, value.Column), textArea.Document.GetLineByNumber(value.Line).EndOffset);
		}
		public int Line { get => Position.Line; set => Position = new TextViewPosition(value, 1); }
		public int Column { get => Position.Column; set => Position = new TextViewPosition(Line, value); }
		public void BringCaretToView() => textArea.Surface.ScrollToLine(Math.Max(0, Line - 1));
		public void Show() => textArea.Surface.Focus();
	}

	/// <summary>A selected range of a text area.</summary>
	public abstract class Selection
	{
		protected Selection(TextArea textArea) { TextArea = textArea; }
		public TextArea TextArea { get; }
		public abstract ISegment SurroundingSegment { get; }
		public bool IsEmpty => SurroundingSegment == null;
		public int Length => SurroundingSegment?.Length ?? 0;

		public static Selection Create(TextArea textArea, int startOffset, int endOffset) => new SimpleSelection(textArea, startOffset, endOffset);

		public virtual string GetText() => IsEmpty ? "" : TextArea.Document.GetText(SurroundingSegment);
		public virtual void ReplaceSelectionWithText(string newText)
		{
			var segment = SurroundingSegment;
			int offset = segment?.Offset ?? TextArea.Caret.Offset;
			TextArea.Document.Replace(offset, segment?.Length ?? 0, newText ?? "");
			TextArea.Caret.Offset = offset + (newText ?? "").Length;
		}

		sealed class SimpleSelection : Selection
		{
			readonly TextSegment segment;
			public SimpleSelection(TextArea textArea, int start, int end) : base(textArea)
			{
				if (end != start) segment = new TextSegment { StartOffset = Math.Min(start, end), EndOffset = Math.Max(start, end) };
			}
			public override ISegment SurroundingSegment => segment;
		}
	}

	public interface ITextAreaInputHandler
	{
		TextArea TextArea { get; }
		void Attach();
		void Detach();
	}

	/// <summary>Command and input bindings that are added to the text area while the handler is attached.</summary>
	public class TextAreaInputHandler : ITextAreaInputHandler
	{
		public TextAreaInputHandler(TextArea textArea)
		{
			TextArea = textArea ?? throw new ArgumentNullException(nameof(textArea));
			NestedInputHandlers = new NestedHandlerCollection(this);
		}
		public TextArea TextArea { get; }
		public bool IsAttached { get; private set; }
		public ICollection<CommandBinding> CommandBindings { get; } = new List<CommandBinding>();
		public ICollection<InputBinding> InputBindings { get; } = new List<InputBinding>();
		public ICollection<ITextAreaInputHandler> NestedInputHandlers { get; }

		public virtual void Attach()
		{
			IsAttached = true;
			foreach (var b in CommandBindings) TextArea.CommandBindings.Add(b);
			foreach (var b in InputBindings) TextArea.InputBindings.Add(b);
			foreach (var h in NestedInputHandlers) h.Attach();
		}
		public virtual void Detach()
		{
			IsAttached = false;
			foreach (var b in CommandBindings) TextArea.CommandBindings.Remove(b);
			foreach (var b in InputBindings) TextArea.InputBindings.Remove(b);
			foreach (var h in NestedInputHandlers) h.Detach();
		}

		sealed class NestedHandlerCollection : Collection<ITextAreaInputHandler>
		{
			readonly TextAreaInputHandler owner;
			public NestedHandlerCollection(TextAreaInputHandler owner) { this.owner = owner; }
			protected override void InsertItem(int index, ITextAreaInputHandler item)
			{
				base.InsertItem(index, item);
				if (owner.IsAttached) item.Attach();
			}
			protected override void RemoveItem(int index)
			{
				if (owner.IsAttached) this[index].Detach();
				base.RemoveItem(index);
			}
		}
	}

	/// <summary>The handler a text area starts with; further handlers nest in it.</summary>
	public class TextAreaDefaultInputHandler : TextAreaInputHandler
	{
		public TextAreaDefaultInputHandler(TextArea textArea) : base(textArea) { Attach(); }
	}
}

namespace ICSharpCode.AvalonEdit.Rendering
{
	public enum KnownLayer { Background, Selection, Text, Caret }

	/// <summary>Draws behind a layer of the text view.</summary>
	public interface IBackgroundRenderer
	{
		KnownLayer Layer { get; }
		void Draw(TextView textView, DrawingContext drawingContext);
	}

	/// <summary>The view of a document; it holds the renderers that draw on it.</summary>
	public class TextView : FrameworkElement
	{
		public TextDocument Document { get; set; }
		public IList<IBackgroundRenderer> BackgroundRenderers { get; } = new ObservableCollection<IBackgroundRenderer>();
		public void InvalidateLayer(KnownLayer layer) => InvalidateVisual();
	}
}

namespace ICSharpCode.AvalonEdit.Indentation
{
	public interface IIndentationStrategy
	{
		void IndentLine(TextDocument document, DocumentLine line);
		void IndentLines(TextDocument document, int beginLine, int endLine);
	}

	/// <summary>Gives a line the indentation of the line before it.</summary>
	public class DefaultIndentationStrategy : IIndentationStrategy
	{
		public virtual void IndentLine(TextDocument document, DocumentLine line)
		{
			if (line.LineNumber <= 1) return;
			string previous = document.GetText(document.GetLineByNumber(line.LineNumber - 1));
			string indentation = previous.Substring(0, previous.Length - previous.TrimStart(' ', '\t').Length);
			string current = document.GetText(line);
			int currentIndent = current.Length - current.TrimStart(' ', '\t').Length;
			document.Replace(line.Offset, currentIndent, indentation);
		}
		public virtual void IndentLines(TextDocument document, int beginLine, int endLine) { }
	}
}

namespace ICSharpCode.AvalonEdit.Indentation.CSharp
{
	/// <summary>Indents after an opening brace and outdents a line that starts with a closing one.</summary>
	public class CSharpIndentationStrategy : DefaultIndentationStrategy
	{
		readonly TextEditorOptions options;
		public CSharpIndentationStrategy(TextEditorOptions options) { this.options = options ?? new TextEditorOptions(); }

		public override void IndentLine(TextDocument document, DocumentLine line)
		{
			base.IndentLine(document, line);
			if (line.LineNumber <= 1) return;
			line = document.GetLineByNumber(line.LineNumber);
			string previous = document.GetText(document.GetLineByNumber(line.LineNumber - 1)).TrimEnd();
			string current = document.GetText(line);
			if (previous.EndsWith("{") || previous.EndsWith("["))
				document.Insert(line.Offset, options.IndentationString);
			else if (current.TrimStart().StartsWith("}") && current.StartsWith(options.IndentationString))
				document.Remove(line.Offset, options.IndentationString.Length);
		}
	}
}
