// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2elem
{
	/// <summary>Searches, bulk queries and locks over the elements of a model session.</summary>
	public static class ELElementHelper
	{
		/// <summary>The elements to search: the given ones (with everything they own when recursive), else all of the session.</summary>
		private static IEnumerable<ELElement> Scope(SrvContext context, IEnumerable<ELElement> elements, bool recursive)
		{
			if (elements == null)
				return context.Elements.Values.ToList();
			var list = elements.ToList();
			return recursive ? list.Concat(list.SelectMany(e => e.OwnedTransitive())).Distinct().ToList() : list;
		}

		private static List<ELElement> Sorted(IEnumerable<ELElement> elements, bool sortIt) =>
			sortIt ? elements.OrderBy(e => e.DisplayName, StringComparer.CurrentCultureIgnoreCase).ToList() : elements.ToList();

		public static List<ELElement> GetXFind(SrvContext context, List<ELElement> elements, bool recursive, bool withConfig, bool sortIt, ARG_XFindTerm term) =>
			Sorted(Scope(context, elements, recursive).Where(e => term == null || term.Matches(e)), sortIt);

		public static List<ARG_XFindResult> GetXFindBulk(SrvContext context, List<ELElement> elements, bool recursive, bool withConfig, bool sortIt, List<ARG_XFindTerm> terms) =>
			terms.Select(t => new ARG_XFindResult(t, GetXFind(context, elements, recursive, withConfig, sortIt, t))).ToList();

		/// <summary>Collects from the elements what the collect term relates to them (view terms, alone or in an or-term: their related elements), keeping those that hold the where term.</summary>
		public static List<ELElement> GetXFindCollect(SrvContext context, List<ELElement> elements, ARG_XFindTerm collect, bool sortIt, ARG_XFindTerm where)
		{
			var scope = Scope(context, elements, false);
			var views = Views(collect).ToList();
			var collected = views.Count > 0 ? scope.SelectMany(e => views.SelectMany(v => v.Related(e))) : scope.Where(e => collect == null || collect.Matches(e));
			return Sorted(collected.Distinct().Where(e => where == null || where.Matches(e)), sortIt);
		}

		private static IEnumerable<ARG_XFindViewTerm> Views(ARG_XFindTerm term) =>
			term is ARG_XFindViewTerm view ? new[] { view } : (term as ARG_XFindOrTerm)?.SeqTerm.SelectMany(Views) ?? Enumerable.Empty<ARG_XFindViewTerm>();

		/// <summary>Locks the lock unit of each element for the logged-in user.</summary>
		public static void LockUnit(SrvContext context, IList<ELElement> elements)
		{
			foreach (var e in elements)
				e.Unit?.Lock();
		}

		public static List<ARG_InfoBulkResult> GetInfoBulkSequence(SrvContext context, List<ARG_InfoBulkIn> input) =>
			input.Select(i => new ARG_InfoBulkResult
			{
				ValInfoIn = i.ValInfoIn,
				SeqResultMap = i.SeqElem.Select(e => new ARG_InfoBulkResultMap { OhElem = e as ADM2AttrModifyAble, ValResult = Info(e, i.ValInfoIn.CWhat) }).ToList(),
			}).ToList();

		/// <summary>A fact about an element.</summary>
		internal static ARG_Info Info(ELElement e, K_CW2 what)
		{
			var info = new ARG_Info();
			switch (what)
			{
				case K_CW2.UUID: info.SeqString.Add(e.UUID); break;
				case K_CW2.DisplayName:
				case K_CW2.CW2_NAM_DISPLAY: info.SeqString.Add(e.DisplayName); break;
				case K_CW2.TypeName: info.SeqString.Add(e.Stereotype?.Name ?? e.GetType().Name); break;
				case K_CW2.IS_CLASSIFICATIONS: info.SeqBoolean.Add(e is MM2Classification); break;
				case K_CW2.WFORK_BY_TIME: info.SeqLong.Add(e.Modified.Ticks); break;
				default: info.SeqString.Add(e.Name); break;
			}
			return info;
		}

		public static List<ARG_ViewBulkResult> GetViewBulkSequence(SrvContext context, List<ARG_ViewBulkIn> input) =>
			input.Select(i => new ARG_ViewBulkResult
			{
				ValView = i.ValView,
				SeqResultMap = i.SeqElem.Select(e => new ARG_ViewBulkResultMap { OhElem = e as ADM2AttrModifyAble, SeqResult = View(e, i.ValView) }).ToList(),
			}).ToList();

		/// <summary>The elements related to an element by a view: its owner, or what it owns (of the target class where given).</summary>
		internal static List<ELElement> View(ELElement e, ARG_View view)
		{
			IEnumerable<ELElement> result;
			switch (view.VWhat)
			{
				case K_VW2.WHERE_CONTAINED: result = e.OwnerElement != null ? new[] { e.OwnerElement } : new ELElement[0]; break;
				case K_VW2.StereotypeId: result = e.Stereotype != null ? new ELElement[] { e.Stereotype } : new ELElement[0]; break;
				case K_VW2.VW2_LOCK: result = e.GetOwnerTransitive<ADLockAble>().Take(1); break;
				default: result = e.Owned; break;
			}
			if (view.VoclTrg != null)
				result = result.Where(view.VoclTrg.IsInstanceOfType);
			return Sorted(result, view.SortIt);
		}
	}
}
