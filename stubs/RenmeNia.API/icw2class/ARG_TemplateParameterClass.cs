// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2class
{
	public class ARG_TemplateParameterClass
	{
		public ADM2AttrModifyAble OhClass { get; set; }
		public string StrName { get; set; }
		public ARG_TypeStereotype ValStereo { get; set; }
	}
}
