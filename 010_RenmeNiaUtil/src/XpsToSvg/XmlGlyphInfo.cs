/*
 * Reads the attributes of one Glyphs element used by GfxText. These are the font URI, a solid
 * fill, the transform, the origin, the em size and the Unicode string. Fill stays null when the
 * attribute is empty or a resource reference.
 */
using System.Windows.Media;
using System.Xml;

namespace RenmeNia.Util.XpsToSvg
{
	internal class XmlGlyphInfo : XmlInfo
	{
		internal MatrixTransform RenderTransform { get; }
		internal double OriginX { get; }
		internal double OriginY { get; }
		internal double FontRenderingEmSize { get; }
		internal string UnicodeString { get; }
		internal string FontRsrc { get; }
		internal Brush Fill { get; }
		internal XmlGlyphInfo(XmlElement el) : base(el)
		{

			FontRsrc = el.GetAttribute("FontUri");
			Color? c = GetColorAttribute(el, "Fill");
			if (c != null)
				Fill = new SolidColorBrush((Color)c);
			RenderTransform = GetMatrixTransformAttribute(el, "RenderTransform");
			// The casts from double? throw InvalidOperationException when these attributes are
			// missing or empty.
			OriginX = (double)GetDoubleAttribute(el, "OriginX");
			OriginY = (double)GetDoubleAttribute(el, "OriginY");
			FontRenderingEmSize = (double)GetDoubleAttribute(el, "FontRenderingEmSize");
			UnicodeString = el.GetAttribute("UnicodeString");
		}


	}
}
