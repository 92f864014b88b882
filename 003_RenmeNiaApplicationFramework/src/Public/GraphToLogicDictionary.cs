/*
 * Caches which logical element each diagram node or edge shows. Complete fills missing entries
 * with one batched server query for the presentation view. GetLogics then maps a set to logical
 * elements, so Complete must run first or unmapped graphics are lost.
 */
using System.Collections.Generic;

namespace RenmeNia.ApplicationFramework.Public
{
	class GraphToLogicDictionary : Dictionary<RenmeNia.API.icw2meta.ADClientAble, RenmeNia.API.icw2meta.ADClientAble>

	{
		internal bool IsGraphic(RenmeNia.API.icw2meta.ADClientAble el)
		{
			return (el is RenmeNia.API.icw2pres.PRDiaNode || el is RenmeNia.API.icw2pres.PRDiaEdge);
		}

		internal void Complete(RenmeNia.Util.Public.ElementSet els)
		{
			var toSearch = new List<RenmeNia.API.icw2elem.ELElement>();
			foreach(RenmeNia.API.icw2meta.ADClientAble el in els)
			{
				if (IsGraphic(el) && !ContainsKey(el))
				{
					// Graphics found here are cast to ELElement, which throws for a graphic of
					// another type.
					toSearch.Add((RenmeNia.API.icw2elem.ELElement)el);
				}
			}

			var result = RenmeNia.Util.Public.ServerUtilities.GetElementViews(Ino.Site.Model, toSearch, new RenmeNia.API.icw2elem.K_VW2[] { RenmeNia.API.icw2elem.K_VW2.LVW_PRES });

			foreach(RenmeNia.API.icw2elem.ELElement el in toSearch)
			{
				// Each searched element must have an entry in the result, or the indexer throws;
				// graphics whose view is not an ADClientAble stay unmapped.
				var logic = result[el][(long)RenmeNia.API.icw2elem.K_VW2.LVW_PRES] as RenmeNia.API.icw2meta.ADClientAble;
				if(logic != null)
				{
					Add((RenmeNia.API.icw2meta.ADClientAble)el, logic);
				}
			}
		}

		private RenmeNia.API.icw2meta.ADClientAble GetLogic(RenmeNia.API.icw2meta.ADClientAble el)
		{
			if (!IsGraphic(el))
			{
				// Non-graphic elements map to themselves; a graphic without an entry gives null,
				// and GetLogics drops it.
				return el;
			}
			RenmeNia.API.icw2meta.ADClientAble ret;
			if (TryGetValue(el, out ret))
			{
				return ret;
			}
			return null;
		}

		internal RenmeNia.Util.Public.ElementSet GetLogics(RenmeNia.Util.Public.ElementSet elSet)
		{
			RenmeNia.Util.Public.ElementSet retSet = new RenmeNia.Util.Public.ElementSet();
			foreach (RenmeNia.API.icw2meta.ADClientAble el in elSet)
			{
				RenmeNia.API.icw2meta.ADClientAble rel = GetLogic(el);
				if (rel != null)
				{
					retSet.Add(rel);
				}
			}
			return retSet;
		}
	}
}
