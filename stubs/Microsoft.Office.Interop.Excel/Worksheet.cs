// Stand-in for Office (Excel interop): an in-memory worksheet, its cells, names, tables and outline.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>One stored cell: its value or formula and its formats.</summary>
	internal class Cell
	{
		public object Value;
		public string Formula;
		public Dictionary<string, object> Formats = new Dictionary<string, object>();

		public Cell Clone() => new Cell { Value = Value, Formula = Formula, Formats = new Dictionary<string, object>(Formats) };

		public void CopyFrom(Cell other)
		{
			Value = other.Value;
			Formula = other.Formula;
			Formats = new Dictionary<string, object>(other.Formats);
		}

		public bool IsEmpty => Value == null && Formula == null && Formats.Count == 0;
	}

	/// <summary>A block of cells, rows and columns counted from 1.</summary>
	internal class Area
	{
		public int R1, C1, R2, C2;

		public Area(int r1, int c1, int r2, int c2)
		{
			R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2);
			C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
		}

		public int Rows => R2 - R1 + 1;
		public int Columns => C2 - C1 + 1;

		public Area Intersect(Area o)
		{
			int r1 = Math.Max(R1, o.R1), r2 = Math.Min(R2, o.R2), c1 = Math.Max(C1, o.C1), c2 = Math.Min(C2, o.C2);
			return r1 > r2 || c1 > c2 ? null : new Area(r1, c1, r2, c2);
		}

		public bool Contains(int row, int col) => row >= R1 && row <= R2 && col >= C1 && col <= C2;

		/// <summary>The area after the sheet's rows or columns were shifted; null when its cells were deleted.</summary>
		public Area Shifted((int From, int Count, int Lo, int Hi, bool Rows) s)
		{
			if (s.Rows ? C1 < s.Lo || C2 > s.Hi : R1 < s.Lo || R2 > s.Hi) return this;
			int start = s.Rows ? R1 : C1, end = s.Rows ? R2 : C2, max = s.Rows ? Worksheet.MaxRows : Worksheet.MaxColumns;
			if (s.Count < 0 && start >= s.From && end < s.From - s.Count) return null;
			if (start >= s.From) start = Math.Max(s.From, start + s.Count);
			if (end >= s.From) end = Math.Min(max, Math.Max(start, end + s.Count));
			return s.Rows ? new Area(start, C1, end, C2) : new Area(R1, start, R2, end);
		}
	}

	public class Worksheet
	{
		internal const int MaxRows = 1048576;
		internal const int MaxColumns = 16384;
		internal const double StandardHeight = 15;
		internal const double StandardWidth = 8.43;

		internal readonly Dictionary<(int, int), Cell> Store = new Dictionary<(int, int), Cell>();
		internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
		internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
		internal readonly Dictionary<int, int> RowOutline = new Dictionary<int, int>();
		/// <summary>The rows (or columns) inserted (Count &gt; 0) or deleted at From, within columns (or rows) Lo..Hi, in order.</summary>
		internal readonly List<(int From, int Count, int Lo, int Hi, bool Rows)> Shifts = new List<(int, int, int, int, bool)>();

		internal Worksheet(Workbook workbook, string name)
		{
			Workbook = workbook;
			Name = name;
			Names = new Names(this);
			ListObjects = new ListObjects(this);
			Outline = new Outline();
		}

		internal Workbook Workbook { get; }

		internal Range SelectedRange { get; set; }

		public string Name { get; set; }

		/// <summary>The workbook that holds the sheet.</summary>
		public dynamic Parent => Workbook;

		public Application Application => Workbook.Application;

		public int Index => Workbook.Sheets.IndexOf(this);

		public Range Cells => new Range(this, new Area(1, 1, MaxRows, MaxColumns));

		public Range Rows => new Range(this, new[] { new Area(1, 1, MaxRows, MaxColumns) }, RangeKind.Rows);

		public Range Columns => new Range(this, new[] { new Area(1, 1, MaxRows, MaxColumns) }, RangeKind.Columns);

		public Range UsedRange
		{
			get
			{
				var used = Store.Where(p => !p.Value.IsEmpty).Select(p => p.Key).ToList();
				if (used.Count == 0) return CellAt(1, 1);
				return new Range(this, new Area(used.Min(k => k.Item1), used.Min(k => k.Item2), used.Max(k => k.Item1), used.Max(k => k.Item2)));
			}
		}

		/// <summary>Range[Cell1, Cell2]: by address, or the block between two ranges.</summary>
		public RangeIndexer Range => new RangeIndexer(() => this);

		public Names Names { get; }

		public ListObjects ListObjects { get; }

		public Outline Outline { get; }

		public void Activate()
		{
			Workbook.Activate();
			var previous = Workbook.ActiveSheet;
			if (previous == this) return;
			if (previous != null) Application.OnSheetDeactivate(previous);
			Workbook.ActiveSheet = this;
			Application.OnSheetActivate(this);
		}

		/// <summary>
		/// Replace is ignored, while Excel with Replace false adds the sheet to the current
		/// selection.
		/// </summary>
		public void Select(object Replace = null) => Activate();

		/// <summary>
		/// The sheet is removed with no check, while Excel refuses to delete a workbook's last
		/// visible sheet and asks first unless DisplayAlerts is off.
		/// </summary>
		public void Delete() => Workbook.Sheets.Remove(this);

		/// <summary>One cell; a position off the sheet is refused, as Excel does.</summary>
		internal Range CellAt(int row, int col)
		{
			if (row < 1 || col < 1 || row > MaxRows || col > MaxColumns)
				throw new System.Runtime.InteropServices.COMException("The cell lies outside the sheet.");
			return new Range(this, new Area(row, col, row, col));
		}

		internal Cell GetCell(int row, int col, bool create)
		{
			if (Store.TryGetValue((row, col), out var cell) || !create) return cell;
			return Store[(row, col)] = new Cell();
		}

		internal int LastUsedRow => Store.Count == 0 ? 1 : Store.Keys.Max(k => k.Item1);

		internal int LastUsedColumn => Store.Count == 0 ? 1 : Store.Keys.Max(k => k.Item2);

		/// <summary>Moves the cells of columns c1..c2 at and below the row down (count &gt; 0) or up.</summary>
		internal void ShiftRows(int row, int count, int c1, int c2)
		{
			bool wholeRows = c1 == 1 && c2 == MaxColumns;
			var moved = Store.Where(p => p.Key.Item1 >= row && p.Key.Item2 >= c1 && p.Key.Item2 <= c2).ToList();
			foreach (var p in moved) Store.Remove(p.Key);
			foreach (var p in moved)
			{
				int newRow = p.Key.Item1 + count;
				if (count < 0 && p.Key.Item1 < row - count) continue;
				Store[(newRow, p.Key.Item2)] = p.Value;
			}
			if (wholeRows)
			{
				ShiftKeys(RowHeights, row, count);
				ShiftKeys(RowOutline, row, count);
			}
			Shifts.Add((row, count, c1, c2, true));
			Names.Shift(Shifts[Shifts.Count - 1]);
		}

		/// <summary>Moves the cells of rows r1..r2 at and right of the column right (count &gt; 0) or left.</summary>
		internal void ShiftColumns(int col, int count, int r1, int r2)
		{
			bool wholeColumns = r1 == 1 && r2 == MaxRows;
			var moved = Store.Where(p => p.Key.Item2 >= col && p.Key.Item1 >= r1 && p.Key.Item1 <= r2).ToList();
			foreach (var p in moved) Store.Remove(p.Key);
			foreach (var p in moved)
			{
				if (count < 0 && p.Key.Item2 < col - count) continue;
				Store[(p.Key.Item1, p.Key.Item2 + count)] = p.Value;
			}
			if (wholeColumns) ShiftKeys(ColumnWidths, col, count);
			Shifts.Add((col, count, r1, r2, false));
			Names.Shift(Shifts[Shifts.Count - 1]);
		}

		private static void ShiftKeys<T>(Dictionary<int, T> map, int from, int count)
		{
			var moved = map.Where(p => p.Key >= from).ToList();
			foreach (var p in moved) map.Remove(p.Key);
			foreach (var p in moved)
				if (count > 0 || p.Key >= from - count) map[p.Key + count] = p.Value;
		}
	}

	public class Names : IEnumerable
	{
		private readonly Worksheet _sheet;
		private readonly List<NameClass> _names = new List<NameClass>();

		internal Names(Worksheet sheet)
		{
			_sheet = sheet;
		}

		public int Count => _names.Count;

		/// <summary>Adds a name for a range (or an address such as "=Sheet1!$A$1"); an existing name is redefined.</summary>
		public Name Add(object Name = null, object RefersTo = null, object Visible = null, params object[] Args)
		{
			var range = RefersTo as Range ?? (RefersTo is string address ? RangeIndexer.Parse(_sheet, address.TrimStart('=')) : null);
			if (range == null) throw new ArgumentException("RefersTo must be a range.");
			var existing = _names.FirstOrDefault(n => n.NameValue == (string)Name);
			if (existing != null) _names.Remove(existing);
			var name = new NameClass(this, (string)Name, range.Worksheet, range.Areas[0]);
			_names.Add(name);
			return name;
		}

		public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
		{
			var name = Index is string key ? _names.FirstOrDefault(n => n.NameValue == key) : Index != null ? _names[Convert.ToInt32(Index) - 1] : null;
			if (name == null) throw new System.Runtime.InteropServices.COMException("The name does not exist.");
			return name;
		}

		internal Name Find(Range range) => _names.FirstOrDefault(n => n.Valid && n.Sheet == range.Worksheet && n.Area.R1 == range.Row && n.Area.C1 == range.Column
			&& n.Area.R2 == range.Areas[0].R2 && n.Area.C2 == range.Areas[0].C2);

		internal void Remove(NameClass name) => _names.Remove(name);

		/// <summary>Keeps names on their cells when rows or columns are inserted or deleted; names whose cells are deleted become invalid.</summary>
		internal void Shift((int From, int Count, int Lo, int Hi, bool Rows) shift)
		{
			foreach (var name in _names.Where(n => n.Valid))
			{
				var area = name.Area.Shifted(shift);
				if (area == null) name.Valid = false;
				else name.Area = area;
			}
		}

		public IEnumerator GetEnumerator() => _names.ToList().GetEnumerator();
	}

	/// <summary>A defined name of a sheet (an interface, as a class may not hold a member of its own name).</summary>
	public interface Name
	{
		string Name { get; }
		bool Visible { get; set; }
		Range RefersToRange { get; }
		object RefersTo { get; }
		void Delete();
	}

	internal class NameClass : Name
	{
		private readonly Names _owner;
		internal Worksheet Sheet;
		internal Area Area;
		internal bool Valid = true;
		internal string NameValue;

		internal NameClass(Names owner, string name, Worksheet sheet, Area area)
		{
			_owner = owner;
			NameValue = name;
			Sheet = sheet;
			Area = area;
		}

		public string Name => NameValue;

		public bool Visible { get; set; } = true;

		/// <summary>The named cells; throws when they were deleted.</summary>
		public Range RefersToRange
		{
			get
			{
				if (!Valid) throw new System.Runtime.InteropServices.COMException("The name refers to deleted cells.");
				return new Range(Sheet, Area);
			}
		}

		/// <summary>The name's formula, "=Sheet1!$A$1"; "=Sheet1!#REF!" once its cells were deleted.</summary>
		public object RefersTo => "=" + (Sheet.Name.All(c => char.IsLetterOrDigit(c) || c == '_') ? Sheet.Name : "'" + Sheet.Name.Replace("'", "''") + "'")
			+ "!" + (Valid ? new Range(Sheet, Area).get_Address() : "#REF!");

		public void Delete() => _owner.Remove(this);
	}

	public class ListObjects : IEnumerable
	{
		private readonly Worksheet _sheet;
		private readonly List<ListObject> _lists = new List<ListObject>();

		internal ListObjects(Worksheet sheet)
		{
			_sheet = sheet;
		}

		public int Count => _lists.Count;

		/// <summary>
		/// An unknown table name gives null in this stub, unlike Excel, which throws.
		/// </summary>
		public ListObject this[object Index] => Index is string name ? _lists.FirstOrDefault(l => l.Name == name) : _lists[Convert.ToInt32(Index) - 1];

		/// <summary>Makes a table of the range.</summary>
		public ListObject AddEx(XlListObjectSourceType SourceType = XlListObjectSourceType.xlSrcRange, object Source = null, object LinkSource = null,
			XlYesNoGuess XlListObjectHasHeaders = XlYesNoGuess.xlGuess, object Destination = null, object TableStyleName = null)
		{
			// Only Source is used: no header row, style or other argument is applied, where Excel
			// sets up headers and a default table style.
			var range = Source as Range ?? throw new ArgumentException("Source must be a range.");
			var list = new ListObject(this, range) { Name = "Table" + (_lists.Count + 1) };
			_lists.Add(list);
			return list;
		}

		internal void Remove(ListObject list) => _lists.Remove(list);

		public IEnumerator GetEnumerator() => _lists.ToList().GetEnumerator();
	}

	public class ListObject
	{
		private readonly ListObjects _owner;

		internal ListObject(ListObjects owner, Range range)
		{
			_owner = owner;
			Range = range;
		}

		public string Name { get; set; }

		public Range Range { get; }

		public void Delete() => _owner.Remove(this);
	}

	/// <summary>The row outline of a sheet; the rows keep their levels (Range.OutlineLevel, Group, ClearOutline).</summary>
	public class Outline
	{
		/// <summary>
		/// Has none of Excel's Outline members, such as ShowLevels or SummaryRow.
		/// </summary>
		internal Outline()
		{
		}
	}

	public class Validation
	{
		private readonly Range _range;

		internal Validation(Range range)
		{
			_range = range;
		}

		public object Type => _range.GetFormat("Validation.Type");

		public void Add(XlDVType Type, object AlertStyle = null, object Operator = null, object Formula1 = null, object Formula2 = null)
		{
			// Operator and Formula2 are ignored, and adding over an existing rule replaces it,
			// while Excel throws when the cells already have validation.
			_range.SetFormat("Validation.Type", Type);
			_range.SetFormat("Validation.AlertStyle", AlertStyle is System.Reflection.Missing ? null : AlertStyle);
			_range.SetFormat("Validation.Formula1", Formula1 is System.Reflection.Missing ? null : Formula1);
		}

		public void Delete()
		{
			_range.SetFormat("Validation.Type", null);
			_range.SetFormat("Validation.AlertStyle", null);
			_range.SetFormat("Validation.Formula1", null);
		}
	}

	/// <summary>A chart series; its formula is kept as written.</summary>
	public class Series
	{
		public string Formula { get; set; }
	}
}
