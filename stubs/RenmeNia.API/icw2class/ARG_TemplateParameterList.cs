// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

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
