// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_StereotypeList
	{
		public List<string> SeqBitmap { get; set; } = new List<string>();
		public List<string> SeqDisplayName { get; set; } = new List<string>();
		public List<string> SeqName { get; set; } = new List<string>();
		public List<MMStereotype> SeqStereo { get; set; } = new List<MMStereotype>();
		public List<string> SeqUUID { get; set; } = new List<string>();
		public List<bool> SeqUsed { get; set; } = new List<bool>();
		public List<System.Type> SeqVOcl { get; set; } = new List<System.Type>();
	}
}
