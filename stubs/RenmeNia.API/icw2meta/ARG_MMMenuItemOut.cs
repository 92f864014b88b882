// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ARG_MMMenuItemOut
	{
		public bool HasRequirement { get; set; }
		public bool HasSelMany { get; set; }
		public int IdStereo { get; set; }
		public int IdStereoSrc { get; set; }
		public int IdStereoTrg { get; set; }
		public K_ENGINEERING KEngineering { get; set; }
		public System.Type KVOclModel { get; set; }
		public System.Type KVOclPres { get; set; }
		public string NameBmp { get; set; }
		public string NameItem { get; set; }
		public ADM2AttrModifyAble OhAble { get; set; }
		public MMMenuItem OhItem { get; set; }
		public List<System.Type> SeqAddContext { get; set; } = new List<System.Type>();
		public string StrComment { get; set; }
	}
}
