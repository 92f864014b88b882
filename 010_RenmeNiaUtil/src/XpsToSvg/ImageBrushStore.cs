/*
 * List of brush infos searched by key in order; first match or null.
 */
using System.Collections.Generic;

namespace RenmeNia.Util.XpsToSvg
{
	class ImageBrushStore : List<BrushInfo>
	{
		internal BrushInfo GetBrushInfo(string key)
		{
			foreach (BrushInfo bi in this)
			{
				if (key == bi.Key)
					return bi;
			}
			return null;
		}
	}
}
