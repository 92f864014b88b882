using System.Windows.Documents;

namespace RenmeNia.Windows.Controls.RichText {
	/// <summary>
	/// Hält die Informationen über die aktuelle Tabelle, die sich unter der Caret-Position befindet.
	/// </summary>
	public class TableInfo {
		#region Properties

		#region Caret
		/// <summary>
		/// Ermittelt, ob sich die Caret-Position in einer Tabelle befindet.
		/// </summary>
		public bool IsCaretInTable { get; internal set; }
		#endregion

		#region Selection
		/// <summary>
		/// Ermittelt, ob sich (mindestens) ein Ende der aktuellen Textmarkierung in einer Tabelle befindet.
		/// </summary>
		public bool IsSelectionInTable { get { return this.RowIndex1 != -1 && this.RowIndex2 != -1; } }
		#endregion

		#region Table Header
		/// <summary>
		/// Ermittelt, ob sich die Caret-Position in einer Tabellen-Kopfzeile befindet.
		/// </summary>
		public bool CanToggleHeader { get; internal set; }
		/// <summary>
		/// Ermittelt, ob bei der aktuellen Tabelle eine Kopfzeile existiert.
		/// </summary>
		public bool HasHeader { get; internal set; }
		/// <summary>
		/// Ermittelt, ob sich die Caret-Position in einer Tabellen-Kopfzeile befindet.
		/// Da jede Zelle die gleiche Anzahl Zeilen hat, kann einfach mit der 1. Zelle verglichen werden.
		/// </summary>
		public bool IsCaretInHeader { get; internal set; }
		/// <summary>
		/// Ermittelt, ob sich (mindestens) ein Ende der aktuellen Textmarkierung in einer Tabellen-Kopfzeile befindet. 
		/// Da jede Zelle die gleiche Anzahl Zeilen hat, kann einfach mit der 1. Zelle verglichen werden.
		/// </summary>
		public bool IsSelectionInHeader { get { return this.HasHeader && (this.RowIndex1 == 0 || this.RowIndex2 == 0); } }
		#endregion

		#region First

		/// <summary>
		/// Zeile, von der aus die Markierung erfolgt ist.
		/// </summary>
		public TableRow Row1 { get; internal set; }
		/// <summary>
		/// Zeile, bis zu der die Markierung erfolgt ist.
		/// </summary>
		public TableRow Row2 { get; internal set; }

		/// <summary>
		/// Zeilennummer, von der aus die Markierung erfolgt ist.
		/// </summary>
		public int RowIndex1 { get; internal set; }
		/// <summary>
		/// Zeilennummer, bis zu der die Markierung erfolgt ist.
		/// </summary>
		public int RowIndex2 { get; internal set; }

		/// <summary>
		/// Spaltennummer, von der aus die Markierung erfolgt ist.
		/// </summary>
		public int ColIndex1 { get; internal set; }
		/// <summary>
		/// Spaltennummer, bis zu der die Markierung erfolgt ist.
		/// </summary>
		public int ColIndex2 { get; internal set; }

		/// <summary>
		/// Minus one marks "not in a table"; IsSelectionInTable is true only when both row indexes
		/// have been set to 0 or more.
		/// </summary>
		public TableInfo() {
			this.RowIndex1 = this.RowIndex2 = -1;
			this.ColIndex1 = this.ColIndex2 = -1;
		}
		#endregion

		#endregion
	}
}
