// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>The value an element holds under a label of the name, compared by an operator.</summary>
	public class ARG_XFindLabelTerm : ARG_XFindTerm
	{
		public ARG_XFindLabelTerm(bool isNot, string label, K_OPERATOR op, bool isNull, string value) : base(isNot)
		{
			Label = label; Operator = op; IsNull = isNull; Value = value;
		}

		public string Label { get; set; }
		public K_OPERATOR Operator { get; set; }
		public bool IsNull { get; set; }
		public string Value { get; set; }

		protected override bool Test(ELElement element)
		{
			var values = element.DefValues.Where(kv => kv.Key is MMLabel && kv.Key.Name == Label).Select(kv => kv.Value).ToList();
			return values.Count == 0 ? Compare(null, Operator, IsNull, Value) : values.Any(v => Compare(v, Operator, IsNull, Value));
		}
	}
}
