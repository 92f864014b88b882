// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	/// <summary>What the search language offers for a model: its classes, stereotypes, labels, texts and properties.</summary>
	public static class ADFindAbleHelper
	{
		public static ARG_FindSqlIntelliSense GetFindSqlIntelliSense(SrvContext model, object profile, bool withMeta, bool onlyUsed, bool withStereotypes, object filter)
		{
			var result = new ARG_FindSqlIntelliSense();
			var elements = model.Elements.Values.ToList();
			var classes = new Dictionary<System.Type, ARG_XFindSqlIntelliSenseMetaClass>();
			foreach (var type in elements.Select(e => e.GetType()).Distinct())
				classes[type] = new ARG_XFindSqlIntelliSenseMetaClass { Vocl = type, NameApi = type.Name, NameModel = type.Name, IsAbstract = type.IsAbstract, IsUsed = true };
			result.SeqMetaClass.AddRange(classes.Values);
			foreach (var st in elements.OfType<MMStereotype>())
			{
				var used = elements.Where(e => e.Stereotype == st).ToList();
				var meta = used.Select(e => classes[e.GetType()]).FirstOrDefault();
				var entry = new ARG_XFindSqlIntelliSenseStereotype
				{
					Item = st, NameApi = st.Name, NameModel = st.DisplayName, Bitmap = st.DisplayBitmap, IsUsed = used.Count > 0, Metaclass = meta,
					Profile = st.GetOwnerTransitive<MMXProfile>().Select(p => new ARG_XFindSqlIntelliSenseElement { NameApi = p.Name, NameModel = p.DisplayName }).FirstOrDefault(),
				};
				entry.SeqProfileProperty.AddRange(st.GetOwnedElement<MM2TypedElement>().Select(p => new ARG_XFindSqlIntelliSenseProfileProperty { Item = p, NameApi = p.Name, NameModel = p.DisplayName, KType = K_TYPE.KT_STRING }));
				result.SeqStereotype.Add(entry);
				meta?.SeqStereotype.Add(entry);
			}
			result.SeqLabel.AddRange(elements.OfType<MMLabel>().Select(l => Property(l)));
			result.SeqText.AddRange(elements.OfType<MMText>().Select(t => Property(t)));
			result.SeqStProp.AddRange(elements.OfType<MMStereotypeProperty>().Select(p => Property(p)));
			result.SeqTypeSystem.AddRange(elements.OfType<MMTypeSystem>().Select(ts =>
			{
				var entry = new ARG_XFindSqlIntelliSenseTypeSystem { Item = ts, NameApi = ts.Name, NameModel = ts.DisplayName };
				entry.SeqTsOption.AddRange(ts.GetOwnedElement<MMStereotypeTSOption>().Select(o => new ARG_XFindSqlIntelliSenseProfileProperty { Item = o, NameApi = o.Name, NameModel = o.DisplayName, KType = K_TYPE.KT_STRING }));
				return entry;
			}));
			return result;
		}

		private static ARG_XFindSqlIntelliSenseProperty Property(ELElement definition) =>
			new ARG_XFindSqlIntelliSenseProfileProperty { Item = definition as MM2TypedElement, NameApi = definition.Name, NameModel = definition.DisplayName, KType = definition is MMText ? K_TYPE.KT_LONGTEXT : K_TYPE.KT_STRING };
	}
}
