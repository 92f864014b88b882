// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ADUsrRole : ADM2AttrModifyAble
	{
		/// <summary>The operation modes the role gives a log-in.</summary>
		public K_OPERATIONMODE OperationMode { get; set; }
	}
}
