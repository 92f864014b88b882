// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using System.IO;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class MMStereotype : MM2Classification
	{
		public System.Type VOclOfStereotypeClass { get; set; }

		/// <summary>The building blocks (template files for an Office application) stored with the stereotype.</summary>
		public List<MMStereotypeBuildingBlock> BuildingBlocks => GetOwnedElement<MMStereotypeBuildingBlock>();

		public MMStereotypeBuildingBlock CreateBuildingBlock(string name, K_OFFICE officeApplication, Stream content)
		{
			var block = Context.Add(new MMStereotypeBuildingBlock { OfficeApplication = officeApplication }, this);
			block.Update(name, content);
			return block;
		}
	}
}
