// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Linq;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2elem
{
	public static class ELM2AttributeHelper
	{
		/// <summary>The definition of the attribute in the model (meta data, owned by no model element); one is added when the model has none yet.</summary>
		public static ELElement GetByVAttr(SrvContext model, K_VATTR vattr) =>
			model.Elements.Values.OfType<MM2Attribute>().FirstOrDefault(a => a.Vattr == vattr)
			?? model.Add(new MM2Attribute { Vattr = vattr, Name = vattr.ToString() });
	}
}
