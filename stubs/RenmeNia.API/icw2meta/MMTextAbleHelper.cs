// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	public static class MMTextAbleHelper
	{
		/// <summary>The text definitions of the model (those of the classification where one is given).</summary>
		public static List<ARG_XFindTextInfo> GetXFindTextInfo(SrvContext model, MM2Classification searchSpace) =>
			(searchSpace != null ? searchSpace.GetOwnedElement<MMText>() : model.Elements.Values.OfType<MMText>().ToList())
				.Select(t => new ARG_XFindTextInfo { Name = t.Name, Text = t }).ToList();
	}

	public class ARG_XFindTextInfo
	{
		public string Name { get; set; }
		public MMText Text { get; set; }
	}
}
