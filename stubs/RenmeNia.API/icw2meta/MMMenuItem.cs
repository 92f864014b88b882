// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class MMMenuItem : ADM2AttrModifyAble
	{
		/// <summary>The menu the item belongs to.</summary>
		public K_MENU Menu { get; set; }
		public string Comment { get; set; }
		/// <summary>The element the item stands for (a command, action or template).</summary>
		public ADM2AttrModifyAble Able { get; set; }
		public K_ENGINEERING Engineering { get; set; }
		/// <summary>The steps of the action the item runs.</summary>
		public List<ARG_MMEvalAction> Actions { get; } = new List<ARG_MMEvalAction>();

		public ARG_MMEvalSequence GetEvaluateAction() => new ARG_MMEvalSequence { KEngineering = Engineering, Seq = Actions.ToList() };

		/// <summary>Selection arguments for adding nodes: the selected elements and what the item lets create.</summary>
		public ARG_TreeArgNameAbleSelectDlgNode GetEvaluateAddNode(List<ADClientAble> selection, List<ADClientAble> seqNew, System.Windows.Point p1, System.Windows.Point p2, System.Windows.Point p3) =>
			ADM2AttrModifyAbleHelper.GetAsTree(Context, (seqNew ?? new List<ADClientAble>()).Concat(selection ?? new List<ADClientAble>()).ToList(), null, false, false, false);
		public ARG_TreeArgNameAbleSelectDlgNode GetEvaluateTemplateContainer(List<ADClientAble> seqNew, object data, System.Windows.Point p1, System.Windows.Point p2, System.Windows.Point p3) =>
			ADM2AttrModifyAbleHelper.GetAsTree(Context, Context.Elements.Values.OfType<ELContainerAble>().OfType<ADClientAble>().ToList(), null, false, false, false);
		public ARG_TreeArgNameAbleSelectDlgNode GetEvaluateTemplateRequirement(List<ADClientAble> seqNew, object data, System.Windows.Point p1, System.Windows.Point p2, System.Windows.Point p3) =>
			ADM2AttrModifyAbleHelper.GetAsTree(Context, Context.Elements.Values.OfType<RenmeNia.API.icw2model.MERequirement>().OfType<ADClientAble>().ToList(), null, false, false, false);

		internal ARG_MMMenuItemOut ToArg() => new ARG_MMMenuItemOut { NameItem = DisplayName, NameBmp = DisplayBitmap, OhItem = this, OhAble = Able, StrComment = Comment, KEngineering = Engineering, IdStereo = Stereotype?.ClientId ?? 0 };
	}
}
