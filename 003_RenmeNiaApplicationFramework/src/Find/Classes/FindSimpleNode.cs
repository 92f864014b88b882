/*
 * Adds the search text and the case and whole-word flags to the type and stereotype query node.
 * The values come either from attributes of a query XML node or from constructor arguments.
 * GetHashCode adds a hash of the text and flags, joined into one string, to the base hash. Equals
 * treats two FindSimpleNode instances as equal whenever those sums match.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace RenmeNia.ApplicationFramework.Find.Classes;

public abstract class FindSimpleNode : FindVoclNode
{
    /////////////////////////////////////////////////////////////////////////////
    // Properties
    /////////////////////////////////////////////////////////////////////////////

    public string Text { get; set; }
    public bool IsCase { get; set; }
    public bool MatchWord { get; set; }


    /////////////////////////////////////////////////////////////////////////////
    // Constructors
    /////////////////////////////////////////////////////////////////////////////

    protected FindSimpleNode(XmlNode queryNode)
        : base(queryNode)
    {
        // When the "Text" attribute is absent, Text stays null.
        var xa1 = RenmeNia.Util.XmlHelper.GetXmlAttribute(queryNode, "Text");
        var xa2 = RenmeNia.Util.XmlHelper.GetXmlAttribute(queryNode, "IsCase");
        var xa3 = RenmeNia.Util.XmlHelper.GetXmlAttribute(queryNode, "MatchWord");

        Text = xa1?.Value;
        IsCase = BoolFromAttribute(xa2);
        MatchWord = BoolFromAttribute(xa3);
    }

    protected FindSimpleNode(FindMode findMode,
        bool useSelection, bool recursive,
        bool resultInResultRegion, bool overwriteResultRegion,
        bool resultInTableView, string tableViewName, bool tableViewIsModel,
        bool includeSubelementsRecommended,
        Type vocl, bool exactVocl, string stereotypeName, string stereotypeUuid,
        string text, bool isCase, bool matchWord)
        : base(findMode, useSelection, recursive,
            resultInResultRegion, overwriteResultRegion,
            resultInTableView, tableViewName, tableViewIsModel,
            includeSubelementsRecommended,
            vocl, exactVocl, stereotypeName, stereotypeUuid)
    {
        Text = text;
        IsCase = isCase;
        MatchWord = matchWord;
    }


    /////////////////////////////////////////////////////////////////////////////
    // Overridden functions
    /////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode() => base.GetHashCode() + (Text + IsCase + MatchWord).GetHashCode();

    /// <summary>
    /// Equality rests only on the hash; the joined string for text "abc" with case on and word off
    /// is "abcTrueFalse", and any subclass instance passing the cast is compared the same way.
    /// </summary>
    public override bool Equals(object? obj)
    {
        var fsn = obj as FindSimpleNode;
        return fsn != null && GetHashCode() == fsn.GetHashCode();
    }
}
