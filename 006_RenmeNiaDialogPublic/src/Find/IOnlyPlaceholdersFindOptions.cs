using RenmeNia.ApplicationFramework.Find;

namespace RenmeNia.Dialog.Public.Find
{
	/// <summary>
	/// Suchoptionen, bei denen nur die Platzhalter der Suche ermittelt werden.
	/// </summary>
	public interface IOnlyPlaceholdersFindOptions : IFindOptions
	{
	}
}
