// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_TypeElement
	{
		public ELType OhType { get; set; }
		public string StrName { get; set; }
		public ARG_TypeNamespace ValNamespace { get; set; }
		public ARG_TypeStereotype ValStereo { get; set; }
	}
}
