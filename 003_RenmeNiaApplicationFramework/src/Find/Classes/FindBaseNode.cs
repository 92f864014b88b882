/*
 * Holds the settings that every search query shares: name, search mode, scope, where results go
 * and a table view target. Derived query classes first call one of two constructors, then add
 * their own fields. The XML constructor reads a saved query element's attributes and fills in
 * defaults, while the internal constructor takes every value directly. BoolFromAttribute is the
 * shared flag parser that the derived classes also use, and Delete removes a saved query by name
 * from a configuration element.
 */
using System.Xml;
using RenmeNia.Nls;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Find.Classes
{
    public class FindBaseNode
    {
        public string Name { get; set; }

        public FindMode FindMode { get; set; }

        public bool UseSelection { get; set; }

        public bool Recursive { get; set; }

        public bool ResultInResultRegion { get; set; }

        public bool ResultInTableView { get; set; }

        public string TableViewName { get; set; }

        public bool TableViewIsModel { get; set; }

        public bool OverwriteResultRegion { get; set; }

        public bool IncludeSubelementsRecommended { get; set; }

        /// <summary>
        /// Raw number from the UseSelection attribute. UseSelection and Recursive are both derived
        /// from that same attribute.
        /// </summary>
        public int SearchScopeIndex { get; set; }

        /// <summary>
        /// Returns true only when the attribute exists and its value is exactly "true". "True", "1"
        /// or a missing attribute all give false.
        /// </summary>
        internal static bool BoolFromAttribute(XmlAttribute att)
        {
            return att != null && att.Value != null && att.Value.Equals(bool.TrueString.ToLower());
        }

        /// <summary>
        /// Searches all Query elements below cfgRoot and removes the first one whose Name attribute
        /// equals name, compared case-sensitively. With a null root or no match, nothing is
        /// changed.
        /// </summary>
        internal static void Delete(XmlElement cfgRoot, string name)
        {
            XmlNode node = null;
            if (cfgRoot != null)
            {
                // find Query-Node that matches the one we want to delete
                foreach (XmlNode child in cfgRoot.GetElementsByTagName("Query"))
                {
                    if (child is XmlElement)
                    {
                        var nameAtt = XmlHelper.GetXmlAttribute(child, "Name");
                        if ((nameAtt != null) && (nameAtt.Value.Equals(name)))
                        {
                            node = child;
                            break;
                        }
                    }
                }
            }

            // delete 
            if (node != null)
                cfgRoot.RemoveChild(node);
        }

        public FindBaseNode(XmlNode queryNode)
        {
            var nameAtt = XmlHelper.GetXmlAttribute(queryNode, "Name");
            var modeAtt = XmlHelper.GetXmlAttribute(queryNode, "FindMode");
            var useSelectionAtt = XmlHelper.GetXmlAttribute(queryNode, "UseSelection");
            var resultInResultRegionAtt = XmlHelper.GetXmlAttribute(queryNode, "ResultInResultRegion");
            var resultInTableViewAtt = XmlHelper.GetXmlAttribute(queryNode, "ResultInTableView");
            var tableViewNameAtt = XmlHelper.GetXmlAttribute(queryNode, "TableViewName");
            var tableViewIsModelAtt = XmlHelper.GetXmlAttribute(queryNode, "TableViewIsModel");

            // The result flags accept only the exact lowercase "true".
            ResultInResultRegion = resultInResultRegionAtt != null &&
                                   resultInResultRegionAtt.Value.Equals(bool.TrueString.ToLower());
            ResultInTableView = resultInTableViewAtt != null &&
                                resultInTableViewAtt.Value.Equals(bool.TrueString.ToLower());

            // TableViewName and TableViewIsModel are taken from XML only when ResultInTableView is
            // set, which is why they come after it. Otherwise the name is empty and the flag is
            // false.
            TableViewName = ResultInTableView && tableViewNameAtt != null && !string.IsNullOrEmpty(tableViewNameAtt.Value) ? tableViewNameAtt.Value : "";
            TableViewIsModel = ResultInTableView && tableViewIsModelAtt != null &&
                               tableViewIsModelAtt.Value.Equals(bool.TrueString.ToLower());

            var overwriteAtt = XmlHelper.GetXmlAttribute(queryNode, "OverwriteResultRegion");

            // An empty or missing name falls back to the localized NlsName.NewQuery text, and a
            // missing mode falls back to PropertySearch. An unknown mode name makes the enum parse
            // throw.
            Name = nameAtt != null && !string.IsNullOrEmpty(nameAtt.Value) ? nameAtt.Value : NlsName.NewQuery;
            FindMode = modeAtt != null && modeAtt.Value != null ? (FindMode)FindMode.Parse(typeof(FindMode), modeAtt.Value) : FindMode.PropertySearch;
            // One number encodes the scope. "1" sets both UseSelection and Recursive, "2" sets
            // only UseSelection, "3" sets only Recursive, and "0" or any other number sets
            // neither. SearchScopeIndex keeps the number itself, and a non-numeric value makes
            // int.Parse throw.
            SearchScopeIndex = useSelectionAtt != null && useSelectionAtt.Value != null ? int.Parse(useSelectionAtt.Value) : 0;
            UseSelection = useSelectionAtt != null && (string.Equals(useSelectionAtt.Value, "1") || (string.Equals(useSelectionAtt.Value, "2")));
            Recursive = useSelectionAtt != null && (string.Equals(useSelectionAtt.Value, "1") || (string.Equals(useSelectionAtt.Value, "3")));
            OverwriteResultRegion = BoolFromAttribute(overwriteAtt);
            var includeSubelementsAtt = XmlHelper.GetXmlAttribute(queryNode, "IncludeSubelementsRecommended");
            IncludeSubelementsRecommended = BoolFromAttribute(includeSubelementsAtt);
            // A query always sends its results somewhere: if the XML sets neither target, the
            // result region is chosen.
            if (!ResultInResultRegion && !ResultInTableView)
            {
                ResultInResultRegion = true;
            }
        }

        /// <summary>
        /// Used by derived classes that build a query in code. Name is left null and
        /// SearchScopeIndex keeps its default of zero.
        /// </summary>
        internal FindBaseNode(FindMode findMode,
            bool useSelection,
            bool recursive,
            bool resultInResultRegion,
            bool overwriteResultRegion,
            bool resultInTableView,
            string tableViewName,
            bool tableViewIsModel,bool includeSubelementsRecommended)
        {
            // ReSharper disable once LocalizableElement
            Name = null;
            FindMode = findMode;
            UseSelection = useSelection;
            ResultInResultRegion = resultInResultRegion;
            ResultInTableView = resultInTableView;
            TableViewName = tableViewName;
            TableViewIsModel = tableViewIsModel;
            OverwriteResultRegion = overwriteResultRegion;
            IncludeSubelementsRecommended = includeSubelementsRecommended;
            Recursive = recursive;
        }

        public override int GetHashCode()
        {
            // Hashes one string made of the settings' text forms. Name and SearchScopeIndex are
            // not part of it, so two queries that differ only in those hash alike.
            return (FindMode.ToString() + UseSelection.ToString() + ResultInResultRegion.ToString() +
                    OverwriteResultRegion.ToString() + ResultInTableView.ToString() + TableViewName +
                    TableViewIsModel.ToString() + Recursive + IncludeSubelementsRecommended).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as FindBaseNode;
            if (other == null)
                return false;
            // Equality is decided by comparing hash values, and GetHashCode is virtual. A derived
            // class that overrides it therefore also changes what counts as equal here.
            return GetHashCode() == other.GetHashCode();
        }
    }
}
