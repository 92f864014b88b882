using RenmeNia.ApplicationFramework.Find;

namespace RenmeNia.Dialog.Public.Find
{
	/// <summary>
	/// Suchoptionen, bei denen die Platzhalter der Suche mit Werten belegt werden.
	/// </summary>
	public interface IUsePlaceholdersFindOptions : IFindOptions
	{
	}
}
