// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Linq;

namespace RenmeNia.API.icw2elem
{
	/// <summary>Class conformance of element classes.</summary>
	public static class VOclService
	{
		/// <summary>True when the class is one of the given classes or derives from one.</summary>
		public static bool IsConform(Type type, Type[] types) => type != null && types.Any(t => t.IsAssignableFrom(type));

		/// <summary>The number of the element class.</summary>
		public static K_VOCL GetVOclOf(this Type type) => (K_VOCL)impl.M2TypeHelper.GetVOclOf(type);
	}
}
