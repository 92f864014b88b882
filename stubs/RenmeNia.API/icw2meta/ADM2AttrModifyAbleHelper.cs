// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	/// <summary>What the selection dialogs of a model offer, computed from the model's elements.</summary>
	public static class ADM2AttrModifyAbleHelper
	{
		/// <summary>The elements as a list, or (asTree) as a tree that follows their owners in the model.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetAsTree(SrvContext context, List<ADClientAble> items, string title = null, bool isMany = false, bool isSorted = false, bool asTree = true)
		{
			items = items ?? new List<ADClientAble>();
			var arg = new ARG_TreeArgNameAbleSelectDlgNode { Title = title, IsMany = isMany, IsSorted = isSorted, SeqAllItems = items.ToList() };
			if (!asTree)
			{
				arg.List = (isSorted ? items.OrderBy(i => i.DisplayName) : items.AsEnumerable()).Select(i => new ARG_NameAbleSelectDlgNode(i)).ToList();
				return arg;
			}
			arg.List = null;
			var root = new InoClientTreeNode<ARG_NameAbleSelectDlgNode>(null);
			var nodes = new Dictionary<ELElement, InoClientTreeNode<ARG_NameAbleSelectDlgNode>>();
			InoClientTreeNode<ARG_NameAbleSelectDlgNode> NodeOf(ADClientAble e)
			{
				if (nodes.TryGetValue(e, out var n))
					return n;
				var parent = e.OwnerElement is ADClientAble owner && owner.OwnerElement != null ? NodeOf(owner) : root;
				n = parent.AddSon(new ARG_NameAbleSelectDlgNode(e) { IsSelectAble = items.Contains(e) });
				nodes[e] = n;
				return n;
			}
			foreach (var item in items)
				NodeOf(item);
			arg.Tree = root;
			return arg;
		}

		/// <summary>The values an attribute of the selected elements may take: the model's elements, the current selection preset.</summary>
		public static ARG_TreeArgNameAbleSelectDlgNode GetModifyByM2AttrDlgMoreOhValues(SrvContext context, IEnumerable<ADClientAble> selection, K_VATTR vattr)
		{
			var arg = GetAsTree(context, context.Elements.Values.OfType<ADClientAble>().Where(e => !(e is ADModel)).ToList(), null, true, true, false);
			arg.SeqOhInit = selection?.ToList() ?? new List<ADClientAble>();
			return arg;
		}

		public static ARG_TreeArgNameAbleSelectDlgNode GetModifyByM2TypedElementDlgMoreOhValues(SrvContext context, IEnumerable<ADClientAble> selection, MM2TypedElement typedElement) =>
			GetModifyByM2AttrDlgMoreOhValues(context, selection, K_VATTR.NONE);

		/// <summary>The template to create a new element with: there must be exactly one.</summary>
		public static ARG_NameAbleSelectCreateUniqueSelection GetNameAbleSelectCreateUniqueSelection(SrvContext context, K_NAMEABLE_CREATE createImpl, List<MMCreateTemplate> templates, List<ARG_PropVal> values)
		{
			var result = new ARG_NameAbleSelectCreateUniqueSelection();
			if (templates == null || templates.Count != 1)
				result.Msg = templates == null || templates.Count == 0 ? "No template to create an element with." : "More than one template to create an element with.";
			else
				result.OhTemplate = templates[0];
			return result;
		}

		/// <summary>The typed properties (attributes and stereotype properties) a classification owns.</summary>
		public static List<ARG_XM2TypedElementProperties> GetXFindTypedElement(SrvContext context, MM2Classification classification) =>
			classification.GetOwnedElement<MM2TypedElement>().Select(p => new ARG_XM2TypedElementProperties { OhM2TypedElement = p, StrName = p.Name, Vattr = p.Vattr }).ToList();
	}
}
