using RenmeNia.ApplicationFramework.Find;

namespace RenmeNia.Dialog.Public.Find
{
	/// <summary>
	/// Suchoptionen für den <see cref="FindParameterOnlyPlaceholders"/>-Parameter.
	/// </summary>
	public class OnlyPlaceholdersSearchOptions : SearchOptions, IOnlyPlaceholdersFindOptions
	{
		/// <summary>
		/// Erstellt eine neue Instanz von <see cref="OnlyPlaceholdersSearchOptions"/>.
		/// </summary>
		public OnlyPlaceholdersSearchOptions(ScriptSearchOptionsOnlyPlaceholders scriptSearchOptions, FindParameterOnlyPlaceholders findParameterOptions)
			: base(scriptSearchOptions, findParameterOptions)
		{
		}
	}
}
