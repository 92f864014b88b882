// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.IO;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class MMStereotypeBuildingBlock : MMStereotype
	{
		public K_OFFICE OfficeApplication { get; set; }
		private byte[] _content = new byte[0];

		public void Update(string name, Stream content)
		{
			Name = name;
			using (var copy = new MemoryStream())
			{
				content?.CopyTo(copy);
				_content = copy.ToArray();
			}
		}

		/// <summary>The stored file.</summary>
		public ARG_FileAbleProperties GetModifyStereoFileAblePropertiesDlgInit() => new ARG_FileAbleProperties(Name, _content);
	}
}
