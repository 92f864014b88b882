// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>At least one term holds.</summary>
	public class ARG_XFindOrTerm : ARG_XFindTerm
	{
		public ARG_XFindOrTerm() : this(false, null) { }

		public ARG_XFindOrTerm(bool isNot, List<ARG_XFindTerm> seqTerm) : base(isNot) { SeqTerm = seqTerm ?? new List<ARG_XFindTerm>(); }

		public List<ARG_XFindTerm> SeqTerm { get; set; }

		protected override bool Test(ELElement element) => SeqTerm.Any(t => t.Matches(element));
	}
}
