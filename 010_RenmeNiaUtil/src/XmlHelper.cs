using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace RenmeNia.Util
{
  /// <summary>
  /// Reads and writes elements and attributes of XML configuration files; values are stored in invariant form.
  /// </summary>
  public static class XmlHelper
  {
    public static XmlDocument GetDocument (XmlNode node)
    {
      return node as XmlDocument ?? node.OwnerDocument;
    }

    /// <summary> appends a new element to parent </summary>
    public static XmlElement CreateXmlElement (XmlNode parent, string name)
    {
      XmlElement element = GetDocument(parent).CreateElement(name);
      parent.AppendChild(element);
      return element;
    }

    /// <summary> sets the attribute of parent (created when missing) </summary>
    public static XmlAttribute CreateXmlAttribute (XmlNode parent, string name, string value)
    {
      XmlAttribute attribute = GetXmlAttribute(parent, name);
      if (attribute == null)
      {
        attribute = GetDocument(parent).CreateAttribute(name);
        parent.Attributes?.Append(attribute);
      }
      attribute.Value = value ?? "";
      return attribute;
    }

    public static XmlAttribute CreateXmlAttribute (XmlNode parent, string name, bool value)
    {
      return CreateXmlAttribute(parent, name, XmlConvert.ToString(value));
    }

    public static XmlAttribute CreateXmlAttribute (XmlNode parent, string name, long value)
    {
      return CreateXmlAttribute(parent, name, XmlConvert.ToString(value));
    }

    public static XmlAttribute GetXmlAttribute (XmlNode node, string name)
    {
      return node?.Attributes?[name];
    }

    /// <summary> the value of the attribute, or null when it is missing </summary>
    public static string GetXmlAttributeValueString (XmlNode node, string name)
    {
      return GetXmlAttribute(node, name)?.Value;
    }

    public static string GetXmlAttributeValue (XmlNode node, string name, string defaultValue)
    {
      return GetXmlAttribute(node, name)?.Value ?? defaultValue;
    }

    public static bool GetXmlAttributeValue (XmlNode node, string name, bool defaultValue)
    {
      string value = GetXmlAttributeValueString(node, name);
      return value == null ? defaultValue : XmlConvert.ToBoolean(value.ToLowerInvariant());
    }

    public static long GetXmlAttributeValue (XmlNode node, string name, long defaultValue)
    {
      string value = GetXmlAttributeValueString(node, name);
      return value == null ? defaultValue : XmlConvert.ToInt64(value);
    }

    /// <summary> the text of the attribute, or defaultValue when it is missing </summary>
    public static object GetXmlAttributeValue (XmlNode node, string name, object defaultValue)
    {
      return GetXmlAttributeValueString(node, name) ?? defaultValue;
    }

    /// <summary> first element with this name below parent (at any depth), or null </summary>
    public static XmlElement GetXmlElement (XmlNode parent, string name)
    {
      return GetXmlElements(parent, name).FirstOrDefault();
    }

    /// <summary> all elements with this name below parent (at any depth) </summary>
    public static List<XmlElement> GetXmlElements (XmlNode parent, string name)
    {
      XmlNodeList list = (parent as XmlDocument)?.GetElementsByTagName(name) ?? (parent as XmlElement)?.GetElementsByTagName(name);
      return list?.OfType<XmlElement>().ToList() ?? new List<XmlElement>();
    }

    /// <summary> first direct child element with this name, or null </summary>
    public static XmlElement GetXmlChildElement (this XmlNode parent, string name)
    {
      return GetXmlChildElements(parent, name).FirstOrDefault();
    }

    /// <summary> the direct child elements with this name </summary>
    public static List<XmlElement> GetXmlChildElements (XmlNode parent, string name)
    {
      return parent?.ChildNodes.OfType<XmlElement>().Where(e => e.Name == name).ToList() ?? new List<XmlElement>();
    }
  }
}
