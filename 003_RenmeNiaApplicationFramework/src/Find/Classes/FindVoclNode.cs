/*
 * Base for query nodes that restrict a search by metaclass type and stereotype. The XML
 * constructor resolves a non-empty "Vocl" name to a Type through M2TypeHelper. It reads ExactVocl
 * as a flag and keeps the stereotype name and uuid as raw strings. Subclasses pass their FindMode
 * and result options through to FindBaseNode.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RenmeNia.API.impl;

namespace RenmeNia.ApplicationFramework.Find.Classes;

public abstract class FindVoclNode : FindBaseNode
{
    /////////////////////////////////////////////////////////////////////////////
    // Properties
    /////////////////////////////////////////////////////////////////////////////

    public Type? Vocl { get; set; }
    public bool ExactVocl { get; set; }
    public string? StereotypeName { get; set; }
    public string? StereotypeUuid { get; set; }


    /////////////////////////////////////////////////////////////////////////////
    // Constructors
    /////////////////////////////////////////////////////////////////////////////

    protected FindVoclNode(XmlNode queryNode)
        : base(queryNode)
    {
        var xa1 = RenmeNia.Util.XmlHelper.GetXmlAttribute(queryNode, "Vocl");
        var xa2 = RenmeNia.Util.XmlHelper.GetXmlAttribute(queryNode, "ExactVocl");
        var xa3 = RenmeNia.Util.XmlHelper.GetXmlAttribute(queryNode, "StereotypeName");
        var xa4 = RenmeNia.Util.XmlHelper.GetXmlAttribute(queryNode, "StereotypeUuid");

        // Both a missing and an empty attribute leave Vocl null, so no type lookup is made.
        Vocl = !string.IsNullOrEmpty(xa1?.Value)
            ? M2TypeHelper.GetTypeOf(M2TypeHelper.GetVOclOf(xa1.Value))
            : null;
        // The null check makes a missing attribute give false before BoolFromAttribute is called.
        ExactVocl = xa2 != null && BoolFromAttribute(xa2);
        StereotypeName = xa3?.Value;
        StereotypeUuid = xa4?.Value;
    }

    protected FindVoclNode(FindMode findMode,
        bool useSelection, bool recursive,
        bool resultInResultRegion, bool overwriteResultRegion,
        bool resultInTableView, string tableViewName, bool tableViewIsModel,
        bool includeSubelementsRecommended,
        Type? vocl, bool exactVocl, string stereotypeName, string stereotypeUuid)
        : base(findMode, useSelection, recursive,
            resultInResultRegion, overwriteResultRegion,
            resultInTableView, tableViewName, tableViewIsModel,
            includeSubelementsRecommended)
    {
        Vocl = vocl;
        ExactVocl = exactVocl;
        StereotypeName = stereotypeName;
        StereotypeUuid = stereotypeUuid;
    }


    /////////////////////////////////////////////////////////////////////////////
    // Overridden functions
    /////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode() => base.GetHashCode() + (Vocl?.ToString() + ExactVocl + StereotypeName + StereotypeUuid).GetHashCode();

    /// <summary>
    /// The hash appends Vocl's type name only when set; a null Vocl adds nothing to the string, and
    /// equal sums make nodes equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        var fvn = obj as FindVoclNode;
        return fvn != null && GetHashCode() == fvn.GetHashCode();
    }
}
