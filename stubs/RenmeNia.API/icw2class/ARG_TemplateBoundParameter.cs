// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2class
{
	public class ARG_TemplateBoundParameter
	{
		public ARG_TemplateBoundParameter(CLTemplateParameter parameterId, CLTemplateParameterAbleElement value, List<ARG_TemplateBoundParameter> sons)
		{
			ParameterId = parameterId; OhValue = value; SeqSon = sons;
		}

		public CLTemplateParameter ParameterId { get; }
		public CLTemplateParameterAbleElement OhValue { get; }
		public List<ARG_TemplateBoundParameter> SeqSon { get; }
	}
}
