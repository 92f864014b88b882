// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Linq;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class MMStereotypeHelper
	{
		/// <summary>The stereotypes of the model and whether elements use them.</summary>
		public static ARG_StereotypeList GetStereotypeList(SrvContext model)
		{
			var list = new ARG_StereotypeList();
			foreach (var st in model.Elements.Values.OfType<MMStereotype>())
			{
				list.SeqStereo.Add(st);
				list.SeqVOcl.Add(st.VOclOfStereotypeClass);
				list.SeqName.Add(st.Name);
				list.SeqDisplayName.Add(st.DisplayName);
				list.SeqBitmap.Add(st.DisplayBitmap);
				list.SeqUUID.Add(st.UUID);
				list.SeqUsed.Add(model.Elements.Values.Any(e => e.Stereotype == st));
			}
			return list;
		}
	}
}
