// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class MM2TypedElement : ADM2AttrModifyAble
	{
		/// <summary>The attribute the element stands for.</summary>
		public K_VATTR Vattr { get; set; }
	}
}
