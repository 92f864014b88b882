// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>What one search term found.</summary>
	public class ARG_XFindResult
	{
		public ARG_XFindResult(ARG_XFindTerm term, List<ELElement> result) { Term = term; SeqResult = result; }

		public ARG_XFindTerm Term { get; }
		public List<ELElement> SeqResult { get; }
	}
}
