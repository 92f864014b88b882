/*
 * Value node for an option search that adds a metaclass type, a type-system name and a stereotype
 * option name. The XML constructor resolves the "Vocl" name to a Type through M2TypeHelper and
 * reads the two names as strings, leaving TsOption null. The full constructor takes the option
 * object and copies its Name into StereoOption. The short constructor passes K_STX, K_EQ, no
 * negation and a null value, and leaves the option fields unset. Equality hashes Vocl, TypeSystem
 * and StereoOption, so TsOption counts only through its name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RenmeNia.API;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.impl;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Find.Classes;

public class FindStereoOptionNode : FindValueNode
{
    /////////////////////////////////////////////////////////////////////////////
    // Properties
    /////////////////////////////////////////////////////////////////////////////

    public Type? Vocl { get; set; }
    public string? TypeSystem { get; set; }
    public string? StereoOption { get; set; }
    public MMStereotypeTSOption? TsOption { get; set; }


    /////////////////////////////////////////////////////////////////////////////
    // Constructors
    /////////////////////////////////////////////////////////////////////////////

    public FindStereoOptionNode(XmlNode queryNode)
        : base(queryNode)
    {
        var xa1 = XmlHelper.GetXmlAttribute(queryNode, "Vocl");
        var xa2 = XmlHelper.GetXmlAttribute(queryNode, "TypeSystem");
        var xa3 = XmlHelper.GetXmlAttribute(queryNode, "StereoOption");

        // A missing attribute gives a null Vocl; unlike FindVoclNode, an empty value is still
        // passed to the type lookup.
        Vocl = xa1?.Value != null ? M2TypeHelper.GetTypeOf(M2TypeHelper.GetVOclOf(xa1.Value)) : null;
        TypeSystem = xa2?.Value;
        StereoOption = xa3?.Value;
    }

    public FindStereoOptionNode(
        bool useSelection, bool recursive,
        bool resultInResultRegion, bool overwriteResultRegion,
        bool resultInTableView, string tableViewName, bool tableViewIsModel,
        bool includeSubelementsRecommended,
        K_M3TYPE km3, K_OPERATOR opi, bool isNot, string? value,
        Type? vocl, string? typeSystem, MMStereotypeTSOption? tsOption)
        : base(FindMode.OptionSearch, useSelection, recursive,
            resultInResultRegion, overwriteResultRegion,
            resultInTableView, tableViewName, tableViewIsModel,
            includeSubelementsRecommended,
            km3, opi, isNot, value)
    {
        Vocl = vocl;
        TypeSystem = typeSystem;
        TsOption = tsOption;
        // tsOption is dereferenced here, so this constructor needs a non-null option even though
        // the parameter is nullable.
        StereoOption = tsOption.Name;
    }

    public FindStereoOptionNode(
        bool useSelection, bool recursive,
        bool resultInResultRegion, bool overwriteResultRegion,
        bool resultInTableView, string tableViewName, bool tableViewIsModel,
        bool includeSubelementsRecommended)
        : base(FindMode.OptionSearch, useSelection, recursive,
            resultInResultRegion, overwriteResultRegion,
            resultInTableView, tableViewName, tableViewIsModel,
            includeSubelementsRecommended,
            K_M3TYPE.K_STX, K_OPERATOR.K_EQ, false, null)
    {
    }

    /////////////////////////////////////////////////////////////////////////////
    // Overridden functions
    /////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode() => base.GetHashCode() + (Vocl + TypeSystem + StereoOption).GetHashCode();

    /// <summary>
    /// Nodes compare equal when their summed hashes match, which covers base value fields plus
    /// Vocl, TypeSystem and StereoOption.
    /// </summary>
    public override bool Equals(object? obj)
    {
        var fsn = obj as FindStereoOptionNode;
        return fsn != null && GetHashCode() == fsn.GetHashCode();
    }
}
