// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_FindSqlIntelliSense
	{
		public List<ARG_XFindSqlIntelliSenseProperty> SeqLabel { get; set; } = new List<ARG_XFindSqlIntelliSenseProperty>();
		public List<ARG_XFindSqlIntelliSenseMetaClass> SeqMetaClass { get; set; } = new List<ARG_XFindSqlIntelliSenseMetaClass>();
		public List<ARG_XFindSqlIntelliSenseProperty> SeqMetaProp { get; set; } = new List<ARG_XFindSqlIntelliSenseProperty>();
		public List<ARG_XFindSqlIntelliSenseView> SeqMetaView { get; set; } = new List<ARG_XFindSqlIntelliSenseView>();
		public List<ARG_XFindSqlIntelliSenseProperty> SeqStProp { get; set; } = new List<ARG_XFindSqlIntelliSenseProperty>();
		public List<ARG_XFindSqlIntelliSenseStereotype> SeqStereotype { get; set; } = new List<ARG_XFindSqlIntelliSenseStereotype>();
		public List<ARG_XFindSqlIntelliSenseProperty> SeqText { get; set; } = new List<ARG_XFindSqlIntelliSenseProperty>();
		public List<ARG_XFindSqlIntelliSenseTypeSystem> SeqTypeSystem { get; set; } = new List<ARG_XFindSqlIntelliSenseTypeSystem>();
	}
}
