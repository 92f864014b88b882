using System;
using System.Collections.Generic;
using SOLNONEX.Office.Shared.Enums;

namespace SOLNONEX.Office.Shared.Controls.Synchronization{
	/// <summary>
	/// The repository values and statuses of one element as last seen, stored in the document.
	/// </summary>
	[Serializable]
	public class SerializableSecondLayerElement {
		public SerializableSecondLayerElement(Dictionary<string, string> cells, SyncronizationStatus lastStatus, string infoModify) {
			Cells = cells;
			LastStatus = lastStatus;
			InfoModify = infoModify;
		}

		public Dictionary<string, string> Cells { get; set; }
		public SyncronizationStatus LastStatus { get; set; }
		public SyncronizationStatus RootStatus { get; set; }
		public string InfoModify { get; set; }
	}
}
