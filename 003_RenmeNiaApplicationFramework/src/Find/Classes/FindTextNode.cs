/*
 * Text search node that adds a spec name, a regular-expression flag, a use-all flag and an
 * optional MMText list to the text and flags of FindSimpleNode. The argument constructor fixes
 * FindMode to TextSearch. The XML constructor never sets TextList. The hash adds SpecName,
 * IsRegExpr and UseAll to the base hash but not TextList, so nodes differing only in that list
 * compare equal.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Nls;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Find.Classes;

public class FindTextNode : FindSimpleNode
{
    /////////////////////////////////////////////////////////////////////////////
    // Properties
    /////////////////////////////////////////////////////////////////////////////

    public string SpecName { get; set; }
    public bool IsRegExpr { get; set; }
    public bool UseAll { get; set; }
    public List<MMText>? TextList { get; set; }


    /////////////////////////////////////////////////////////////////////////////
    // Constructors
    /////////////////////////////////////////////////////////////////////////////

    public FindTextNode(XmlNode queryNode)
        : base(queryNode)
    {
        var xa1 = XmlHelper.GetXmlAttribute(queryNode, "SpecName");
        var xa2 = XmlHelper.GetXmlAttribute(queryNode, "IsRegExpr");
        var xa3 = XmlHelper.GetXmlAttribute(queryNode, "UseAll");

        SpecName = xa1?.Value;
        // A missing spec name and one equal to the localized "All" text both become "", so they
        // hash alike; the check is an exact, case-sensitive match.
        if (SpecName == null || SpecName.Equals(NlsDlg.All))
        {
            SpecName = "";
        }

        IsRegExpr = BoolFromAttribute(xa2);
        UseAll = BoolFromAttribute(xa3);
    }

    public FindTextNode(bool useSelection, bool recursive,
        bool resultInResultRegion, bool overwriteResultRegion,
        bool resultInTableView, string tableViewName, bool tableViewIsModel,
        bool includeSubelementsRecommended,
        Type vocl, bool exactVocl, string stereotypeName, string stereotypeUuid,
        string text, bool isCase, bool matchWord,
        string specName, bool isRegExpr, bool useAll, List<MMText>? textList)
        : base(FindMode.TextSearch, useSelection, recursive,
            resultInResultRegion, overwriteResultRegion,
            resultInTableView, tableViewName, tableViewIsModel,
            includeSubelementsRecommended,
            vocl, exactVocl, stereotypeName, stereotypeUuid,
            text, isCase, matchWord)
    {
        SpecName = specName;
        IsRegExpr = isRegExpr;
        UseAll = useAll;
        TextList = textList;
    }


    /////////////////////////////////////////////////////////////////////////////
    // Overridden functions
    /////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode() => base.GetHashCode() + (SpecName + IsRegExpr + UseAll).GetHashCode();

    /// <summary>
    /// Equality compares hashes built from every level of the node; for SpecName "" with regex off
    /// and use-all on, this level adds the hash of "FalseTrue".
    /// </summary>
    public override bool Equals(object? obj)
    {
        var ftn = obj as FindTextNode;
        return ftn != null && GetHashCode() == ftn.GetHashCode();
    }
}
