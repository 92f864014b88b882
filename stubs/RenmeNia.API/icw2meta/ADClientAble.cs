// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ADClientAble : ELContainerAble
	{
		public ElementUrl CreateUrlHelper(bool withModel) => new ElementUrl(this, withModel);
	}
}
