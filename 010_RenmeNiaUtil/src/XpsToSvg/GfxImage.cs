/*
 * Writes an image-filled path from an XPS page as SVG. For PDF output it writes an <image> holding
 * the base64 PNG, sized from the brush viewport and placed by translation only; otherwise it
 * writes the path filled with a GfxImagePattern. A clip on the source path becomes a GfxImageClip.
 * CollectPatterns hands the pattern and clip to whatever gathers the definitions, and Generate
 * refers to them by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Media.Effects;
using System.Windows.Shapes;

namespace RenmeNia.Util.XpsToSvg
{
  class GfxImage : GfxPath
  {
    private readonly ImageBrushInfo _imgBrush;
    private readonly GfxPattern _pattern;
    private readonly string _base64String;
    private readonly GfxImageClip _clipPath;
    /// <summary>
    /// Shared by all instances and only ever incremented, so the clip ids Clip1, Clip2, ... stay
    /// unique across images.
    /// </summary>
    private static int _clipCount = 1;

    internal GfxImage(Xps2SvgConverter cv, System.Windows.Shapes.Path p, GfxContainer parent,
      ImageBrushInfo imgBrush, string base64String)
      : base(cv, p, parent, SCALE, SCALE)
    {
      _imgBrush = imgBrush;
      if (cv.IsPdf)
        _base64String = base64String;
      else
        _pattern = new GfxImagePattern(cv, imgBrush, base64String);
      if (p.Clip != null)
        _clipPath = new GfxImageClip(cv, "Clip" + _clipCount++,
          GfxPath.SvgPoints(p.Clip));
    }

    internal override void CollectPatterns(List<GfxPattern> patterns)
    {
      if (_pattern != null)
        patterns.Add(_pattern);
      if (_clipPath != null)
        patterns.Add(_clipPath);
    }

    internal override void Generate(StringBuilder sb)
    {
      if (_pattern != null)
      {
        sb.AppendLine("<path style=\"" + SvgStyle +
          "\" d=\"" + GfxPath.SvgPoints(_path) + "\" " + ClipAttribute +
          " transform=\"" + SvgMatrix + "\" />");
      }
      else
      {
        // The viewport is rounded to whole units before scaling: 200.4 × 99.6 becomes 150 × 75.
        var w = Math.Round(_imgBrush.Viewport.Width) * SCALE;
        var h = Math.Round(_imgBrush.Viewport.Height) * SCALE;

        var width = GetDouble(w, 8);
        var height = GetDouble(h, 8);

        sb.AppendLine("<image " +
          "style=\"width: " + width +
          "; height: " + height +
          ";\" " +
          "preserveAspectRatio=\"none" + "\" " +
          "transform=\"" + SvgTranslation + "\" " +
          "xlink:href=\"data:image/png;base64," +
          _base64String +
          "\" " + ClipAttribute + " />");
      }
    }

    private string SvgStyle
    {
      get
      {
        // Refers to the id that GfxImagePattern writes for the same Index.
        return string.Format("stroke:none;fill-rule:evenodd;fill:url(#imagePattern{0});",
          _pattern.Index);

      }
    }

    private string SvgTranslation
    {
      get
      {
        // Keeps only the offsets, scaled by SCALE, dropping any scale or rotation: offset (40, 20)
        // gives matrix(1,0,0,1,30,15).
        return string.Format("matrix(1,0,0,1,{0},{1})",
          GetDouble(Math.Round(TransformationMatrix.OffsetX * SCALE, 2)),
          GetDouble(Math.Round(TransformationMatrix.OffsetY * SCALE, 2)));
      }
    }

    private string ClipAttribute
    {
      get
      {
        if (_clipPath == null)
          return "";
        return _clipPath.ClipAttribute;
      }
    }
  }
}
