// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2meta
{
	public class ARG_IRefViewSpecification
	{
		public int Kind { get; set; }
		public int Mode { get; set; }
		public string Patt { get; set; }
		public ARG_IRefRestriction ValRestrictIn { get; set; }
		public ARG_IRefRestriction ValRestrictOut { get; set; }
		public K_VW2 What { get; set; }
	}
}
