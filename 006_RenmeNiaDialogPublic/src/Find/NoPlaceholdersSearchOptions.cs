using RenmeNia.ApplicationFramework.Find;

namespace RenmeNia.Dialog.Public.Find
{
	/// <summary>
	/// Suchoptionen für den <see cref="FindParameterNoPlaceholders"/>-Parameter.
	/// </summary>
	public class NoPlaceholdersSearchOptions : SearchOptions
	{
		/// <summary>
		/// Erstellt eine neue Instanz von <see cref="NoPlaceholdersSearchOptions"/>.
		/// </summary>
		public NoPlaceholdersSearchOptions(ScriptSearchOptionsNoPlaceholders scriptSearchOptions, FindParameterNoPlaceholders findParameterOptions)
			: base(scriptSearchOptions, findParameterOptions)
		{
		}
	}
}
