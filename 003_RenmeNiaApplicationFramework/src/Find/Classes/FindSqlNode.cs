/*
 * Query node for a script search that holds only the query text. The text is read from the "Text"
 * attribute or passed in directly, and the argument constructor fixes FindMode to ScriptSearch.
 */
using System.Xml;

namespace RenmeNia.ApplicationFramework.Find.Classes;

public class FindSqlNode : FindBaseNode
{
    /////////////////////////////////////////////////////////////////////////////
    // Properties
    /////////////////////////////////////////////////////////////////////////////

    public string Text { get; set; }


    /////////////////////////////////////////////////////////////////////////////
    // Constructors
    /////////////////////////////////////////////////////////////////////////////

    public FindSqlNode(XmlNode queryNode)
        : base(queryNode)
    {
        var xa = RenmeNia.Util.XmlHelper.GetXmlAttribute(queryNode, "Text");
        // An absent attribute leaves Text null, which then adds 0 to the hash.
        Text = xa?.Value;
    }

    public FindSqlNode(bool useSelection, bool recursive,
        bool resultInResultRegion, bool overwriteResultRegion,
        bool resultInTableView, string tableViewName, bool tableViewIsModel,
        bool includeSubelementsRecommended,
        string text)
        : base(FindMode.ScriptSearch, useSelection, recursive,
            resultInResultRegion, overwriteResultRegion,
            resultInTableView, tableViewName, tableViewIsModel,
            includeSubelementsRecommended)
    {
        Text = text;
    }

    /////////////////////////////////////////////////////////////////////////////
    // Overridden functions
    /////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode() => base.GetHashCode() + (Text?.Replace(" ", "").GetHashCode() ?? 0);

    /// <summary>
    /// The hash is taken over the text with spaces removed, so "a = b" and "a=b" make equal nodes.
    /// </summary>
    public override bool Equals(object? obj)
    {
        var fsn = obj as FindSqlNode;
        return fsn != null && GetHashCode() == fsn.GetHashCode();
    }
}
