// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.impl
{
	/// <summary>Numbers the element classes (K_VOCL) and finds the class of a number.</summary>
	public static class M2TypeHelper
	{
		private static readonly Dictionary<Type, K_VOCL> Numbers = new Dictionary<Type, K_VOCL>();
		private static readonly Dictionary<K_VOCL, Type> Types = new Dictionary<K_VOCL, Type>();

		/// <summary>The number of the element class of that name (short or full); 0 where the API has no such class.</summary>
		public static int GetVOclOf(string className)
		{
			var type = typeof(M2TypeHelper).Assembly.GetTypes().FirstOrDefault(t => t.Name == className || t.FullName == className);
			return type == null ? 0 : GetVOclOf(type);
		}

		public static int GetVOclOf(Type type)
		{
			lock (Numbers)
			{
				if (!Numbers.TryGetValue(type, out var vocl))
				{
					vocl = (K_VOCL)(Numbers.Count + 1);
					Numbers[type] = vocl;
					Types[vocl] = type;
				}
				return (int)vocl;
			}
		}

		public static Type GetTypeOf(int vocl) => GetTypeOf((K_VOCL)vocl);

		public static Type GetTypeOf(K_VOCL vocl)
		{
			lock (Numbers)
				return Types.TryGetValue(vocl, out var type) ? type : null;
		}
	}
}
