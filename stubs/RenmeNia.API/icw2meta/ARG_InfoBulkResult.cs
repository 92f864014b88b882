// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_InfoBulkResult
	{
		public List<ARG_InfoBulkResultMap> SeqResultMap { get; set; } = new List<ARG_InfoBulkResultMap>();
		public ARG_InfoIn ValInfoIn { get; set; }
	}
}
