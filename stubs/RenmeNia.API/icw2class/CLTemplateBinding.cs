// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;
using System.Linq;

namespace RenmeNia.API.icw2class
{
	public class CLTemplateBinding : ADM2AttrModifyAble
	{
	

		/// <summary>The values that may be bound to the parameter: the classifiers of the model.</summary>
		public ARG_TreeArgNameAbleSelectDlgNode GetTemplateBindParameterValues(CLTemplateParameter parameter) =>
			ADM2AttrModifyAbleHelper.GetAsTree(Context, Context.Elements.Values.OfType<CLClassifier>().OfType<ADClientAble>().ToList(), parameter?.Name, false, true, false);
	}
}
