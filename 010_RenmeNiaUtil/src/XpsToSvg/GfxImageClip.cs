/*
 * Writes an SVG clipPath definition under a caller-chosen id, plus the clip-path attribute that
 * refers to it, so ids must be unique per document. For PDF output the clip path is scaled by
 * SCALE.
 */
using System;
using System.Text;

namespace RenmeNia.Util.XpsToSvg
{
  class GfxImageClip : GfxPattern
  {
    private readonly string _key;
    private readonly string _clipPath;

    internal GfxImageClip(Xps2SvgConverter cv, string key,
      string clipPath)
      : base(cv)
    {
      _key = key;
      _clipPath = clipPath;
    }

    internal override void Generate(StringBuilder sb)
    {
      if (!Converter.IsPdf)
        sb.AppendLine("<clipPath id=\"" + _key + "\">");
      else
        sb.AppendLine("<clipPath id=\"" + _key + "\" transform=\"scale(" + SCALESTRING + ")\" >");
      sb.AppendLine("  <path d=\"" + _clipPath + "\"/>");
      sb.AppendLine("</clipPath>");
    }

    internal string ClipAttribute
    {
      get
      {
        return "clip-path=\"url(#" + _key + ")\"";
      }
    }
  }
}
