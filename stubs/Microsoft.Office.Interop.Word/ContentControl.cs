// Stand-in for Office (Word interop): content controls of an in-memory document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>A building block; the stand-in uses it for a control's placeholder text.</summary>
	public class BuildingBlock
	{
		internal BuildingBlock(string value)
		{
			Value = value;
		}

		public string Name { get; set; } = "";

		public string Value { get; set; }
	}

	public class ContentControlListEntry
	{
		private readonly ContentControlListEntries _owner;

		internal ContentControlListEntry(ContentControlListEntries owner)
		{
			_owner = owner;
		}

		public string Text { get; set; }

		public string Value { get; set; }

		public int Index => _owner.IndexOf(this);

		public void Delete() => _owner.Remove(this);
	}

	public class ContentControlListEntries : IEnumerable
	{
		private readonly List<ContentControlListEntry> _entries = new List<ContentControlListEntry>();

		public int Count => _entries.Count;

		public ContentControlListEntry this[int Index] => _entries[Index - 1];

		public ContentControlListEntry Add(string Text, string Value = "", int Index = 0)
		{
			if (_entries.Any(e => e.Text == Text)) throw new System.Runtime.InteropServices.COMException("The entry already exists.");
			var entry = new ContentControlListEntry(this) { Text = Text, Value = string.IsNullOrEmpty(Value) ? Text : Value };
			if (Index >= 1 && Index <= _entries.Count) _entries.Insert(Index - 1, entry);
			else _entries.Add(entry);
			return entry;
		}

		public void Clear() => _entries.Clear();

		internal int IndexOf(ContentControlListEntry entry) => _entries.IndexOf(entry) + 1;

		internal void Remove(ContentControlListEntry entry) => _entries.Remove(entry);

		public IEnumerator GetEnumerator() => _entries.ToList().GetEnumerator();
	}

	public class ContentControl : Span
	{
		internal ContentControl(Document document, WdContentControlType type, string id)
		{
			Document = document;
			Type = type;
			ID = id;
		}

		internal Document Document { get; }

		public Application Application => Document.Application;

		public string ID { get; }

		public WdContentControlType Type { get; set; }

		public string Tag { get; set; }

		public string Title { get; set; }

		public string BuildingBlockCategory { get; set; }

		public bool LockContents { get; set; }

		public bool LockContentControl { get; set; }

		public bool Temporary { get; set; }

		public ContentControlListEntries DropdownListEntries { get; } = new ContentControlListEntries();

		/// <summary>The contents, without the control's marks.</summary>
		public Range Range => new Range(Document, SpanStart, SpanEnd);

		public BuildingBlock PlaceholderText { get; private set; }

		public ContentControl ParentContentControl => Document.Controls.Where(c => c != this && c.SpanStart < SpanStart && c.SpanEnd > SpanEnd).OrderBy(c => c.SpanEnd - c.SpanStart).FirstOrDefault();

		public void SetPlaceholderText(BuildingBlock BuildingBlock = null, Range Range = null, string Text = null)
		{
			// A range given as the placeholder keeps only its text here; Word keeps the range's
			// formatted contents.
			PlaceholderText = BuildingBlock ?? (Range != null ? new BuildingBlock(Range.Text) : Text != null ? new BuildingBlock(Text) : null);
		}

		/// <summary>Removes the control, with its contents when DeleteContents is true; a locked control refuses.</summary>
		public void Delete(bool deleteContents = false)
		{
			if (LockContentControl) throw new System.Runtime.InteropServices.COMException("This content control cannot be deleted.");
			if (deleteContents && LockContents) throw new System.Runtime.InteropServices.COMException("This content control's contents are locked.");
			Document.Controls.Remove(this);
			if (deleteContents)
				Document.Edit(SpanStart - 1, SpanEnd + 1, "");
			else
			{
				Document.Edit(SpanEnd, SpanEnd + 1, "");
				Document.Edit(SpanStart - 1, SpanStart, "");
			}
		}

		/// <summary>
		/// The type is written as a number in a w:type element, and list items sit directly in
		/// sdtPr; Word's own WordprocessingML marks the type with elements such as w:text or
		/// w:dropDownList and puts list items inside those.
		/// </summary>
		internal XElement ToProperties(XNamespace w) => new XElement(w + "sdtPr",
			new XElement(w + "id", new XAttribute(w + "val", ID)),
			Title == null ? null : new XElement(w + "alias", new XAttribute(w + "val", Title)),
			Tag == null ? null : new XElement(w + "tag", new XAttribute(w + "val", Tag)),
			new XElement(w + "type", new XAttribute(w + "val", (int)Type)),
			BuildingBlockCategory == null ? null : new XElement(w + "category", new XAttribute(w + "val", BuildingBlockCategory)),
			PlaceholderText == null ? null : new XElement(w + "placeholder", new XAttribute(w + "val", PlaceholderText.Value ?? "")),
			LockContents ? new XElement(w + "lockContents") : null,
			LockContentControl ? new XElement(w + "lockControl") : null,
			DropdownListEntries.Cast<ContentControlListEntry>().Select(e => new XElement(w + "listItem", new XAttribute(w + "displayText", e.Text ?? ""), new XAttribute(w + "value", e.Value ?? ""))));

		internal static WdContentControlType TypeOf(XElement properties)
		{
			// With no w:type element the result is rich text, so XML written by Word itself, which
			// has no such element, gives rich-text controls here whatever their real type.
			var value = properties?.Element(properties.Name.Namespace + "type")?.Attribute(properties.Name.Namespace + "val")?.Value;
			return value == null ? WdContentControlType.wdContentControlRichText : (WdContentControlType)int.Parse(value);
		}

		internal void FromProperties(XElement properties, XNamespace w)
		{
			if (properties == null) return;
			string val(string name) => properties.Element(w + name)?.Attribute(w + "val")?.Value;
			Title = val("alias");
			Tag = val("tag");
			BuildingBlockCategory = val("category");
			if (val("placeholder") != null) PlaceholderText = new BuildingBlock(val("placeholder"));
			foreach (var item in properties.Elements(w + "listItem"))
				DropdownListEntries.Add(item.Attribute(w + "displayText").Value, item.Attribute(w + "value").Value);
			LockContents = properties.Element(w + "lockContents") != null;
			LockContentControl = properties.Element(w + "lockControl") != null;
		}
	}

	public class ContentControls : IEnumerable
	{
		private readonly Document _document;
		private readonly List<ContentControl> _controls;
		private readonly Range _range;

		internal ContentControls(Document document, List<ContentControl> controls, Range range = null)
		{
			_document = document;
			_controls = controls.OrderBy(c => c.SpanStart).ToList();
			_range = range;
		}

		public int Count => _controls.Count;

		public ContentControl this[object Index] => _controls[Convert.ToInt32(Index) - 1];

		public ContentControl Add(WdContentControlType Type, ref object Range) => Add(Type, Range);

		/// <summary>Wraps the given range (or the collection's range, or the selection) in a new control.</summary>
		public ContentControl Add(WdContentControlType Type = WdContentControlType.wdContentControlRichText, object Range = null)
		{
			var range = Range as Range ?? _range ?? _document.Selection.Range;
			var control = _document.AddControl(Type, range.Start, range.End);
			_controls.Add(control);
			return control;
		}

		public IEnumerator GetEnumerator() => _controls.ToList().GetEnumerator();
	}
}
