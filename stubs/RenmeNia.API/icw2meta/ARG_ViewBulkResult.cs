// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_ViewBulkResult
	{
		public List<ARG_ViewBulkResultMap> SeqResultMap { get; set; } = new List<ARG_ViewBulkResultMap>();
		public ARG_View ValView { get; set; }
	}
}
