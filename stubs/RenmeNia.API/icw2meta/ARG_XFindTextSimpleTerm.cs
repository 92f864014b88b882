// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>One of the element's texts (or the given text) holds the searched text.</summary>
	public class ARG_XFindTextSimpleTerm : ARG_XFindTerm
	{
		public ARG_XFindTextSimpleTerm(bool isNot, bool isCase, bool matchWord, bool isRegex, MMText text, string searched) : base(isNot)
		{
			IsCase = isCase; MatchWord = matchWord; IsRegex = isRegex; Text = text; Searched = searched;
		}

		public bool IsCase { get; set; }
		public bool MatchWord { get; set; }
		public bool IsRegex { get; set; }
		public MMText Text { get; set; }
		public string Searched { get; set; }

		protected override bool Test(ELElement element)
		{
			var texts = Text != null ? new[] { element.GetValue(Text) } : element.DefValues.Where(kv => kv.Key is MMText).Select(kv => kv.Value).ToArray();
			return texts.Any(t => IsRegex ? Compare(t, K_OPERATOR.RE, false, Searched, IsCase) : ContainsText(t, Searched, IsCase, MatchWord));
		}
	}
}
