// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2dg
{
	public class DGCommand : ADM2AttrModifyAble
	{
	

		public K_DOCU_TYPE OutputKind { get; set; }
	}
}
