/*
 * Draws a path whose fill is a visual brush by rendering the brush's own path inside a group that
 * carries this element's matrix. The inner path is mapped from the brush viewbox onto its
 * viewport.
 */
using System.Collections.Generic;
using System.Text;

namespace RenmeNia.Util.XpsToSvg
{
	internal class GfxPatternPath : GfxPath
	{
		private readonly GfxPath _patternPath;
		internal GfxPatternPath(Xps2SvgConverter cv, System.Windows.Shapes.Path p, GfxContainer parent, VisualBrushInfo vinfo) : base(cv, p, parent)
		{
			_patternPath = GetVisualBrushPath(cv, vinfo);
			
		}
		/// <summary>
		/// Left empty so no defs entry is collected for this element.
		/// </summary>
		internal override void CollectPatterns(List<GfxPattern> patterns)
		{
		}
		internal override void Generate(StringBuilder sb)
		{
			sb.AppendLine($"<g transform=\"{SvgMatrix}\">");
			_patternPath.Generate(sb);
			sb.AppendLine("</g >");
		}
		private GfxPath GetVisualBrushPath(Xps2SvgConverter cnv, VisualBrushInfo vinfo)
		{
			System.Windows.Rect viewbox = vinfo.Viewbox;
			System.Windows.Rect viewport = vinfo.Viewport;
			// Viewbox-to-viewport ratio, e.g. a 10-wide viewbox shown in a 20-wide viewport gives
			// 2; the offset moves the viewbox origin to zero and is divided by SCALE.
			double scaleX = viewport.Width / viewbox.Width;
			double scaleY = viewport.Height / viewbox.Height;
			double offsetX = -viewbox.Left * scaleX/ SCALE;
			double offsety = -viewbox.Top * scaleY/ SCALE;
			GfxPath ret = new GfxPath(cnv, vinfo.Geo, null, scaleX, scaleY, offsetX, offsety);
			// The inner path is forced to the nonzero rule whatever its geometry says.
			ret.SetFillMode("nonzero");
			return ret;
		}
	}
}
