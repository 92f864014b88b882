// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	/// <summary>Browser views of a model's elements and their references.</summary>
	public static class ADClientAbleHelper
	{
		private static ARG_XBrowserNodeRep Node(ARG_XBrowserOut output, ELElement e) => new ARG_XBrowserNodeRep
		{
			OhElem = e as ADM2AttrModifyAble,
			OhThis = e as ADM2AttrModifyAble,
			StrValue = e.DisplayName + "\n" + (e.Stereotype?.Name ?? e.GetType().Name),
			IdxBitmap = BitmapIndex(output, e.DisplayBitmap),
			IsLeaf = e.Owned.Count == 0,
			SeqText = new List<ARG_XTextRep> { new ARG_XTextRep { KText = K_TEXT_REP.X, StrText = e.DisplayName } },
			TimeCreation = e.Created,
			TimeModification = e.Modified,
		};

		private static int BitmapIndex(ARG_XBrowserOut output, string bitmap)
		{
			int i = output.SeqBitmap.IndexOf(bitmap);
			if (i < 0)
			{
				output.SeqBitmap.Add(bitmap);
				i = output.SeqBitmap.Count - 1;
			}
			return i;
		}

		/// <summary>The nodes below the root (the model root where none is given): its owned elements, expanded down where the mode asks for a path;
		/// for an external list (EXTERN_LIST) the given elements (openIds), in their order.</summary>
		public static ARG_XBrowserOut GetXBrowser(SrvContext context, K_CLIENT_LOCATION location, K_TREE_FILLMODE mode,
			bool b1, bool b2, bool b3, bool b4, bool b5, bool b6, bool b7, bool b8, bool b9,
			object colourLabel, object role, ADClientAble root, object filter, object openIds, ARG_XBrowserFilter xFilter = null)
		{
			ELElement start = root ?? (ELElement)context.AsExcellenceModel?.ModelRoot;
			var elements = location == K_CLIENT_LOCATION.EXTERN_LIST && openIds is IEnumerable<ELElement> given ? given
				: start == null ? context.Elements.Values.AsEnumerable() : mode == K_TREE_FILLMODE.TREE_FILLMODE_EXPANDED || mode == K_TREE_FILLMODE.XPATH ? start.OwnedTransitive() : start.Owned;
			var result = new ARG_XBrowserOut();
			result.SeqNode.AddRange(elements.Select(e => Node(result, e)).ToList());
			return result;
		}

		/// <summary>The content of the profiles (or of the model where none are given).</summary>
		public static ARG_XBrowserOut GetConfigClient(SrvContext context, K_CLIENT_LOCATION location, K_TREE_FILLMODE mode, K_CTREE ctree, bool b1, bool b2, object o1, object o2, object o3, IEnumerable<ELElement> roots)
		{
			var result = new ARG_XBrowserOut();
			var starts = roots?.ToList() ?? new List<ELElement> { context.AsExcellenceModel.ModelRoot };
			result.SeqNode.AddRange(starts.SelectMany(r => mode == K_TREE_FILLMODE.IwTreeFillModeListLeafs ? r.OwnedTransitive().Where(e => e.Owned.Count == 0) : r.Owned).Select(e => Node(result, e)).ToList());
			return result;
		}

		/// <summary>The elements the views lead to from the input, of the classes the restriction names.</summary>
		public static List<ADClientAble> GetReferences(SrvContext context, IEnumerable<ELObject> input, ARG_IRefRestriction restriction, List<ARG_IRefViewSpecification> views)
		{
			var found = new List<ELElement>();
			foreach (var e in input.OfType<ELElement>())
				foreach (var v in views ?? new List<ARG_IRefViewSpecification>())
					found.AddRange(ELElementHelper.View(e, new ARG_View { VWhat = v.What }));
			var specs = restriction?.SeqClassSpec ?? new List<ARG_IRefM2ClassificationSpecification>();
			bool Allowed(ELElement e)
			{
				if (specs.Count == 0)
					return true;
				var hits = specs.Select(s => s.ValM2ClassSpec == null || (s.ValM2ClassSpec.IsExact ? e.GetType().Name == s.ValM2ClassSpec.M2ClassName : Is(e.GetType(), s.ValM2ClassSpec.M2ClassName)));
				return restriction.UseAndMode ? hits.All(h => h) : hits.Any(h => h);
			}
			return found.Distinct().Where(Allowed).OfType<ADClientAble>().ToList();
		}

		private static bool Is(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
				if (t.Name == name)
					return true;
			return false;
		}
	}
}
