// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;

namespace RenmeNia.API.icw2meta
{
	public class MMCreateTemplate : ADM2AttrModifyAble
	{
	

		/// <summary>The class of the elements the template creates (a requirement where not set).</summary>
		public Type ElementClass { get; set; }
	}
}
