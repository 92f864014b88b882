// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Linq;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2class
{
	public class CLTemplateAbleElement : MEPackageAble
	{
		/// <summary>The template parameters the element owns.</summary>
		public ARG_TemplateParameterList GetTemplateParameter()
		{
			var pars = GetOwnedElement<CLTemplateParameter>();
			return new ARG_TemplateParameterList { OhTmpl = this, StrTmpl = Name, SeqPar = pars, SeqParName = pars.Select(p => p.Name).ToList() };
		}
	}
}
