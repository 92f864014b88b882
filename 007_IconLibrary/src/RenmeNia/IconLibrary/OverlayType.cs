namespace RenmeNia.IconLibrary
{
	/// <summary>
	/// Overlay badges drawn over an icon; the member name, lower case, is the name of the PNG in the folder "overlays".
	/// </summary>
	public enum OverlayType
	{
		None,
		Reference,
		CallMultiple,
		CallService,
		OwnLocked,
		OtherLocked,
		AccessConflict,
		HasNoAccess,
		Delete,
		Backup,
		ReadOnly,
		Pending
	}
}
