// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Collections.Generic;

namespace RenmeNia.API.icw2meta
{
	public class ARG_Info
	{
		public List<bool> SeqBoolean { get; set; } = new List<bool>();
		public List<long> SeqLong { get; set; } = new List<long>();
		public List<System.Drawing.Point> SeqPoint { get; set; } = new List<System.Drawing.Point>();
		public List<string> SeqString { get; set; } = new List<string>();
	}
}
