// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2meta
{
	/// <summary>The address of an element: "ino://[repository/model/]uuid".</summary>
	public class ElementUrl
	{
		private readonly ELElement _element;
		private readonly bool _withModel;

		public ElementUrl(ELElement element, bool withModel) { _element = element; _withModel = withModel; }

		public Uri GetUri()
		{
			var model = _element.Context as Model;
			var path = _withModel && model != null ? Uri.EscapeDataString(model.Server?.Name ?? "") + "/" + Uri.EscapeDataString(model.Name) + "/" : "";
			return new Uri("ino://" + path + _element.UUID);
		}
	}
}
