using RenmeNia.ApplicationFramework.Find;

namespace RenmeNia.Dialog.Public.Find
{
	/// <summary>
	/// Suchoptionen für den <see cref="FindParameterOnlyPlaceholdersExtended"/>-Parameter.
	/// </summary>
	public class OnlyPlaceholdersSearchOptionsExtended : SearchOptions, IOnlyPlaceholdersFindOptions
	{
		/// <summary>
		/// Erstellt eine neue Instanz von <see cref="OnlyPlaceholdersSearchOptionsExtended"/>.
		/// </summary>
		public OnlyPlaceholdersSearchOptionsExtended(ScriptSearchOptionsOnlyPlaceholders scriptSearchOptions, FindParameterOnlyPlaceholdersExtended findParameterOptions)
			: base(scriptSearchOptions, findParameterOptions)
		{
		}
	}


}
