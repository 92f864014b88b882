// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>An annotation of the element (by the user, where one is given) holds the text.</summary>
	public class ARG_XFindAnnoSimpleTerm : ARG_XFindTerm
	{
		public ARG_XFindAnnoSimpleTerm(bool isNot, bool isCase, bool matchWord, string text, string user) : base(isNot)
		{
			IsCase = isCase; MatchWord = matchWord; Text = text; User = user;
		}

		public bool IsCase { get; set; }
		public bool MatchWord { get; set; }
		public string Text { get; set; }
		public string User { get; set; }

		protected override bool Test(ELElement element) =>
			element.Annotations.Any(a => (string.IsNullOrEmpty(User) || Wildcard.IsMatch(a.Key, User)) && (string.IsNullOrEmpty(Text) || ContainsText(a.Value, Text, IsCase, MatchWord)));
	}
}
