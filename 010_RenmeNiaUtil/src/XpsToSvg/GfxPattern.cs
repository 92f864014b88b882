/*
 * Base for defs entries; Index stays -1 until page defs assign it.
 */
using System;

namespace RenmeNia.Util.XpsToSvg
{
	internal class GfxPattern : GfxElement
	{
		internal int Index { get; set; }
		internal GfxPattern(Xps2SvgConverter cv) : base(cv, null, null)
		{
			this.Index = -1;
		}

	}
}
