// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ADTranslationAble : ADHistoryAble
	{
		public MM2Locale Locale { get; set; }
	}
}
