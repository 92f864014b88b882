// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.

namespace RenmeNia.API.icw2meta
{
	public class ADXModel : ADModel
	{
		/// <summary>The types that may be used in the model: its stereotypes.</summary>
		public ARG_VisibleTypes GetVisibleTypes()
		{
			var result = new ARG_VisibleTypes();
			foreach (var st in GetStereotypes())
				result.SeqStereotype.Add(new ARG_TypeStereotype { OhStereo = st, IdStereo = st.ClientId, StrName = st.Name, StrBitmap = st.DisplayBitmap });
			return result;
		}
	}
}
