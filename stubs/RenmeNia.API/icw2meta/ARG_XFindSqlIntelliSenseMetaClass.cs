// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_XFindSqlIntelliSenseMetaClass : ARG_XFindSqlIntelliSenseClassifier
	{
		public bool IsAbstract { get; set; }
		public List<ARG_XFindSqlIntelliSenseMetaProperty> SeqMetaProperty { get; set; } = new List<ARG_XFindSqlIntelliSenseMetaProperty>();
		public List<ARG_XFindSqlIntelliSenseView> SeqView { get; set; } = new List<ARG_XFindSqlIntelliSenseView>();
		public System.Type Vocl { get; set; }
	}
}
