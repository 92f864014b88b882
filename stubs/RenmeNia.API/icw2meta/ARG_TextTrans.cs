// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	/// <summary>Texts of elements in the model's languages.</summary>
	public class ARG_TextTrans
	{
		public List<ARG_TextTransText> SeqText { get; } = new List<ARG_TextTransText>();
		public List<ARG_TextTransElem> SeqElem { get; } = new List<ARG_TextTransElem>();
	}

	/// <summary>A text definition.</summary>
	public class ARG_TextTransText
	{
		public MMText OhText { get; set; }
		public bool IsFlow { get; set; }
	}
}
