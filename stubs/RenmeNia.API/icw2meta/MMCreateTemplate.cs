// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class MMCreateTemplate : ADM2AttrModifyAble
	{
		/// <summary>The class of the elements the template creates (a requirement where not set).</summary>
		public Type ElementClass { get; set; }

		/// <summary>Creates an element from the template below the owner: of the template's class and stereotype, named where a name is given.</summary>
		internal ADClientAble Create(ELElement owner, string name)
		{
			var type = ElementClass ?? typeof(RenmeNia.API.icw2model.MERequirement);
			var element = (ADClientAble)Activator.CreateInstance(type);
			element.Stereotype = Stereotype;
			Context.Add(element, owner);
			element.Name = name ?? (Stereotype?.Name ?? type.Name) + " " + Context.Elements.Count;
			return element;
		}

		/// <summary>Creates an element from the template below the first selected element (the model root when none is selected).</summary>
		public ELElement EvaluateTemplateDlg(List<ELElement> selection) =>
			Create(selection?.FirstOrDefault() ?? Context.AsExcellenceModel?.ModelRoot, null);

		public ELElement EvaluateTemplateWithName(List<ADClientAble> owners, object data, System.Windows.Point p1, System.Windows.Point p2, System.Windows.Point p3, object values, object options, string name, bool unique)
		{
			var owner = owners?.FirstOrDefault() ?? (ELElement)Context.AsExcellenceModel?.ModelRoot;
			if (unique && owner != null && owner.Owned.Any(e => e.Name == name && e.Stereotype == Stereotype))
				throw new srv.SrvErrorException("An element named '" + name + "' exists.");
			return Create(owner, name);
		}
	}
}
