using RenmeNia.ApplicationFramework.Find;

namespace RenmeNia.Dialog.Public.Find
{
	/// <summary>
	/// Suchoptionen für den <see cref="FindParameterUsePlaceholders"/>-Parameter.
	/// </summary>
	public class UsePlaceholdersSearchOptions : SearchOptions, IUsePlaceholdersFindOptions
	{
		/// <summary>
		/// Erstellt eine neue Instanz von <see cref="UsePlaceholdersSearchOptions"/>.
		/// </summary>
		public UsePlaceholdersSearchOptions(ScriptSearchOptionsUsePlaceholders scriptSearchOptions, FindParameterUsePlaceholders findParameterOptions)
			: base(scriptSearchOptions, findParameterOptions)
		{
		}
	}
}
