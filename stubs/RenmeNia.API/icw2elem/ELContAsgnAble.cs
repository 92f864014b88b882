// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2elem
{
	public class ELContAsgnAble : ELNamedElement
	{
		public ELContainerAble Owner => OwnerElement as ELContainerAble;

		/// <summary>Moves the element to another owner.</summary>
		public void MoveTo(ELElement newOwner)
		{
			Context.Add(this, newOwner);
			Touch();
		}
	}
}
