// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class MMText : MM2TypedElement
	{
		public K_CONTASGN AsgnKind { get; set; }
		public bool IsFlowDocument { get; set; }
	}
}
