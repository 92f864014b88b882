// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ARG_XFindSqlIntelliSenseStereotype : ARG_XFindSqlIntelliSenseClassifier
	{
		public MMStereotype Item { get; set; }
		public ARG_XFindSqlIntelliSenseMetaClass Metaclass { get; set; }
		public ARG_XFindSqlIntelliSenseElement Profile { get; set; }
	}
}
