// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class ADTranslationAbleHelper
	{
		/// <summary>The translated texts of the elements (no translations are held: the elements' own texts).</summary>
		public static ARG_TextTrans GetTranslations(SrvContext context, List<ELUUIDAble> elements, List<ADTranslationAble> languages, bool withTexts, bool withNames) =>
			ADModelTranslationHelper.GetTextTranslations(context, languages, elements);
	}
}
