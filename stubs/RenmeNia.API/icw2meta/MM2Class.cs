// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class MM2Class : MM2Classification
	{
		/// <summary>The element class the meta class describes.</summary>
		public System.Type ClassType { get; set; }
	}
}
