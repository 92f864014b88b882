// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2meta
{
	public class ARG_XFindSqlIntelliSenseMetaClass
	{
		public bool IsAbstract { get; set; }
		public List<ARG_XFindSqlIntelliSenseMetaProperty> SeqMetaProperty { get; set; } = new List<ARG_XFindSqlIntelliSenseMetaProperty>();
		public List<ARG_XFindSqlIntelliSenseStereotype> SeqStereotype { get; set; } = new List<ARG_XFindSqlIntelliSenseStereotype>();
		public List<ARG_XFindSqlIntelliSenseClassifier> SeqSub { get; set; } = new List<ARG_XFindSqlIntelliSenseClassifier>();
		public List<ARG_XFindSqlIntelliSenseView> SeqView { get; set; } = new List<ARG_XFindSqlIntelliSenseView>();
		public System.Type Vocl { get; set; }
	

		public string Bitmap { get; set; }
		public bool IsUsed { get; set; }
	}
}
