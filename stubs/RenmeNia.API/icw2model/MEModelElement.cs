// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;
using System;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2model
{
	public class MEModelElement : ADM2AttrModifyAble
	{
	

		/// <summary>Creates a new element below this one from the template (its class and stereotype), named where a name is given.</summary>
		public List<ADClientAble> TabCreateTemplate(MMCreateTemplate template, K_VOCL vocl, K_VATTR nameAttr, string name)
		{
			var type = template?.ElementClass ?? typeof(MERequirement);
			var element = (ADClientAble)Activator.CreateInstance(type);
			element.Stereotype = template?.Stereotype;
			element.CreatedBy = Context.Login?.LoginId?.DisplayName;
			Context.Add(element, this);
			element.Name = name ?? (template?.Stereotype?.Name ?? type.Name) + " " + Context.Elements.Count;
			return new List<ADClientAble> { element };
		}
	


	}
}
