// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	/// <summary>Facts of one element, keyed by the number of the fact asked for.</summary>
	public class ElementInfoResult : Dictionary<long, object>
	{
	}
}
