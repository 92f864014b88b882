// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2model
{
	public class MERequirement : MEModelElement
	{
		/// <summary>The attributes as stored; the hierarchy index is computed from the requirement's place among its owners' requirements ("2.1": the first in the second).</summary>
		public override string GetValue(K_VATTR attr) => attr == K_VATTR.MERequirement_ReqIndexHierarchy ? Index : base.GetValue(attr);

		private string Index
		{
			get
			{
				var position = (OwnerElement?.GetOwnedElement<MERequirement>().IndexOf(this) ?? 0) + 1;
				return OwnerElement is MERequirement owner ? owner.Index + "." + position : position.ToString();
			}
		}
	}
}
