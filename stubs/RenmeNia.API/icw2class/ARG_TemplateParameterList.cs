// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

namespace RenmeNia.API.icw2class
{
	public class ARG_TemplateParameterList
	{
		public CLTemplateAbleElement OhTmpl { get; set; }
		public List<CLTemplateParameter> SeqPar { get; set; } = new List<CLTemplateParameter>();
		public List<string> SeqParName { get; set; } = new List<string>();
		public string StrTmpl { get; set; }
	}
}
