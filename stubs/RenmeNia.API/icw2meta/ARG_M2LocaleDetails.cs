// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_M2LocaleDetails
	{
		public string Bitmap { get; set; }
		public string Code { get; set; }
		public bool IsModelLocale { get; set; }
		public K_LOCALE KLocale { get; set; }
		public string Name { get; set; }
		public MM2Locale OhLocale { get; set; }
		public ADM2AttrModifyAble OhTrans { get; set; }

		public K_LOCALE LocaleCode { get; set; }
		public ADModelTranslation OhLang { get; set; }
	}
}
