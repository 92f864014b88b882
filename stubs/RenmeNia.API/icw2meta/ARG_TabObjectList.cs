// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_TabObjectList
	{
		public ARG_TabObjectList(List<ELElement> objects) { SeqObject = objects; }

		public List<ELElement> SeqObject { get; }
	}
}
