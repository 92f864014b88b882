/*
 * Groups newly created elements by owner. Elements with a null owner go into one set, and all
 * others into a dictionary keyed by owner. The Add overloads merge into an existing group or start
 * a new one. NewElements flattens everything, or just one owner's group, into a fresh set. AsList
 * exposes the groups as owner/set pairs, with the ownerless group first under a null owner.
 */
using System;
using System.Collections.Generic;

using RenmeNia.API.icw2meta;
using RenmeNia.Util.Public;
using RenmeNia.Util.Extensions;

namespace RenmeNia.ApplicationFramework.Public
{
	/// <summary>
	/// A simple structure to describe newly created elements grouped by their owners
	/// </summary>
	public class CreatedElementsInfo
	{
		protected Dictionary<ADClientAble, ElementSet> ElementDictionary { get; set; }
		protected ElementSet OwnerlessElements { get; set; }

		public CreatedElementsInfo()
		{
			ElementDictionary = new Dictionary<ADClientAble, ElementSet>();
			OwnerlessElements = new ElementSet();
		}

		public void Add(ADClientAble owner, ADClientAble newEl)
		{
			if (owner == null)
				OwnerlessElements.Add(newEl);
			else if (ElementDictionary.ContainsKey(owner))
				ElementDictionary[owner].Add(newEl);
			else
				ElementDictionary.Add(owner, new ElementSet(newEl));
		}

		public void Add<T>(ADClientAble owner, List<T> newEls)
		{
			Add(owner, ElementSet.FromList(newEls));
		}

		public void Add(ADClientAble owner, ElementSet newEls)
		{
			if (owner == null)
				OwnerlessElements.AddRange(newEls);
			else if (ElementDictionary.ContainsKey(owner))
				ElementDictionary[owner].AddRange(newEls);
			else
				ElementDictionary.Add(owner, newEls);
		}

		/// <summary>
		/// Re-adds the other instance's ownerless set and then each owner's set, so an owner
		/// present in both ends up with the combined elements.
		/// </summary>
		public void Add(CreatedElementsInfo crtEls)
		{
			Add(null, crtEls.OwnerlessElements);
			foreach (var owner in crtEls.ElementDictionary.Keys)
				Add(owner, crtEls.ElementDictionary[owner]);
		}

		internal List<Tuple<ADClientAble, ElementSet>> AsList()
		{
			var tupelList = new List<Tuple<ADClientAble, ElementSet>>();

			// The ownerless pair is included only when its set is non-empty, while every owner in
			// the dictionary is listed.
			if (OwnerlessElements.Count > 0)
				tupelList.Add(new Tuple<ADClientAble, ElementSet>(null, OwnerlessElements));
			foreach (var owner in ElementDictionary.Keys)
				tupelList.Add(new Tuple<ADClientAble, ElementSet>(owner, ElementDictionary[owner]));

			return tupelList;
		}

		public ElementSet NewElements()
		{
			var toRefresh = new ElementSet();
			toRefresh.AddRange(OwnerlessElements);

			foreach (var owner in ElementDictionary.Keys)
				toRefresh.AddRange(ElementDictionary[owner]);

			return toRefresh;
		}

		/// <summary>
		/// A null owner selects the ownerless elements; an owner with no group yields an empty set.
		/// </summary>
		public ElementSet NewElements(ADClientAble owner)
		{
			var toRefresh = new ElementSet();

			if (owner == null)
				toRefresh.AddRange(OwnerlessElements);
			else if (ElementDictionary.ContainsKey(owner))
				toRefresh.AddRange(ElementDictionary[owner]);

			return toRefresh;
		}

		public virtual ElementSet Owners
		{
			get
			{
				return ElementSet.FromEnumerable(ElementDictionary.Keys);
			}
		}
	}
}
