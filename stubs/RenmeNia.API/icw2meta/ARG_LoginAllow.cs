// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2meta
{
	public class ARG_LoginAllow
	{
		public ARG_LoginAllow(bool allowLogin, string text) { AllowLogin = allowLogin; Text = text; }

		public bool AllowLogin { get; }
		public string Text { get; }
	}
}
