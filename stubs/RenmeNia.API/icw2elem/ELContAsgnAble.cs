// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2elem
{
	public class ELContAsgnAble : ELNamedElement
	{
	

		public ELContAsgnAble Owner => OwnerElement as ELContAsgnAble;

		/// <summary>Moves the element to another owner.</summary>
		public void MoveTo(ELElement newOwner)
		{
			Context.Add(this, newOwner);
			Touch();
		}
	}
}
