// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_TabCreateTemplate
	{
		public MMCreateTemplate OhTmpl { get; set; }
	}
}
