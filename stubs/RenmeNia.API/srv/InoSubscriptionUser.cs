// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.srv
{
	/// <summary>A user of a subscription, as handed to the licence server.</summary>
	public class InoSubscriptionUser
	{
		public InoSubscriptionUser(string name, string domain, string displayName, string email, string language)
		{
			Name = name; Domain = domain; DisplayName = displayName; Email = email; Language = language;
		}

		public InoSubscriptionUser(string name, string domain, string displayName, string email, List<string> groups)
			: this(name, domain, displayName, email, (string)null)
		{
			Groups = groups;
		}

		public string Name { get; }
		public string Domain { get; }
		public string DisplayName { get; }
		public string Email { get; }
		public string Language { get; }
		public List<string> Groups { get; } = new List<string>();
	}
}
