// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.icw2class
{
	public class CLTemplateBinding : ADM2AttrModifyAble
	{
		/// <summary>The values that may be bound to the parameter: the classifiers of the model.</summary>
		public ARG_TreeArgNameAbleSelectDlgNode GetTemplateBindParameterValues(CLTemplateParameter parameter) =>
			ADM2AttrModifyAbleHelper.GetAsTree(Context, Context.Elements.Values.OfType<CLClassifier>().OfType<ADClientAble>().ToList(), parameter?.Name, false, true, false);

		public CLTemplateAbleElement Template { get; set; }
		public List<ARG_TemplateBoundParameter> Parameters { get; } = new List<ARG_TemplateBoundParameter>();
	}
}
