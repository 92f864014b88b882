// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2elem
{
	public static class ELUUIDAbleHelper
	{
		public static List<ARG_ElementUUID> GetElementOfUUIDList(SrvContext context, IList<string> uuids) =>
			uuids.Select(u => new ARG_ElementUUID { OhElem = context.FindByUUID(u) as ADM2AttrModifyAble }).ToList();

		/// <summary>The elements with the UUID at or below the root.</summary>
		public static List<ELUUIDAble> GetFindByUUID(SrvContext context, string uuid, ELElement root) =>
			(root == null ? context.Elements.Values : new[] { root }.Concat(root.OwnedTransitive()))
				.Where(e => string.Equals(e.UUID, uuid, StringComparison.OrdinalIgnoreCase)).OfType<ELUUIDAble>().ToList();
	}
}
