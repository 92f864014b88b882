/*
 * Represents one condition of a property search: a value, a comparison operator, a negation flag,
 * a value type, and optional lists of attribute numbers and names. The XML constructor reads these
 * from a query child element and its nested Vattrs and Names lists. The other constructor takes
 * them directly. GetHashCode covers only the scalar fields, while Equals adds an ordered
 * comparison of both lists; FindPropertiesNode.Equals calls this check for each argument.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Find.Classes
{
    public class FindPropertyArgumentNode : IFindValue
    {
        public List<string> Names { get; set; }

        public List<int> VAttrs { get; set; }

        public K_M3TYPE Km3 { get; set; }

        public K_OPERATOR Operator { get; set; }

        public bool IsNot { get; set; }

        public string Value { get; set; }

        public FindPropertyArgumentNode(XmlNode argumentNode)
        {
            var valueAtt = XmlHelper.GetXmlAttribute(argumentNode, "Value");
            var operatorAtt = XmlHelper.GetXmlAttribute(argumentNode, "Operator");
            // XML attribute names are case-sensitive, so the negation flag must be spelled "Isnot"
            // and the value type "KM3".
            var isNotAtt = XmlHelper.GetXmlAttribute(argumentNode, "Isnot");
            var km3Att = XmlHelper.GetXmlAttribute(argumentNode, "KM3");

            // Defaults when attributes are missing: Value null, Operator K_OPLike, Km3 K_M3STRING
            // and IsNot false. An unknown enum name makes the parse throw.
            Value = valueAtt != null ? valueAtt.Value : null;
            Operator = operatorAtt != null && operatorAtt.Value != null ? (K_OPERATOR)K_OPERATOR.Parse(typeof(K_OPERATOR), operatorAtt.Value) : K_OPERATOR.K_OPLike;
            IsNot = FindBaseNode.BoolFromAttribute(isNotAtt);
            Km3 = km3Att != null && km3Att.Value != null ? (K_M3TYPE)K_M3TYPE.Parse(typeof(K_M3TYPE), km3Att.Value) : K_M3TYPE.K_M3STRING;

            // Only the first Vattrs child is read. Each of its Name children must carry a Name
            // attribute holding an integer, or the parse fails. Without a Vattrs child, VAttrs
            // stays null rather than empty.
            List<XmlElement> vAttrElements = XmlHelper.GetXmlChildElements(argumentNode, "Vattrs");
            if (vAttrElements != null && vAttrElements.Count > 0)
            {
                VAttrs = new List<int>();
                foreach (var xmlElement in XmlHelper.GetXmlChildElements(vAttrElements[0], "Name"))
                {
                    var nameAtt = XmlHelper.GetXmlAttribute(xmlElement, "Name");
                    VAttrs.Add(int.Parse(nameAtt.Value));
                }
            }
            // Names is filled the same way from the first Names child and stays null when there is
            // none.
            List<XmlElement> nameElements = XmlHelper.GetXmlChildElements(argumentNode, "Names");
            if (nameElements != null && nameElements.Count > 0)
            {
                Names = new List<string>();
                foreach (var xmlElement in XmlHelper.GetXmlChildElements(nameElements[0], "Name"))
                {
                    var nameAtt = XmlHelper.GetXmlAttribute(xmlElement, "Name");
                    Names.Add(nameAtt.Value);
                }
            }
        }

        public FindPropertyArgumentNode(K_M3TYPE km3, K_OPERATOR opi, bool isNot, string value, List<int> vAttrs, List<string> names)
        {
            Km3 = km3;
            Operator = opi;
            IsNot = isNot;
            Value = value;
            VAttrs = vAttrs;
            Names = names;
        }

        public override int GetHashCode()
        {
            // Hashes only Km3, Operator, IsNot and Value; Equals handles VAttrs and Names.
            return (Km3.ToString() + Operator.ToString() + IsNot.ToString() + Value).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as FindPropertyArgumentNode;
            if (other == null)
                return false;
            if (GetHashCode() != other.GetHashCode())
                return false;
            // A null list and a non-null list never match, even when the non-null one is empty.
            // Two null lists match.
            if ((VAttrs == null && other.VAttrs != null) || (VAttrs != null && other.VAttrs == null) || (Names == null && other.Names != null) || (Names != null && other.Names == null))
                return false;
            // Lists must have the same length and equal items at every index, so [1, 2] and [2, 1]
            // differ.
            if (VAttrs != null && other.VAttrs != null)
            {
                if (VAttrs.Count != other.VAttrs.Count)
                    return false;
                if (VAttrs.Where((t, i) => t != other.VAttrs[i]).Any())
                    return false;
            }
            if (Names != null && other.Names != null)
            {
                if (Names.Count != other.Names.Count)
                    return false;
                // String items are compared by ordinal value, so case matters.
                if (Names.Where((t, i) => t != other.Names[i]).Any())
                    return false;
            }
            return true;
        }
    }
}
