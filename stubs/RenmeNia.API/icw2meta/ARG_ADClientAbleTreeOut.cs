// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.client;

namespace RenmeNia.API.icw2meta
{
	public class ARG_ADClientAbleTreeOut
	{
		public IClientTreeNode<ARG_ADClientAbleItemOut> Tree { get; set; }
	}
}
