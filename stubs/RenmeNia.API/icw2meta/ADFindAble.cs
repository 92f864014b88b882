// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ADFindAble : ADTranslationAble
	{
		/// <summary>The name the element is shown with in the find dialog.</summary>
		public string FindDlgName => DisplayName;
	}
}
