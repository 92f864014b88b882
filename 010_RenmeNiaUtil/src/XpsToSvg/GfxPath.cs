/*
 * Turns one WPF Path into an SVG path element. The constructor captures fill, stroke and fill rule
 * from the Path. Generate then combines three parts: the SvgStyle string, the geometry text from
 * SvgPoints, and the element matrix from the base class. The static SvgPoints overloads are also
 * usable on their own for any Geometry.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Globalization;

namespace RenmeNia.Util.XpsToSvg
{
	internal class GfxPath : GfxElement
	{
		protected readonly System.Windows.Shapes.Path _path;
		private readonly GfxColor _fillColor;
		protected GfxColor StrokeColor { get; set; }
		/// <summary>
		/// Stays evenodd unless the data is a StreamGeometry or SetFillMode replaces it.
		/// </summary>
		private string _fillRule = $"evenodd";

		internal GfxPath(Xps2SvgConverter cv, System.Windows.Shapes.Path p, GfxContainer parent, double scaleX = SCALE, double scaleY = SCALE,double offsetX=0,double offsetY=0) : base(cv, parent, p.RenderTransform as MatrixTransform)
		{
			_path = p;
			ScaleTransformation(scaleX, scaleY);
			TranslateTransformation(offsetX, offsetY);
			// A VisualBrush fill is handed to GfxColor as null, so the path gets no plain fill;
			// GfxPatternPath draws such brushes itself.
			_fillColor = new GfxColor(p.Fill is VisualBrush? null: p.Fill, p.Opacity);
			StrokeColor = new GfxColor(p.Stroke, p.Opacity);
			StreamGeometry geometry = p.Data as StreamGeometry;
			if (geometry != null)
				_fillRule = geometry.FillRule == FillRule.EvenOdd ? "evenodd" : "nonzero";
		}
		internal void SetFillMode(string mode)
		{
			_fillRule = mode;
		}
		internal override void Generate(StringBuilder sb)
		{
			sb.AppendLine($"<path style=\"{SvgStyle}\" d=\"{SvgPoints(_path)}\" transform=\"{SvgMatrix}\" />");
		}
			
		private bool IsDashed
		{
			// True only when a dash array exists and has entries; an empty collection counts as
			// solid.
			get { return _path.StrokeDashArray != null && _path.StrokeDashArray.Count > 0; }
		}
		private string SvgDashes
		{
			get
			{
				if (!IsDashed)
					return "";
				string dashString = string.Empty;
				// WPF dash lengths are multiples of the stroke thickness while SVG needs absolute
				// lengths, so each is multiplied: dashes 2 and 1 at thickness 0.5 give 1 and 0.5.
				foreach (double dash in _path.StrokeDashArray)
				{
					string dashLen = GetDouble(dash * _path.StrokeThickness);
					dashString = string.IsNullOrEmpty(dashString) ? dashLen : $"{dashString},{dashLen}";
				}
				return $"stroke-dasharray:{dashString};";
			}
		}
		private string SvgLineCap
		{
			get
			{
				// Round is chosen in two cases: a dashed stroke with a round dash cap, or a solid
				// stroke with a round start or end cap. Every other cap, including Square and
				// Triangle, becomes butt.
				if (!(IsDashed &&_path.StrokeDashCap == PenLineCap.Round) && !(!IsDashed && (_path.StrokeStartLineCap == PenLineCap.Round || _path.StrokeEndLineCap == PenLineCap.Round)))
					return "butt";
				return "round";
			}
		}
		private string SvgStyle
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				if (_fillColor.IsSet)
				{
					// fill-rule is written only when a fill is set, since it has no effect without
					// one.
					sb.Append($"fill-rule:{_fillRule};fill:{_fillColor.SvgColor};fill-opacity:{_fillColor.SvgOpacity};");
				}
				else
					sb.Append($"fill:none;");
				if (StrokeColor.IsSet)
				{
					string lineJoin = (_path.StrokeLineJoin == PenLineJoin.Round) ? "round" : (_path.StrokeLineJoin == PenLineJoin.Bevel) ? "bevel" : "miter";
					sb.Append($"stroke-width:{GetDouble(_path.StrokeThickness)};" + 
						$"stroke-linecap:{SvgLineCap};stroke-linejoin:{lineJoin};stroke:{StrokeColor.SvgColor};stroke-opacity:{StrokeColor.SvgOpacity};" +
						$"stroke-miterlimit:{GetDouble(_path.StrokeMiterLimit)};{SvgDashes}");
				}
				else
				{
					sb.Append("stroke:none;");
				}
				
				return sb.ToString();
			}
		}
		/// <summary>
		/// Convert a path for SVG
		/// </summary>
		internal static string SvgPoints(System.Windows.Shapes.Path p)
		{
			return SvgPoints(p.Data);
		}
		/// <summary>
		/// In the source geomtery string remove F1 if present
		/// replace , and ; with spaces
		/// replace all floating point numbers with XX.XX -otherwise non numeric characters are left untouched
		/// </summary>
		internal static string SvgPoints(Geometry geo)
		{
			// A leading F1 prefix is dropped and commas and semicolons become spaces. The text is
			// then split on spaces, and each token that parses as a plain unsigned decimal is
			// rounded to two places, e.g. 3.14159 becomes 3.14.
			string geo_str=geo.ToString(CultureInfo.InvariantCulture);
			if (geo_str.StartsWith("F1"))
				geo_str = geo_str.Substring(2);
			geo_str = geo_str.Replace(';', ' ').Replace(',', ' ');
			string[] str_par = geo_str.Split(' ');
			StringBuilder sb=new StringBuilder();
			{
				foreach(var s in str_par)
				{
					try
					{ 
					double d;
						// AllowDecimalPoint permits no sign or exponent, so tokens such as
						// negative numbers or ones joined to a command letter fail to parse and
						// are copied unchanged.
						if (double.TryParse(s,NumberStyles.AllowDecimalPoint,CultureInfo.InvariantCulture,out d))
						{
							sb.Append(GetDouble(Math.Round(d,2)) + " ");
						}
						else
						{
							sb.Append(s + " ");
						}
						
					}
					catch
					{
						sb.Append(s + " ");
					}
				}
			}
			// Each token is followed by a space, so the result always ends with one.
			return sb.ToString();

		}
	}
}
