using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;

using RenmeNia.Util.Document;
using RenmeNia.Util.FontColorHelper;
using RenmeNia.Util.Public;

namespace RenmeNia.Windows.Controls.RichText
{
	/// <summary>
	/// The full rich text editor: formatting commands through RichTextCommandDispatcher, format
	/// painter, hyperlinks and images through HyperlinkService, tables, and the shared context menu.
	/// </summary>
	public class ExtRichText : IntelliRichTextBox
	{
		public enum TableAction
		{
			InsertRowAbove,
			InsertRowBelow,
			InsertColumnLeft,
			InsertColumnRight,
			DeleteRow,
			DeleteColumn
		}

		private readonly ExtRichTextOptions _options;
		private readonly FormatState _formatState = new FormatState();
		private readonly TableColumnCfgInfos _tableColumnCfg = new TableColumnCfgInfos();

		public ExtRichText(ExtRichTextOptions options, string defText, string cultureName)
			: this(options, defText, false, null, cultureName)
		{
		}

		/// <param name="fontString">Default font as "Family-Size-Style", e.g. "Arial-10-bold"; null gives the default font.</param>
		public ExtRichText(ExtRichTextOptions options, string defText, bool isFontLocked, string fontString, string cultureName)
		{
			_options = options;
			IsFontLocked = isFontLocked;
			FontInfo = InoFontConverter.ConvertFont(fontString);
			FontFamily = FontInfo.FFamily;
			FontSize = FontInfo.FSize;
			if (!string.IsNullOrEmpty(cultureName))
				Language = XmlLanguage.GetLanguage(cultureName);

			HyperlinkService = new HyperlinkService(this);
			FmtPainter = new FormatPainterData(() => Cursor = Cursors.Pen, () => Cursor = null);

			CommandManager.AddCanExecuteHandler(this, OnCanExecuteCommand);
			CommandManager.AddExecutedHandler(this, OnExecutedCommand);
			CommandManager.AddPreviewExecutedHandler(this, OnPreviewExecutedUndoRedo);
			SelectionChanged += OnSelectionChanged;

			if ((options & ExtRichTextOptions.NoContextMenu) == 0)
			{
				ContextMenu = RichTextContextMenu.Instance;
				ContextMenuOpening += OnContextMenuOpening;
			}

			SetText(defText ?? string.Empty);
			IsChanged = false;
		}

		#region Properties

		public bool IsFontLocked { get; private set; }

		/// <summary>
		/// The default font that the "apply default font" commands set.
		/// </summary>
		public InoFont FontInfo { get; private set; }

		internal HyperlinkService HyperlinkService { get; private set; }

		internal FormatPainterData FmtPainter { get; private set; }

		/// <summary>
		/// Formatting at the selection, read again after each selection or text change.
		/// </summary>
		internal FormatState FormatState
		{
			get
			{
				_formatState.Update(this);
				return _formatState;
			}
		}

		/// <summary>
		/// The selection as it was before a font preview started; null while no preview runs.
		/// </summary>
		internal MemoryStream PreviewStream { get; set; }

		internal bool IsPreviewModeActive
		{
			get { return PreviewStream != null; }
		}

		public TableInfo TableInformation
		{
			get { return GetTableInfo(); }
		}

		#endregion

		/// <summary>
		/// Releases the handlers and services; the editor is not used afterwards.
		/// </summary>
		public virtual void Free()
		{
			CommandManager.RemoveCanExecuteHandler(this, OnCanExecuteCommand);
			CommandManager.RemoveExecutedHandler(this, OnExecutedCommand);
			CommandManager.RemovePreviewExecutedHandler(this, OnPreviewExecutedUndoRedo);
			SelectionChanged -= OnSelectionChanged;
			ContextMenuOpening -= OnContextMenuOpening;
			ContextMenu = null;
			if (HyperlinkService != null)
			{
				HyperlinkService.Free();
				HyperlinkService = null;
			}
		}

		#region Commands and events

		private void OnCanExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			if (e.Command is ExtCommand && HyperlinkService != null && RichTextCommandDispatcher.CanExeCmd(this, sender, e))
				e.Handled = true;
		}

