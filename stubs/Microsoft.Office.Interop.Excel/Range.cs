// Stand-in for Office (Excel interop): a range of cells of an in-memory worksheet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
	internal enum RangeKind { Cells, Rows, Columns }

	/// <summary>Range[Cell1, Cell2] of a sheet or of the application.</summary>
	public class RangeIndexer
	{
		private readonly Func<Worksheet> _sheet;

		internal RangeIndexer(Func<Worksheet> sheet)
		{
			_sheet = sheet;
		}

		public Range this[object Cell1, object Cell2 = null]
		{
			get
			{
				var first = Cell1 as Range ?? Parse(_sheet(), (string)Cell1);
				if (Cell2 == null || Cell2 is Missing) return first;
				var second = Cell2 as Range ?? Parse(first.Worksheet, (string)Cell2);
				var a = first.Areas[0];
				var b = second.Areas[0];
				return new Range(first.Worksheet, new Area(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2)));
			}
		}

		/// <summary>Reads an A1 address ("A1", "$A$1:$B$3", "Sheet1!A1", "A1,C3", "3:5", "B:B").</summary>
		internal static Range Parse(Worksheet sheet, string address)
		{
			if (address.Contains("!"))
			{
				var parts = address.Split('!');
				var name = parts[0].Trim('\'');
				sheet = ((IEnumerable)sheet.Workbook.Sheets).Cast<Worksheet>().First(s => s.Name == name);
				address = parts[1];
			}
			var areas = new List<Area>();
			foreach (var part in address.Replace("$", "").Split(','))
			{
				var corners = part.Trim().Split(':');
				var a = ParseCell(corners[0], true);
				var b = ParseCell(corners.Length > 1 ? corners[1] : corners[0], false);
				areas.Add(new Area(a.Item1, a.Item2, b.Item1, b.Item2));
			}
			return new Range(sheet, areas);
		}

		private static (int, int) ParseCell(string text, bool start)
		{
			int i = 0, col = 0, row = 0;
			for (; i < text.Length && char.IsLetter(text[i]); i++)
				col = col * 26 + (char.ToUpperInvariant(text[i]) - 'A' + 1);
			if (i < text.Length) row = int.Parse(text.Substring(i));
			if (row == 0) row = start ? 1 : Worksheet.MaxRows;
			if (col == 0) col = start ? 1 : Worksheet.MaxColumns;
			return (row, col);
		}
	}

	/// <summary>Address[RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo]; reads as the plain address.</summary>
	public class AddressIndexer
	{
		private readonly Range _range;

		internal AddressIndexer(Range range)
		{
			_range = range;
		}

		public string this[object RowAbsolute = null, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null]
			=> _range.get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);

		public static implicit operator string(AddressIndexer address) => address.ToString();

		public override string ToString() => _range.get_Address();
	}

	/// <summary>Offset[RowOffset, ColumnOffset]: a range as large as this one, moved by rows and columns.</summary>
	public class OffsetIndexer
	{
		private readonly Range _range;

		internal OffsetIndexer(Range range)
		{
			_range = range;
		}

		public Range this[object RowOffset = null, object ColumnOffset = null]
		{
			get
			{
				int rows = RowOffset == null || RowOffset is Missing ? 0 : Convert.ToInt32(RowOffset);
				int cols = ColumnOffset == null || ColumnOffset is Missing ? 0 : Convert.ToInt32(ColumnOffset);
				var areas = _range.Areas.Select(a => new Area(a.R1 + rows, a.C1 + cols, a.R2 + rows, a.C2 + cols)).ToList();
				if (areas.Any(a => a.R1 < 1 || a.C1 < 1 || a.R2 > Worksheet.MaxRows || a.C2 > Worksheet.MaxColumns))
					throw new System.Runtime.InteropServices.COMException("The range lies outside the sheet.");
				return new Range(_range.Worksheet, areas);
			}
		}
	}

	public class Range : IEnumerable
	{
		private readonly List<Area> _areas;
		private int _shiftsSeen;
		internal readonly RangeKind Kind;

		internal Range(Worksheet sheet, Area area) : this(sheet, new[] { area }) { }

		internal Range(Worksheet sheet, IEnumerable<Area> areas, RangeKind kind = RangeKind.Cells)
		{
			Worksheet = sheet;
			_areas = areas.ToList();
			_shiftsSeen = sheet.Shifts.Count;
			Kind = kind;
		}

		/// <summary>The cells, moved by the rows and columns inserted or deleted since the range was taken; throws once they were deleted, as Excel does.</summary>
		internal List<Area> Areas
		{
			get
			{
				for (; _shiftsSeen < Worksheet.Shifts.Count; _shiftsSeen++)
					for (int i = 0; i < _areas.Count; i++)
						_areas[i] = _areas[i]?.Shifted(Worksheet.Shifts[_shiftsSeen]);
				if (_areas.Contains(null)) throw new System.Runtime.InteropServices.COMException("The range's cells were deleted.");
				return _areas;
			}
		}

		private Area First => Areas[0];

		public Worksheet Worksheet { get; }

		public Application Application => Worksheet.Application;

		public dynamic Parent => Worksheet;

		public int Row => First.R1;

		public int Column => First.C1;

		public Range Rows => new Range(Worksheet, Areas, RangeKind.Rows);

		public Range Columns => new Range(Worksheet, Areas, RangeKind.Columns);

		public Range Cells => new Range(Worksheet, Areas, RangeKind.Cells);

		public Range EntireRow => new Range(Worksheet, Areas.Select(a => new Area(a.R1, 1, a.R2, Worksheet.MaxColumns)), RangeKind.Rows);

		/// <summary>Counts rows, columns or cells, as the range was taken.</summary>
		public int Count => (int)(long)(object)CountLarge;

		public dynamic CountLarge => Kind == RangeKind.Rows ? Areas.Sum(a => (long)a.Rows) : Kind == RangeKind.Columns ? Areas.Sum(a => (long)a.Columns) : Areas.Sum(a => (long)a.Rows * a.Columns);

		public OffsetIndexer Offset => new OffsetIndexer(this);

		/// <summary>The next cell to the right.</summary>
		public Range Next => Worksheet.CellAt(Row, Math.Min(Column + 1, Worksheet.MaxColumns));

		/// <summary>range[row, column] relative to the top left cell; range[i] is the i-th row, column or cell.</summary>
		public dynamic this[object RowIndex, object ColumnIndex = null]
		{
			get
			{
				int index = Convert.ToInt32(RowIndex);
				if (ColumnIndex != null && !(ColumnIndex is Missing))
					return Worksheet.CellAt(First.R1 + index - 1, First.C1 + Convert.ToInt32(ColumnIndex) - 1);
				switch (Kind)
				{
					case RangeKind.Rows: return new Range(Worksheet, new Area(First.R1 + index - 1, First.C1, First.R1 + index - 1, First.C2));
					case RangeKind.Columns: return new Range(Worksheet, new Area(First.R1, First.C1 + index - 1, First.R2, First.C1 + index - 1));
					default:
						int row = (index - 1) / First.Columns, col = (index - 1) % First.Columns;
						return Worksheet.CellAt(First.R1 + row, First.C1 + col);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			foreach (var a in Areas)
			{
				// Rows and columns are enumerated only up to the last used row or column (at least
				// one), while Excel yields each row or column of the range.
				if (Kind == RangeKind.Rows)
					for (int r = a.R1; r <= Math.Min(a.R2, Math.Max(a.R1, Worksheet.LastUsedRow)); r++) yield return new Range(Worksheet, new Area(r, a.C1, r, a.C2));
				else if (Kind == RangeKind.Columns)
					for (int c = a.C1; c <= Math.Min(a.C2, Math.Max(a.C1, Worksheet.LastUsedColumn)); c++) yield return new Range(Worksheet, new Area(a.R1, c, a.R2, c));
				else
					foreach (var key in Positions(a)) yield return Worksheet.CellAt(key.Item1, key.Item2);
			}
		}

		/// <summary>The cell positions of an area, clipped to the used part of a whole-row or whole-column block.</summary>
		private IEnumerable<(int, int)> Positions(Area a)
		{
			int r2 = a.R2 == Worksheet.MaxRows ? Math.Max(a.R1, Worksheet.LastUsedRow) : a.R2;
			int c2 = a.C2 == Worksheet.MaxColumns ? Math.Max(a.C1, Worksheet.LastUsedColumn) : a.C2;
			for (int r = a.R1; r <= r2; r++)
				for (int c = a.C1; c <= c2; c++)
					yield return (r, c);
		}

		private IEnumerable<(int, int)> AllPositions => Areas.SelectMany(Positions);

		private IEnumerable<Cell> CellsForWrite => AllPositions.Select(p => Worksheet.GetCell(p.Item1, p.Item2, true)).ToList();

		private Cell FirstCell => Worksheet.GetCell(First.R1, First.C1, false);

		private bool IsSingle => Areas.Count == 1 && First.R1 == First.R2 && First.C1 == First.C2;

		#region Values

		public dynamic Value2
		{
			get => GetValues(c => c?.Value);
			set => SetValues((object)value, (c, v) => { c.Value = v; c.Formula = null; });
		}

		public dynamic Value
		{
			// Value is the same as Value2 here, and get_Value ignores RangeValueDataType. In
			// Excel, Value gives dates and currency for cells formatted that way, where Value2
			// gives plain numbers.
			get => Value2;
			set => Value2 = (object)value;
		}

		public dynamic get_Value(object RangeValueDataType = null) => Value2;

		public void set_Value(object RangeValueDataType = null, object value = null) => Value2 = value;

		/// <summary>The formula (kept as written; the stand-in does not calculate) or else the value as text.</summary>
		public dynamic Formula
		{
			get => GetValues(c => c?.Formula ?? Convert.ToString(c?.Value ?? ""));
			set => SetValues((object)value, (c, v) =>
			{
				var text = Convert.ToString(v);
				if (text != null && text.StartsWith("=")) { c.Formula = text; c.Value = null; }
				else { c.Formula = null; c.Value = v; }
			});
		}

		/// <summary>The shown text of the first cell, or null when the cells show different texts.</summary>
		public dynamic Text
		{
			get
			{
				// The text is the stored value converted to a string, with NumberFormat and column
				// width ignored, unlike Excel, whose shown text follows the cell's format.
				var texts = AllPositions.Select(p => Worksheet.GetCell(p.Item1, p.Item2, false)).Select(c => Convert.ToString(c?.Value ?? "")).Distinct().Take(2).ToList();
				return texts.Count == 1 ? texts[0] : null;
			}
		}

		private object GetValues(Func<Cell, object> read)
		{
			if (IsSingle) return read(FirstCell);
			int rows = First.R2 == Worksheet.MaxRows ? Math.Max(1, Worksheet.LastUsedRow - First.R1 + 1) : First.Rows;
			int cols = First.C2 == Worksheet.MaxColumns ? Math.Max(1, Worksheet.LastUsedColumn - First.C1 + 1) : First.Columns;
			var values = Array.CreateInstance(typeof(object), new[] { rows, cols }, new[] { 1, 1 });
			for (int r = 0; r < rows; r++)
				for (int c = 0; c < cols; c++)
					values.SetValue(read(Worksheet.GetCell(First.R1 + r, First.C1 + c, false)), r + 1, c + 1);
			return values;
		}

		private void SetValues(object value, Action<Cell, object> write)
		{
			var cells = AllPositions.ToList();
			Application.RecordUndo(cells.Select(p => Worksheet.GetCell(p.Item1, p.Item2, true)));
			if (value is Array array && array.Rank == 2)
			{
				int lr = array.GetLowerBound(0), lc = array.GetLowerBound(1);
				foreach (var p in cells)
				{
					int r = p.Item1 - First.R1 + lr, c = p.Item2 - First.C1 + lc;
					// Cells beyond the array's bounds are set to null, where Excel fills them with
					// #N/A.
					bool inside = r <= array.GetUpperBound(0) && c <= array.GetUpperBound(1);
					write(Worksheet.GetCell(p.Item1, p.Item2, true), inside ? array.GetValue(r, c) : null);
				}
			}
			else
				foreach (var p in cells) write(Worksheet.GetCell(p.Item1, p.Item2, true), value);
			Worksheet.Workbook.Saved = false;
			Application.OnSheetChange(Worksheet, this);
		}

		public object ClearContents()
		{
			SetValues(null, (c, v) => { c.Value = null; c.Formula = null; });
			return true;
		}

		public object ClearFormats()
		{
			foreach (var c in CellsForWrite) c.Formats.Clear();
			return true;
		}

		public object Clear()
		{
			ClearFormats();
			return ClearContents();
		}

		#endregion

		#region Formats

		internal object GetFormat(string key)
		{
			var values = AllPositions.Select(p => Worksheet.GetCell(p.Item1, p.Item2, false)).Select(c => c != null && c.Formats.TryGetValue(key, out var v) ? v : null).Distinct().Take(2).ToList();
			return values.Count == 1 ? values[0] : null;
		}

		internal void SetFormat(string key, object value)
		{
			foreach (var c in CellsForWrite)
				if (value == null) c.Formats.Remove(key);
				else c.Formats[key] = value;
		}

		private object Format(string key, object fallback) => GetFormat(key) ?? (AllPositions.Any(p => Worksheet.GetCell(p.Item1, p.Item2, false)?.Formats.ContainsKey(key) == true) ? null : fallback);

		public Font Font => new Font((k, d) => Format("Font." + k, d), (k, v) => SetFormat("Font." + k, v));

		public Interior Interior => new Interior(this);

		public Borders Borders => new Borders(this);

		public Characters Characters => new Characters(this, 1, Convert.ToString((object)Text ?? "").Length);

		public Validation Validation => new Validation(this);

		public dynamic NumberFormat { get => Format("NumberFormat", "General"); set => SetFormat("NumberFormat", (object)value); }
		public dynamic WrapText { get => Format("WrapText", false); set => SetFormat("WrapText", (object)value); }
		public dynamic ShrinkToFit { get => Format("ShrinkToFit", false); set => SetFormat("ShrinkToFit", (object)value); }
		public dynamic HorizontalAlignment { get => Format("HorizontalAlignment", 1); set => SetFormat("HorizontalAlignment", (object)value); }
		public dynamic VerticalAlignment { get => Format("VerticalAlignment", -4107); set => SetFormat("VerticalAlignment", (object)value); }
		public dynamic Orientation { get => Format("Orientation", -4128); set => SetFormat("Orientation", (object)value); }
		public dynamic ReadingOrder { get => Format("ReadingOrder", -5002); set => SetFormat("ReadingOrder", (object)value); }
		public dynamic IndentLevel { get => Format("IndentLevel", 0); set => SetFormat("IndentLevel", (object)value); }
		public dynamic Style { get => Format("Style", "Normal"); set => SetFormat("Style", (object)value); }
		public dynamic MergeCells { get => Format("MergeCells", false); set => SetFormat("MergeCells", ((object)value as bool?) == true ? (object)true : null); }

		public void UnMerge() => MergeCells = false;

		/// <summary>
		/// Across is ignored and the whole range is flagged as merged, while Excel with Across true
		/// merges each row separately.
		/// </summary>
		public void Merge(object Across = null) => MergeCells = true;

		public dynamic RowHeight
		{
			get
			{
				var heights = Enumerable.Range(First.R1, First.Rows).Select(r => Worksheet.RowHeights.TryGetValue(r, out var h) ? h : Worksheet.StandardHeight).Distinct().Take(2).ToList();
				return heights.Count == 1 ? (object)heights[0] : null;
			}
			set { for (int r = First.R1; r <= First.R2; r++) Worksheet.RowHeights[r] = Convert.ToDouble((object)value); }
		}

		public dynamic ColumnWidth
		{
			get
			{
				var widths = Enumerable.Range(First.C1, First.Columns).Select(c => Worksheet.ColumnWidths.TryGetValue(c, out var w) ? w : Worksheet.StandardWidth).Distinct().Take(2).ToList();
				return widths.Count == 1 ? (object)widths[0] : null;
			}
			// Widths are set only up to the last used column, while Excel sets each column of the
			// range. The OutlineLevel setter below likewise stops at the last used row.
			set { for (int c = First.C1; c <= Math.Min(First.C2, Worksheet.LastUsedColumn); c++) Worksheet.ColumnWidths[c] = Convert.ToDouble((object)value); }
		}

		public dynamic UseStandardHeight
		{
			get => Enumerable.Range(First.R1, First.Rows).All(r => !Worksheet.RowHeights.ContainsKey(r));
			set { if (((object)value as bool?) == true) for (int r = First.R1; r <= First.R2; r++) Worksheet.RowHeights.Remove(r); }
		}

		public dynamic UseStandardWidth
		{
			get => Enumerable.Range(First.C1, First.Columns).All(c => !Worksheet.ColumnWidths.ContainsKey(c));
			set { if (((object)value as bool?) == true) for (int c = First.C1; c <= First.C2; c++) Worksheet.ColumnWidths.Remove(c); }
		}

		#endregion

		#region Outline

		/// <summary>The outline level of the rows (1 = not grouped).</summary>
		public dynamic OutlineLevel
		{
			get => Worksheet.RowOutline.TryGetValue(First.R1, out var level) ? level : 1;
			set { for (int r = First.R1; r <= Math.Min(First.R2, Worksheet.LastUsedRow); r++) Worksheet.RowOutline[r] = Convert.ToInt32((object)value); }
		}

		/// <summary>Groups the rows one level deeper.</summary>
		public object Group(object Start = null, object End = null, object By = null, object Periods = null)
		{
			for (int r = First.R1; r <= Math.Min(First.R2, Math.Max(First.R1, Worksheet.LastUsedRow)); r++)
				Worksheet.RowOutline[r] = Math.Min(8, (Worksheet.RowOutline.TryGetValue(r, out var level) ? level : 1) + 1);
			return true;
		}

		public object ClearOutline()
		{
			foreach (var r in Worksheet.RowOutline.Keys.Where(r => Areas.Any(a => r >= a.R1 && r <= a.R2)).ToList())
				Worksheet.RowOutline.Remove(r);
			return true;
		}

		#endregion

		#region Address, names, selection

		public AddressIndexer Address => new AddressIndexer(this);

		/// <summary>
		/// ReferenceStyle and RelativeTo are ignored, so the address is always in A1 style, where
		/// Excel gives R1C1 style for xlR1C1.
		/// </summary>
		public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null)
		{
			bool rowAbs = !(RowAbsolute is bool r) || r;
			bool colAbs = !(ColumnAbsolute is bool c) || c;
			var address = string.Join(",", Areas.Select(a => new Range(Worksheet, a).AddressOf(rowAbs, colAbs)));
			return External is bool ext && ext ? "[" + Worksheet.Workbook.Name + "]" + Worksheet.Name + "!" + address : address;
		}

		internal string AddressOf(bool rowAbs, bool colAbs)
		{
			string cell(int row, int col) => (colAbs ? "$" : "") + ColumnName(col) + (rowAbs ? "$" : "") + row;
			return IsSingleArea(First) ? cell(First.R1, First.C1) : cell(First.R1, First.C1) + ":" + cell(First.R2, First.C2);
		}

		private static bool IsSingleArea(Area a) => a.R1 == a.R2 && a.C1 == a.C2;

		internal static string ColumnName(int col)
		{
			var name = new StringBuilder();
			for (; col > 0; col = (col - 1) / 26) name.Insert(0, (char)('A' + (col - 1) % 26));
			return name.ToString();
		}

		/// <summary>Reads as the Name that refers to exactly this range (or null); set to a text to name the range.</summary>
		public dynamic Name
		{
			get => Worksheet.Names.Find(this);
			set => Worksheet.Names.Add((object)value, this);
		}

		public object Select()
		{
			// The sheet is activated first, while Excel fails to select a range on a sheet that is
			// not active.
			Worksheet.Activate();
			Worksheet.SelectedRange = this;
			Application.OnSheetSelectionChange(Worksheet, this);
			return true;
		}

		public object Activate() => Select();

		#endregion

		#region Insert, delete, copy, find

		public object Insert(object Shift = null, object CopyOrigin = null)
		{
			// Without Shift, cells move right only for a range taken as Columns, while Excel
			// chooses the direction from the shape of the range.
			bool right = Shift is XlInsertShiftDirection d ? d == XlInsertShiftDirection.xlShiftToRight : Kind == RangeKind.Columns;
			foreach (var a in Areas.OrderByDescending(a => right ? a.C1 : a.R1))
				if (right) Worksheet.ShiftColumns(a.C1, a.Columns, a.R1, a.R2);
				else Worksheet.ShiftRows(a.R1, a.Rows, a.C1, a.C2);
			Application.OnSheetChange(Worksheet, new Range(Worksheet, _areas, Kind));
			return true;
		}

		public object Delete(object Shift = null)
		{
			// As with Insert, without Shift the direction follows how the range was taken, not its
			// shape as in Excel.
			bool left = Shift is XlDeleteShiftDirection d ? d == XlDeleteShiftDirection.xlShiftToLeft : Kind == RangeKind.Columns;
			foreach (var a in Areas.OrderByDescending(a => left ? a.C1 : a.R1))
				if (left) Worksheet.ShiftColumns(a.C1, -a.Columns, a.R1, a.R2);
				else Worksheet.ShiftRows(a.R1, -a.Rows, a.C1, a.C2);
			Application.OnSheetChange(Worksheet, new Range(Worksheet, _areas, Kind));
			return true;
		}

		/// <summary>Copies values and formats to Destination, or puts the range on the clipboard.</summary>
		public object Copy(object Destination = null)
		{
			if (Destination is Range target)
			{
				foreach (var p in Positions(First))
				{
					var source = Worksheet.GetCell(p.Item1, p.Item2, false);
					var cell = target.Worksheet.GetCell(target.Row + p.Item1 - First.R1, target.Column + p.Item2 - First.C1, true);
					cell.CopyFrom(source ?? new Cell());
				}
				Application.OnSheetChange(target.Worksheet, target);
				return true;
			}
			OfficeClipboard.Source = this;
			OfficeClipboard.Text = string.Join("\r\n", Enumerable.Range(First.R1, First.Rows).Select(r =>
				string.Join("\t", Enumerable.Range(First.C1, First.Columns).Select(c => Convert.ToString(Worksheet.GetCell(r, c, false)?.Value ?? ""))))) + "\r\n";
			return true;
		}

		/// <summary>The first cell whose text holds (xlPart) or equals (xlWhole, the default) What; null when none does.</summary>
		public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
			object SearchDirection = null, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
		{
			// After, LookIn and SearchOrder are ignored, so the search starts at the range's first
			// cell and compares values. Excel starts after the After cell, which is the top left
			// by default and is then checked last.
			var what = Convert.ToString(What);
			bool part = LookAt is XlLookAt l && l == XlLookAt.xlPart;
			var comparison = MatchCase is bool m && m ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			var positions = AllPositions.ToList();
			if (SearchDirection is XlSearchDirection dir && dir == XlSearchDirection.xlPrevious) positions.Reverse();
			foreach (var p in positions)
			{
				var text = Convert.ToString(Worksheet.GetCell(p.Item1, p.Item2, false)?.Value ?? "");
				if (part ? text.IndexOf(what, comparison) >= 0 : string.Equals(text, what, comparison))
					return Worksheet.CellAt(p.Item1, p.Item2);
			}
			return null;
		}

		/// <summary>Replaces What by Replacement in the cells' texts.</summary>
		public bool Replace(object What, object Replacement, object LookAt = null, object SearchOrder = null, object MatchCase = null,
			object MatchByte = null, object SearchFormat = null, object ReplaceFormat = null)
		{
			// MatchCase and SearchOrder are ignored and matching is always case-sensitive, while
			// Excel matches case-insensitively unless MatchCase is true. Only text values change,
			// so formulas are left as they are.
			var what = Convert.ToString(What);
			var with = Convert.ToString(Replacement);
			bool whole = LookAt is XlLookAt l && l == XlLookAt.xlWhole;
			var changed = new List<(int, int)>();
			foreach (var p in AllPositions)
			{
				var cell = Worksheet.GetCell(p.Item1, p.Item2, false);
				if (!(cell?.Value is string text) || string.IsNullOrEmpty(what)) continue;
				var result = whole ? (text == what ? with : text) : text.Replace(what, with);
				if (result != text) { cell.Value = result; changed.Add(p); }
			}
			if (changed.Count > 0) Application.OnSheetChange(Worksheet, this);
			return true;
		}

		#endregion
	}
}
