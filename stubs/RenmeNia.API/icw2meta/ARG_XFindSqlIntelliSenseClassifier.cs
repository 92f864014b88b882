// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_XFindSqlIntelliSenseClassifier : ARG_XFindSqlIntelliSenseElement
	{
		public string Bitmap { get; set; }
		public bool IsUsed { get; set; }
		public List<ARG_XFindSqlIntelliSenseProfileProperty> SeqProfileProperty { get; set; } = new List<ARG_XFindSqlIntelliSenseProfileProperty>();
		public List<ARG_XFindSqlIntelliSenseClassifier> SeqSub { get; set; } = new List<ARG_XFindSqlIntelliSenseClassifier>();

		public List<ARG_XFindSqlIntelliSenseStereotype> SeqStereotype { get; set; } = new List<ARG_XFindSqlIntelliSenseStereotype>();
	}
}
