// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>An attribute value compared by an operator.</summary>
	public class ARG_XFindPropertyTerm : ARG_XFindTerm
	{
		public ARG_XFindPropertyTerm(bool isNot, K_VATTR vattr, K_OPERATOR op, bool isNull, string value) : base(isNot)
		{
			Vattr = vattr; Operator = op; IsNull = isNull; Value = value;
		}

		public K_VATTR Vattr { get; set; }
		public K_OPERATOR Operator { get; set; }
		public bool IsNull { get; set; }
		public string Value { get; set; }

		/// <summary>The stereotype (gvcSTEREOTYPE) and the script id (VA_SCRIPTID) compare the name of the element's stereotype.</summary>
		protected override bool Test(ELElement element) =>
			Compare(Vattr == K_VATTR.gvcSTEREOTYPE || Vattr == K_VATTR.VA_SCRIPTID ? element.Stereotype?.Name : element.GetValue(Vattr), Operator, IsNull, Value);
	}
}
