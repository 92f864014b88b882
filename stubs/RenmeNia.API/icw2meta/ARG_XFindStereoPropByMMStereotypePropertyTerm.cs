// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>The value an element holds under a MMStereotypeProperty, compared by an operator.</summary>
	public class ARG_XFindStereoPropByMMStereotypePropertyTerm : ARG_XFindTerm
	{
		public ARG_XFindStereoPropByMMStereotypePropertyTerm(bool isNot, MMStereotypeProperty definition, K_OPERATOR op, bool isNull, string value) : base(isNot)
		{
			Definition = definition; Operator = op; IsNull = isNull; Value = value;
		}

		public MMStereotypeProperty Definition { get; set; }
		public K_OPERATOR Operator { get; set; }
		public bool IsNull { get; set; }
		public string Value { get; set; }

		protected override bool Test(ELElement element) => Compare(element.GetValue(Definition), Operator, IsNull, Value);
	}
}
