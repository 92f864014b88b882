using System.Collections.Generic;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.Shared.Controls.Synchronization{
	/// <summary>
	/// The host-specific half of the recorder: the Excel and Word add-ins fill these in.
	/// </summary>
	public abstract partial class DocumentStatusRecorder {
		protected Microsoft.Office.Interop.Excel.Worksheet _currentSheet;
		protected Dictionary<string, object> _storedDocumentValues;

		/// <summary>Reads the values the document holds into the elements.</summary>
		public abstract void ScanDocumentForValues();

		protected abstract bool IsValidDocumentState();

		protected abstract bool IsAlternativeModel();

		protected abstract void RefreshData();

		protected abstract IStereotype GetElementStereotype(string uuid);

		protected abstract void AddToVisibleItems(string uuid, bool isRequirement, bool showAll);

		protected abstract ITableElementNode CreateOnlyInDocElementFromXml(string elementUuid, Dictionary<string, string> xmlData);
	}
}
