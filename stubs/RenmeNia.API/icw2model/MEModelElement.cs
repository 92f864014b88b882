// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.icw2model
{
	public class MEModelElement : ADM2AttrModifyAble
	{
		/// <summary>Creates a new element below this one from the template (its class and stereotype), named where a name is given.</summary>
		public List<ADClientAble> TabCreateTemplate(MMCreateTemplate template, Type vocl, K_VATTR nameAttr, string name) =>
			new List<ADClientAble> { (template ?? new MMCreateTemplate { Context = Context }).Create(this, name) };
	}
}
