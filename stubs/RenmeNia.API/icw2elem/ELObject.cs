// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2elem
{
	/// <summary>Root of everything the repository hands out.</summary>
	public class ELObject
	{
		/// <summary>The model session the object belongs to.</summary>
		public SrvContext Context { get; internal set; }
	}
}
