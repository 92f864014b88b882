/*
 * Writes an SVG pattern that fills shapes with a base64 PNG under the id imagePattern{Index},
 * which GfxImage's style refers to. Generate first has BrushInfo size the image from the data. It
 * then uses objectBoundingBox units for unscaled brushes and userSpaceOnUse otherwise.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using RenmeNia.Core.Logging;

namespace RenmeNia.Util.XpsToSvg
{
  class GfxImagePattern : GfxPattern
  {
    internal ImageBrushInfo BrushInfo { get; }

    private readonly string _base64String;
    private string _hash;

    internal GfxImagePattern(Xps2SvgConverter cv,
      ImageBrushInfo brushInfo, string base64String)
      : base(cv)
    {
      BrushInfo = brushInfo;
      _base64String = base64String;
      _hash = GetMd5Hash(base64String);
    }

    private string GetMd5Hash(string text)
    {
      // Gives the MD5 of the string's bytes in Encoding.Default as 32 uppercase hex digits, or an
      // empty string for null or empty input.
      if (string.IsNullOrEmpty(text))
      {
        return string.Empty;
      }

      MD5 md5 = MD5.Create();
      byte[] bytes = Encoding.Default.GetBytes(text);
      var hash = BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", string.Empty);
      return hash;
    }

    internal override void Generate(StringBuilder sb)
    {
      BrushInfo.SetImageSize(_base64String);

      string patternUnits = BrushInfo.IsUnscaled ? "objectBoundingBox" : "userSpaceOnUse";
      sb.AppendLine(
        $"<pattern id=\"imagePattern{Index}\" patternUnits=\"{patternUnits}\" {BrushInfo.Attributes} >");

      sb.AppendLine("    <image " + BrushInfo.ImageSizeAttributes +
        " xlink:href=\"data:image/png;base64," + _base64String +
        "\"/>");
      sb.AppendLine("</pattern>");
    }
  }
}
