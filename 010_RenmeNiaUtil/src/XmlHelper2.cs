/*
 * Writes a WPF Visibility to an XML attribute as its numeric value, e.g. Collapsed as "2", and
 * reads it back, returning the default when the attribute is missing.
 */
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

namespace RenmeNia.Util
{
  public static class XmlHelper2
  {
    public static XmlAttribute CreateXmlAttribute (XmlNode parent, string name, Visibility value)
    {
      XmlAttribute attribute = XmlHelper.GetDocument(parent).CreateAttribute(name);
      // Attributes is null on non-element nodes; the attribute then still gets a value but is not
      // attached.
      parent.Attributes?.Append(attribute);
      attribute.Value = XmlConvert.ToString((byte)value);
      return attribute;
    }

    public static Visibility GetXmlAttributeValue (XmlNode parent, string name, Visibility defaultValue)
    {
      var attribute = XmlHelper.GetXmlAttribute(parent, name);
      if (attribute != null)
        return (Visibility) ((byte) XmlConvert.ToInt32(attribute.Value));
      return defaultValue;
    }

  }
}
