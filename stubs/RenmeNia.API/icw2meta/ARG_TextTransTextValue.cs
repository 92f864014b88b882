// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_TextTransTextValue
	{
		public bool IsTranslation { get; set; }
		public MMTextValue OhValue { get; set; }
		public string StrValue { get; set; }
		public ARG_M2LocaleDetails ValLang { get; set; }
		public ARG_TextTransText ValText { get; set; }
	}
}
