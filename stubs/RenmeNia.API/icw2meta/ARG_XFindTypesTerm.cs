// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>The element is of one of the classes.</summary>
	public class ARG_XFindTypesTerm : ARG_XFindTerm
	{
		public ARG_XFindTypesTerm(bool isNot, IEnumerable<Type> types) : base(isNot) { SeqType = types?.ToList() ?? new List<Type>(); }

		public List<Type> SeqType { get; set; }

		protected override bool Test(ELElement element) => SeqType.Any(t => t.IsInstanceOfType(element));
	}
}
