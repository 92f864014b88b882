/*
 * Base for query nodes that test a value: it holds the value type Km3, a comparison operator, a
 * negation flag and the value string. The XML constructor reads the "Value", "Operator", "Isnot"
 * and "KM3" attributes. Operator and Km3 are parsed from enum names, defaulting to K_EQ and K_STR
 * when absent. Subclasses pass their own FindMode through the argument constructor.
 */
using System;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Find.Classes;

public abstract class FindValueNode : FindBaseNode, IFindValue
{
    /////////////////////////////////////////////////////////////////////////////
    // Properties
    /////////////////////////////////////////////////////////////////////////////

    public K_M3TYPE Km3 { get; set; }
    public K_OPERATOR Operator { get; set; }
    public bool IsNot { get; set; }
    public string? Value { get; set; }


    /////////////////////////////////////////////////////////////////////////////
    // Constructors
    /////////////////////////////////////////////////////////////////////////////

    protected FindValueNode(XmlNode queryNode)
        : base(queryNode)
    {
        var xa1 = XmlHelper.GetXmlAttribute(queryNode, "Value");
        var xa2 = XmlHelper.GetXmlAttribute(queryNode, "Operator");
        var xa3 = XmlHelper.GetXmlAttribute(queryNode, "Isnot");
        var xa4 = XmlHelper.GetXmlAttribute(queryNode, "KM3");

        Value = xa1?.Value;
        // Enum.Parse matches names case-sensitively and throws ArgumentException on an unknown
        // name, so a bad attribute makes construction fail.
        Operator = xa2?.Value != null
            ? (K_OPERATOR)Enum.Parse(typeof(K_OPERATOR), xa2.Value)
            : K_OPERATOR.K_EQ;
        IsNot = BoolFromAttribute(xa3);
        Km3 = xa4?.Value != null
            ? (K_M3TYPE)Enum.Parse(typeof(K_M3TYPE), xa4.Value)
            : K_M3TYPE.K_STR;
    }

    protected FindValueNode(FindMode findMode,
        bool useSelection, bool recursive,
        bool resultInResultRegion, bool overwriteResultRegion,
        bool resultInTableView, string tableViewName, bool tableViewIsModel,
        bool includeSubelementsRecommended,
        K_M3TYPE km3, K_OPERATOR opi, bool isNot, string? value)
        : base(findMode, useSelection, recursive,
            resultInResultRegion, overwriteResultRegion,
            resultInTableView, tableViewName, tableViewIsModel,
            includeSubelementsRecommended)
    {
        Km3 = km3;
        Operator = opi;
        IsNot = isNot;
        Value = value;
    }


    /////////////////////////////////////////////////////////////////////////////
    // Overridden functions
    /////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode() => base.GetHashCode() + (Km3.ToString() + Operator + IsNot + Value).GetHashCode();

    /// <summary>
    /// The hash string joins the enum names, flag and value, so K_STR, K_EQ, false and "5" give
    /// "K_STRK_EQFalse5"; equal sums make nodes equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        var fvn = obj as FindValueNode;
        return fvn != null && GetHashCode() == fvn.GetHashCode();
    }
}
