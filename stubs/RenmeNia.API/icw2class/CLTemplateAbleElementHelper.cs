// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2class
{
	/// <summary>Templates (generic classes) of a model and the elements bound to them.</summary>
	public static class CLTemplateAbleElementHelper
	{
		public static ARG_VisibleTemplateTypes GetVisibleTemplateTypes(SrvContext context)
		{
			var result = new ARG_VisibleTemplateTypes();
			result.SeqType.AddRange(context.Elements.Values.OfType<CLTemplateAbleElement>().Where(t => t.GetOwnedElement<CLTemplateParameter>().Count > 0)
				.Select(t => new ARG_TemplateElement { OhTmpl = t, StrName = t.Name }));
			return result;
		}

		public static ARG_VisibleTemplateParameterTypes GetVisibleTemplateParameterTypes(SrvContext context, object selected)
		{
			var result = new ARG_VisibleTemplateParameterTypes();
			result.SeqType.AddRange(context.Elements.Values.OfType<CLClassifier>().Select(c => new ARG_TemplateParameterClass { OhClass = c, StrName = c.Name }));
			return result;
		}

		/// <summary>Creates a binding of the template with the parameters, owned by the template's owner.</summary>
		public static CLTemplateBinding CreateTemplateBoundElement(SrvContext context, CLTemplateAbleElement template, List<ARG_TemplateBoundParameter> parameters)
		{
			var binding = context.Add(new CLTemplateBinding(), template.OwnerElement ?? template);
			binding.Name = template.Name + "<" + string.Join(",", parameters.Select(p => p.OhValue?.Name)) + ">";
			binding.Template = template;
			binding.Parameters.AddRange(parameters);
			return binding;
		}
	}
}
