// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using RenmeNia.API.icw2meta;

namespace RenmeNia.API.icw2class
{
	public class ARG_TemplateParameterClass
	{
		public ADM2AttrModifyAble OhClass { get; set; }
		public string StrName { get; set; }
		public ARG_TypeStereotype ValStereo { get; set; }
	}
}
