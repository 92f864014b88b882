namespace SOLNONEX.Office.Shared.Controls.Synchronization{
	/// <summary>
	/// An element stored in the document's XML and the parent it hangs under.
	/// </summary>
	public class XMLRequirementSorter {
		public XMLRequirementSorter(string uuid, string parentUuid) {
			UUID = uuid;
			ParentUUID = parentUuid;
		}

		public string UUID { get; private set; }
		public string ParentUUID { get; private set; }
	}
}