		private void OnExecutedCommand(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Command is ExtCommand && HyperlinkService != null && RichTextCommandDispatcher.ExecuteCmd(this, sender, e))
			{
				e.Handled = true;
				_formatState.SetInvalid();
			}
		}

		/// <summary>
		/// Column widths are not in the text undo stack: inside a table whose widths were changed by
		/// ModifyTable, Undo and Redo apply to the widths first.
		/// </summary>
		private void OnPreviewExecutedUndoRedo(object sender, ExecutedRoutedEventArgs e)
		{
			bool isUndo = e.Command == ApplicationCommands.Undo;
			if (!isUndo && e.Command != ApplicationCommands.Redo)
				return;
			Table tbl = GetTable(GetCell(CaretPosition));
			if (tbl == null)
				return;
			var before = tbl.Columns.Select(c => c.Width).ToList();
			if (isUndo)
				_tableColumnCfg.Undo(tbl);
			else
				_tableColumnCfg.Redo(tbl);
			if (!before.SequenceEqual(tbl.Columns.Select(c => c.Width)))
			{
				IsChanged = true;
				e.Handled = true;
			}
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			_formatState.SetInvalid();
			base.OnTextChanged(e);
		}

		private void OnSelectionChanged(object sender, RoutedEventArgs e)
		{
			_formatState.SetInvalid();
		}

		/// <summary>
		/// With the format painter active, the format it took is applied to the text the user has
		/// just selected; an unpinned painter then ends.
		/// </summary>
		protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseLeftButtonUp(e);
			if (!FmtPainter.IsActive || FmtPainter.Format == null || Selection.IsEmpty || IsReadOnly)
				return;
			BeginChange();
			try
			{
				FmtPainter.Format.ApplyCharacterFormat(this);
				FmtPainter.Format.ApplyParagraphFormat(this);
			}
			finally
			{
				EndChange();
			}
			if (!FmtPainter.Pinned)
				FmtPainter.Deactivate(this);
		}

		private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			RichTextContextMenu.Instance.SetOpenSpecButtonVisibility((_options & ExtRichTextOptions.OpenSpec) != 0);
		}

		#endregion

		#region Tables

		private static TableCell GetCell(TextPointer pos)
		{
			DependencyObject o = pos?.Parent;
			while (o is TextElement && !(o is TableCell))
				o = ((TextElement)o).Parent;
			return o as TableCell;
		}

		private static Table GetTable(TableCell cell)
		{
			return cell?.Parent is TableRow row && row.Parent is TableRowGroup grp ? grp.Parent as Table : null;
		}

		/// <summary>
		/// Where the caret and the two ends of the selection lie in tables.
		/// </summary>
		public TableInfo GetTableInfo()
		{
			var info = new TableInfo();
			TableCell caretCell = GetCell(CaretPosition);
			Table tbl = GetTable(caretCell);
			if (tbl != null)
			{
				info.IsCaretInTable = true;
				info.HasHeader = tbl.IsHeader();
				try
				{
					info.CanToggleHeader = tbl.CanToggleHeader();
				}
				catch (ArgumentOutOfRangeException)
				{
					info.CanToggleHeader = false;
				}
				info.IsCaretInHeader = info.HasHeader && tbl.RowGroups[0].Rows.Contains(caretCell.GetTableRow());
			}
			TableCell cell1 = GetCell(Selection.Start);
			Table tbl1 = GetTable(cell1);
			if (tbl1 != null)
			{
				info.Row1 = cell1.GetTableRow();
				info.RowIndex1 = tbl1.GetRowIndex(info.Row1);
				info.ColIndex1 = tbl1.GetColumnIndex(cell1);
			}
			TableCell cell2 = GetCell(Selection.End);
			Table tbl2 = GetTable(cell2);
			if (tbl2 != null)
			{
				info.Row2 = cell2.GetTableRow();
				info.RowIndex2 = tbl2.GetRowIndex(info.Row2);
				info.ColIndex2 = tbl2.GetColumnIndex(cell2);
			}
			return info;
		}

		/// <summary>
		/// Asks for the size of a new table and inserts it after the paragraph at the caret.
		/// </summary>
		public void CreateTable()
		{
			int rowCnt = 3;
			int colCnt = 3;
			bool isHeader = false;
			if (!TableCreateDialog.Open(ref rowCnt, ref colCnt, ref isHeader) || rowCnt < 1 || colCnt < 1)
				return;

			var tbl = new Table { CellSpacing = 0 };
			for (int i = 0; i < colCnt; i++)
				tbl.Columns.Add(new TableColumn());
			var group = new TableRowGroup();
			for (int i = 0; i < rowCnt; i++)
				group.Rows.Add(TableUtils.CreateRow(colCnt));
			tbl.RowGroups.Add(group);
			// A header needs a body row beneath it.
			if (isHeader && rowCnt > 1)
				tbl.ToggleHeader();
			tbl.ApplyLayout();

			BeginChange();
			try
			{
				Paragraph para = CaretPosition.Paragraph;
				if (para != null)
					para.SiblingBlocks.InsertAfter(para, tbl);
				else
					Document.Blocks.Add(tbl);
				CaretPosition = tbl.RowGroups[0].Rows[0].Cells[0].ContentStart;
			}
			finally
			{
				EndChange();
			}
		}

		/// <summary>
		/// Inserts or deletes the row or column at the caret. A table left without rows or cells is
		/// removed.
		/// </summary>
		public void ExecuteTableAction(TableAction action)
		{
			TableCell cell = GetCell(CaretPosition);
			Table tbl = GetTable(cell);
			if (tbl == null)
				return;
			TableRow row = cell.GetTableRow();
			var group = (TableRowGroup)row.Parent;
			int cellIndex = row.Cells.IndexOf(cell);

			BeginChange();
			try
			{
				switch (action)
				{
					case TableAction.InsertRowAbove:
					case TableAction.InsertRowBelow:
						{
							int colCnt = row.Cells.Sum(c => c.ColumnSpan);
							int rowIndex = group.Rows.IndexOf(row);
							group.Rows.Insert(action == TableAction.InsertRowAbove ? rowIndex : rowIndex + 1, TableUtils.CreateRow(colCnt));
							break;
						}
					case TableAction.InsertColumnLeft:
					case TableAction.InsertColumnRight:
						{
							int at = action == TableAction.InsertColumnLeft ? cellIndex : cellIndex + 1;
							foreach (TableRow r in AllRows(tbl))
								r.Cells.Insert(Math.Min(at, r.Cells.Count), TableUtils.CreateCell());
							var column = new TableColumn();
							if (cellIndex < tbl.Columns.Count)
								column.Width = tbl.Columns[cellIndex].Width;
							tbl.Columns.Insert(Math.Min(at, tbl.Columns.Count), column);
							break;
						}
					case TableAction.DeleteRow:
						group.Rows.Remove(row);
						if (group.Rows.Count == 0)
							tbl.RowGroups.Remove(group);
						break;
					case TableAction.DeleteColumn:
						foreach (TableRow r in AllRows(tbl))
						{
							if (cellIndex < r.Cells.Count)
								r.Cells.RemoveAt(cellIndex);
						}
						if (cellIndex < tbl.Columns.Count)
							tbl.Columns.RemoveAt(cellIndex);
						break;
				}
				if (!AllRows(tbl).Any(r => r.Cells.Count > 0))
					tbl.SiblingBlocks.Remove(tbl);
				else
					tbl.ApplyLayout();
			}
			finally
			{
				EndChange();
			}
			IsChanged = true;
		}

		private static List<TableRow> AllRows(Table tbl)
		{
			return tbl.RowGroups.SelectMany(g => g.Rows).ToList();
		}

		/// <summary>
		/// Lets the user edit the column widths of the table at the caret; the change can be undone.
		/// </summary>
		public void ModifyTable()
		{
			Table tbl = GetTable(GetCell(CaretPosition));
			if (tbl == null || tbl.Columns.Count == 0)
				return;
			var items = new List<ColumnWidthData>();
			for (int i = 0; i < tbl.Columns.Count; i++)
				items.Add(new ColumnWidthData(tbl, i));
			if (!TableModifyDialog.Open(tbl, items))
				return;
			TableColumnConfiguration cfg = _tableColumnCfg.AddAction(tbl);
			for (int i = 0; i < items.Count; i++)
				tbl.Columns[i].Width = items[i].GetGridLength(items);
			cfg.SetPostAction(tbl);
			IsChanged = true;
		}

		public void ToggleTableHeader()
		{
			Table tbl = GetTable(GetCell(CaretPosition));
			if (tbl == null)
				return;
			BeginChange();
			try
			{
				tbl.ToggleHeader();
			}
			finally
			{
				EndChange();
			}
			IsChanged = true;
		}

		#endregion
	}
}
