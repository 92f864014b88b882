// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	/// <summary>What a selection dialog offers: the elements as a tree or as a list, the preselection and how new ones are created.</summary>
	public class ARG_TreeArgNameAbleSelectDlgNode
	{
		public ARG_TreeArgNameAbleSelectDlgNode() { }

		public ARG_TreeArgNameAbleSelectDlgNode(InoClientTreeNode<ARG_NameAbleSelectDlgNode> tree, List<ADClientAble> seqOhInit, bool isMany, ADClientAble ohTreePos, K_NAMEABLE_CREATE createImpl, List<MMCreateTemplate> seqCbCreate, string title,
			List<ARG_NameAbleSelectDlgNode> list, List<ADClientAble> seqAllItems, bool isSorted, string info)
		{
			Tree = tree; SeqOhInit = seqOhInit; IsMany = isMany; OhTreePos = ohTreePos; CreateImpl = createImpl; SeqCbCreate = seqCbCreate; Title = title;
			List = list; SeqAllItems = seqAllItems; IsSorted = isSorted; Info = info;
		}

		public bool IsMany { get; set; }
		public string Title { get; set; }
		public bool IsSorted { get; set; }
		public string Info { get; set; }
		public K_NAMEABLE_CREATE CreateImpl { get; set; }
		public List<ARG_NameAbleSelectDlgNode> List { get; set; } = new List<ARG_NameAbleSelectDlgNode>();
		public ADClientAble OhTreePos { get; set; }
		public List<ADClientAble> SeqAllItems { get; set; } = new List<ADClientAble>();
		public List<MMCreateTemplate> SeqCbCreate { get; set; } = new List<MMCreateTemplate>();
		public List<ADClientAble> SeqOhInit { get; set; } = new List<ADClientAble>();
		public InoClientTreeNode<ARG_NameAbleSelectDlgNode> Tree { get; set; }
	}
}
