// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>The element is of the class (exactly, or of the class or one derived from it).</summary>
	public class ARG_XFindVOCLTerm : ARG_XFindTerm
	{
		public ARG_XFindVOCLTerm(bool isNot, Type type, bool isExact) : base(isNot) { Type = type; IsExact = isExact; }

		public Type Type { get; set; }
		public bool IsExact { get; set; }

		protected override bool Test(ELElement element) => Type != null && (IsExact ? element.GetType() == Type : Type.IsInstanceOfType(element));
	}
}
