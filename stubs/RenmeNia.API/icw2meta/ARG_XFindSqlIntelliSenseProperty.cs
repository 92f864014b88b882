// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_XFindSqlIntelliSenseProperty : ARG_XFindSqlIntelliSenseElement
	{
		public K_TYPE KType { get; set; }
		public List<ARG_XFindSqlIntelliSenseElement> SeqValue { get; set; } = new List<ARG_XFindSqlIntelliSenseElement>();
	}
}
