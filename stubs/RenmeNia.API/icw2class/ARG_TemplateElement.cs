// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2class
{
	public class ARG_TemplateElement
	{
		public CLTemplateAbleElement OhTmpl { get; set; }
		public string StrName { get; set; }
	}
}
