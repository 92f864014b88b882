// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2class;
using RenmeNia.API.srv;
using RenmeNia.API.client;
using RenmeNia.API.icw2model;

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
		public K_VOCL KVOclModel { get; set; }
		public K_VOCL KVOclPres { get; set; }
		public string NameBmp { get; set; }
		public string NameItem { get; set; }
		public ADM2AttrModifyAble OhAble { get; set; }
		public ADM2AttrModifyAble OhItem { get; set; }
		public List<ADClientAble> SeqAddContext { get; set; } = new List<ADClientAble>();
		public string StrComment { get; set; }
	}
}
