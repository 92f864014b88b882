// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	/// <summary>What the search language offers for a model: its classes, stereotypes, labels, texts and properties.</summary>
	public static class ADFindAbleHelper
	{
		/// <summary>The views every class offers, by the attribute that names them: the relation each follows.</summary>
		internal static readonly Dictionary<K_VATTR, K_VW2> Views = new Dictionary<K_VATTR, K_VW2>
		{
			[K_VATTR.ELElement_OwnerElement] = K_VW2.WHERE_CONTAINED,
			[K_VATTR.ELElement_OwnedElement] = K_VW2.VW2_EL,
			[K_VATTR.MMStereotypeAble_Stereotype] = K_VW2.StereotypeId,
		};

		/// <summary>
		/// The classes are those of the model's elements and stereotypes, each offering the attributes its
		/// elements carry and the views; a stereotype that no profile owns counts under the model.
		/// </summary>
		public static ARG_FindSqlIntelliSense GetFindSqlIntelliSense(SrvContext model, object profile, bool withMeta, bool onlyUsed, bool withStereotypes, object filter)
		{
			var result = new ARG_FindSqlIntelliSense();
			var elements = model.Elements.Values.ToList();
			var stereotypes = elements.OfType<MMStereotype>().Where(s => !(s is MMStereotypeBuildingBlock)).ToList();
			var properties = new Dictionary<K_VATTR, ARG_XFindSqlIntelliSenseMetaProperty>();
			ARG_XFindSqlIntelliSenseMetaProperty MetaProperty(K_VATTR v) => properties.TryGetValue(v, out var p) ? p
				: properties[v] = new ARG_XFindSqlIntelliSenseMetaProperty { Vattr = v, NameApi = v.ToString(), NameModel = ADM2AttrModifyAble.AttributeName(v), KType = K_TYPE.KT_STRING };
			var classes = new Dictionary<Type, ARG_XFindSqlIntelliSenseMetaClass>();
			foreach (var type in elements.Select(e => e.GetType()).Concat(stereotypes.Select(MetaclassOf)).Concat(new[] { typeof(ELElement), typeof(MMStereotype) }).Distinct())
			{
				var instances = elements.Where(type.IsInstanceOfType).ToList();
				classes[type] = new ARG_XFindSqlIntelliSenseMetaClass { Vocl = type, NameApi = type.Name, NameModel = type.Name, IsAbstract = type.IsAbstract, IsUsed = instances.Count > 0 };
				classes[type].SeqMetaProperty.AddRange(ADM2AttrModifyAble.Attributes(type).Concat(instances.SelectMany(e => e.Values.Keys)).Distinct().Select(MetaProperty));
			}
			var views = Views.Select(v => new ARG_XFindSqlIntelliSenseView
			{
				Vattr = v.Key, NameApi = v.Key.ToString(), NameModel = ADM2AttrModifyAble.AttributeName(v.Key),
				MetaClassOut = classes[v.Value == K_VW2.StereotypeId ? typeof(MMStereotype) : typeof(ELElement)],
			}).ToList();
			foreach (var meta in classes.Values)
			{
				meta.SeqSub.AddRange(classes.Values.Where(c => c != meta && meta.Vocl.IsAssignableFrom(c.Vocl)));
				meta.SeqView.AddRange(views);
			}
			result.SeqMetaClass.AddRange(classes.Values);
			result.SeqMetaProp.AddRange(properties.Values);
			result.SeqMetaView.AddRange(views);
			foreach (var st in stereotypes)
			{
				var used = elements.Where(e => e.Stereotype == st).ToList();
				var meta = classes[MetaclassOf(st)];
				var owner = st.GetOwnerTransitive<MMXProfile>().FirstOrDefault() ?? (ELElement)model.AsExcellenceModel?.ModelRoot;
				var entry = new ARG_XFindSqlIntelliSenseStereotype
				{
					Item = st, NameApi = st.Name, NameModel = st.DisplayName, Bitmap = st.DisplayBitmap, IsUsed = used.Count > 0, Metaclass = meta,
					Profile = owner == null ? null : new ARG_XFindSqlIntelliSenseElement { NameApi = owner.Name, NameModel = owner.DisplayName },
				};
				entry.SeqProfileProperty.AddRange(st.GetOwnedElement<MM2TypedElement>().Select(p => new ARG_XFindSqlIntelliSenseProfileProperty { Item = p, NameApi = p.Name, NameModel = p.DisplayName, KType = K_TYPE.KT_STRING }));
				result.SeqStereotype.Add(entry);
				meta.SeqStereotype.Add(entry);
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

		/// <summary>The class of a stereotype's elements (any element where it names none).</summary>
		private static Type MetaclassOf(MMStereotype stereotype) => stereotype.VOclOfStereotypeClass ?? typeof(ELElement);

		private static ARG_XFindSqlIntelliSenseProperty Property(ELElement definition) =>
			new ARG_XFindSqlIntelliSenseProfileProperty { Item = definition as MM2TypedElement, NameApi = definition.Name, NameModel = definition.DisplayName, KType = definition is MMText ? K_TYPE.KT_LONGTEXT : K_TYPE.KT_STRING };
	}
}
