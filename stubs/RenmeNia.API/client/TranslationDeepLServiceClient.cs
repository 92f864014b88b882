// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;

namespace RenmeNia.API.client
{
	/// <summary>
	/// Client of the outside translation service. The service can't be reached from here: without
	/// a key (the licence server hands none out) and without the service every call is refused.
	/// </summary>
	public class TranslationDeepLServiceClient
	{
		public TranslationDeepLServiceClient(string authKey, string proxyUrl)
		{
			AuthKey = authKey;
			ProxyUrl = proxyUrl;
		}

		public string AuthKey { get; }
		public string ProxyUrl { get; private set; }

		public void ChangeProxyUrl(string proxyUrl) => ProxyUrl = proxyUrl;

		private Exception Refused() => new InvalidOperationException(string.IsNullOrEmpty(AuthKey) ? "No translation key." : "The translation service is not reachable.");

		/// <summary>Whether the usage limits are reached; without the service they count as reached.</summary>
		public bool LimitsExceeded() => true;

		public List<string> SourceLanguages() => throw Refused();
		public List<string> TargetLanguages() => throw Refused();
		public List<string> Translate(List<string> texts, string sourceLanguage, string targetLanguage) => throw Refused();
	}
}
