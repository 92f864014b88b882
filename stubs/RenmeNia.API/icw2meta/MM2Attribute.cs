// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class MM2Attribute : MM2TypedElement
	{
		public bool IsSortAbleInModifyByM2AttrManyRelationshipsDialog { get; set; }
	}
}
