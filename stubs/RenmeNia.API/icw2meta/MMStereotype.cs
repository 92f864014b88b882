// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;
using System.IO;

namespace RenmeNia.API.icw2meta
{
	public class MMStereotype : MM2Classification
	{
		public K_VOCL VOclOfStereotypeClass { get; set; }
	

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
