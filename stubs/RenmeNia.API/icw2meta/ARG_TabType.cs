// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_TabType
	{
		public K_VATTR KVAttr { get; set; }
		public System.Type KVOcl { get; set; }
	}
}
