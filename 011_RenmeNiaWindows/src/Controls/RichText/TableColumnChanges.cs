/*
 * Keeps undo and redo lists of column-width snapshots for each table. AddAction records the
 * current widths and adds them to the table's undo list. Undo applies the saved pre-change widths
 * and moves the entry to the redo list, and Redo applies the post-change widths and moves it back.
 * If the column count no longer matches, the whole history for that table is discarded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace RenmeNia.Windows.Controls.RichText {
	/// <summary>
	/// Hält die Änderungen der Spaltenbreiten in einem Document.
	/// </summary>
	internal class TableColumnCfgInfos {
		/// <summary>
		/// PreAction -> PostAction
		/// </summary>
		internal TableColumnConfiguration AddAction(Table tbl) {
			// The widths are captured now, before the change. The caller must call SetPostAction
			// on the returned object once the change is made, or Redo will find an empty post list
			// that fails the count check.
			var cfg = new TableColumnConfiguration(tbl);
			AddToDictionary(this.UndoStack, tbl, cfg);
			return cfg;
		}
		internal void Undo(Table tbl) {
			if (this.UndoStack.ContainsKey(tbl) && this.UndoStack[tbl].Count > 0) {
				// Last() is the newest entry, because AddToDictionary appends.
				var cfg = this.UndoStack[tbl].Last();
				if (cfg.Apply(tbl, true)) {
					this.UndoStack[tbl].Remove(cfg);
					AddToDictionary(this.RedoStack, tbl, cfg);
				} else {
					// Example: a snapshot holds 3 widths but the table now has 4 columns. Apply
					// returns false and both lists for this table are removed.
					this.Remove(tbl);
				}
			}
		}
		internal void Redo(Table tbl) {
			if (this.RedoStack.ContainsKey(tbl) && this.RedoStack[tbl].Count > 0) {
				var cfg = this.RedoStack[tbl].Last();
				if (cfg.Apply(tbl, false)) {
					this.RedoStack[tbl].Remove(cfg);
					AddToDictionary(this.UndoStack, tbl, cfg);
				} else {
					this.Remove(tbl);
				}
			}
		}

		/// <summary>
		/// Creates the list the first time a table is added.
		/// </summary>
		private void AddToDictionary(Dictionary<Table, List<TableColumnConfiguration>> dict, Table tbl, TableColumnConfiguration cfg) {
			if (dict.ContainsKey(tbl)) {
				dict[tbl].Add(cfg);
			} else {
				dict.Add(tbl, new List<TableColumnConfiguration>() { cfg });
			}
		}
		private void Remove(Table tbl) {
			this.UndoStack.Remove(tbl);
			this.RedoStack.Remove(tbl);
		}
		/// <summary>
		/// Keyed by the Table object itself, one list per table.
		/// </summary>
		private readonly Dictionary<Table, List<TableColumnConfiguration>> UndoStack = new Dictionary<Table, List<TableColumnConfiguration>>();
		private readonly Dictionary<Table, List<TableColumnConfiguration>> RedoStack = new Dictionary<Table, List<TableColumnConfiguration>>();
	}

	/// <summary>
	/// Hält die Spaltenbreiten einer Tabelle vor oder nach der Änderung
	/// </summary>
	internal class TableColumnConfiguration {
		private List<GridLength> PreAction = new List<GridLength>();
		private List<GridLength> PostAction = new List<GridLength>();

		internal TableColumnConfiguration(Table tbl) {
			foreach (var column in tbl.Columns) {
				this.PreAction.Add(column.Width);
			}
		}

		/// <summary>
		/// This appends, so call it only once per configuration. A second call doubles the list and
		/// makes Apply(tbl, false) fail the count check.
		/// </summary>
		internal void SetPostAction(Table tbl) {
			foreach (var column in tbl.Columns) {
				this.PostAction.Add(column.Width);
			}
		}

		internal bool Apply(Table tbl, bool isPreAction) {
			var list = isPreAction ? this.PreAction : this.PostAction;
			// Widths are restored by column position, and only when the counts match.
			if (tbl.Columns.Count == list.Count) {
				for (int i = 0; i < tbl.Columns.Count; i++) {
					tbl.Columns[i].Width = list[i];
				}
				return true;
			}
			return false;
		}
	}
}
