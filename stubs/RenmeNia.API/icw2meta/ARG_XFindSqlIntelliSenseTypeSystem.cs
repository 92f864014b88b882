// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	/// <summary>A type system as the search language offers it, with its options.</summary>
	public class ARG_XFindSqlIntelliSenseTypeSystem : ARG_XFindSqlIntelliSenseElement
	{
		public MMTypeSystem Item { get; set; }
		public List<ARG_XFindSqlIntelliSenseProfileProperty> SeqTsOption { get; set; } = new List<ARG_XFindSqlIntelliSenseProfileProperty>();
	}
}
