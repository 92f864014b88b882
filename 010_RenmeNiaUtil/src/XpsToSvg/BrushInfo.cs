/*
 * Wraps a brush XML element and exposes its x:Key attribute as Key, empty when absent.
 */
using System.Xml;

namespace RenmeNia.Util.XpsToSvg
{
  internal class BrushInfo : XmlInfo
  {
    internal string Key
    {
      get;
    }

    internal BrushInfo(XmlElement brushEl)
      : base(brushEl)
    {
      Key = brushEl.GetAttribute("x:Key");
    }
  }
}
