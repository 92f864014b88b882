/*
 * Writes one glyph run as an SVG text element. The constructor resolves the run's font from the
 * page's font dictionary, keyed by the id GfxFont.GetID derives from the FontUri. Generate then
 * combines three things: the origin scaled by SCALE, the escaped Unicode string, and a style built
 * from the font family, a fallback list, the size, weight, italics and fill colour.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace RenmeNia.Util.XpsToSvg
{
	internal class GfxText : GfxElement
	{
		private readonly XmlGlyphInfo _description;
		private readonly GfxFont _font;
		private readonly GfxColor _fillColor;

		internal GfxText(Xps2SvgConverter cv, XmlGlyphInfo glyphInfo, GfxContainer parent, Dictionary<string, GfxFont> fonts) : base(cv, parent, glyphInfo.RenderTransform)
		{
			string fontUri = GfxFont.GetID(glyphInfo.FontRsrc);
			// The dictionary indexer throws KeyNotFoundException if the glyph names a font absent
			// from the page.
			_font = fonts[fontUri];
			_fillColor = new GfxColor(glyphInfo.Fill);

			_description = glyphInfo;
		}
		internal override void Generate(StringBuilder sb)
		{
			sb.AppendLine($"<text {SvgStyle} x=\"{GetDouble(_description.OriginX * SCALE)}\" y=\"{GetDouble(_description.OriginY * SCALE)}\" >");
			sb.Append(SvgText);
			sb.AppendLine("</text>");
		}
		/// <summary>
		/// Escape special characters
		/// </summary>
		private string SvgText
		{
			get
			{
				string txt = _description.UnicodeString;
				// A leading {} escape before a brace is removed, so {}{abc becomes {abc.
				txt = txt.StartsWith("{}{") ? txt.Substring(2) : txt;
				// The ampersand is replaced first so the entities added afterwards are not escaped
				// again.
				return txt.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("'", "&apos;").Replace("\"", "&quot;");
			}
		}

		private string SvgColor
		{
			get
			{
				return $"fill=\"{_fillColor.SvgColor}\" fill-opacity=\"{_fillColor.SvgOpacity}\"";
			}
		}

		private const string SansSerifFallback = "Arial, Helvetica, Sans-Serif";
		private const string SerifFallback = "Times New Roman, Times, Serif";
		private const string MonospaceFallback = "Courier New, Courier, Monospace";

		/// <summary>
		/// Families not listed here, or a null family, keep the sans-serif fallback; for example,
		/// Georgia gets the serif list.
		/// </summary>
		private static Dictionary<string, string> FontFamilyMapping = new Dictionary<string, string>
		{
			{ "Consolas", MonospaceFallback },
			{ "Courier New", MonospaceFallback },
			{ "Times New Roman", SerifFallback },
			{ "Georgia", SerifFallback }
		};

		protected string SvgStyle
		{
			get
			{
				string fallback = SansSerifFallback;
				// Use more sensible fallback fonts where possible
				if (_font.Family != null && FontFamilyMapping.TryGetValue(_font.Family, out string mappedFallback))
				{
					fallback = mappedFallback;
				}
				string family = $"{_font.Family}, {fallback}";
				return $"font-family=\"{family}\" font-size=\"{GetDouble(_description.FontRenderingEmSize * SCALE)}\" {SvgFontWeight} {(_font.IsItalics ? "font-style=\"italic\"" : "")} {SvgColor}";
			}
		}
		private string SvgFontWeight
		{
			get
			{
				// Weights of 550 and up are written as bold, so 600 is bold and 500 stays normal.
				return (_font.Weight >= 550) ? "font-weight=\"bold\"" : "";
			}
		}

	}
}
