// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>The element's name matches the text ("*" and "?" as wildcards).</summary>
	public class ARG_XFindNameTerm : ARG_XFindTerm
	{
		public ARG_XFindNameTerm(bool isNot, bool isCase, string text) : base(isNot) { IsCase = isCase; Text = text; }

		public bool IsCase { get; set; }
		public string Text { get; set; }

		protected override bool Test(ELElement element) =>
			Text != null && (Text.IndexOfAny(new[] { '*', '?' }) >= 0 ? Wildcard.IsMatch(element.Name, Text) : ContainsText(element.Name, Text, IsCase, false));
	}
}
