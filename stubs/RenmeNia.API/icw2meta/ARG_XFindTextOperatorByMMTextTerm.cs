// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>The element's text of the given definition compared by an operator.</summary>
	public class ARG_XFindTextOperatorByMMTextTerm : ARG_XFindTerm
	{
		public ARG_XFindTextOperatorByMMTextTerm(bool isNot, MMText text, K_OPERATOR op, bool isNull, bool isCase, string value) : base(isNot)
		{
			Text = text; Operator = op; IsNull = isNull; IsCase = isCase; Value = value;
		}

		public MMText Text { get; set; }
		public K_OPERATOR Operator { get; set; }
		public bool IsNull { get; set; }
		public bool IsCase { get; set; }
		public string Value { get; set; }

		protected override bool Test(ELElement element) => Compare(element.GetValue(Text), Operator, IsNull, Value, IsCase);
	}
}
