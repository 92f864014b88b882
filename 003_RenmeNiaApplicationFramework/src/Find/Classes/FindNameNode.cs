/*
 * Adds a category filter to the text search settings of FindSimpleNode. The XML constructor parses
 * the Category attribute. The code constructor fixes the mode to NameSearch and passes the type,
 * stereotype and text settings to the base. The category then joins the base hash that equality is
 * decided by.
 */
using System;
using System.Xml;
using RenmeNia.Util;
using RenmeNia.Util.Server;

namespace RenmeNia.ApplicationFramework.Find.Classes
{

    public class FindNameNode : FindSimpleNode
    {
        public CommonTypeFilters Category { get; set; }

        public FindNameNode(XmlNode queryNode)
          : base(queryNode)
        {
            var categoryAtt = XmlHelper.GetXmlAttribute(queryNode, "Category");

            // An empty or missing Category means CommonTypeFilters.All. A name that is not a
            // member of the enum makes Enum.Parse throw, and the match is case-sensitive.
            Category = categoryAtt != null && !string.IsNullOrEmpty(categoryAtt.Value) ? (CommonTypeFilters)Enum.Parse(typeof(CommonTypeFilters), categoryAtt.Value) : CommonTypeFilters.All;

        }

        public FindNameNode(bool useSelection,
          bool recursive,
          bool resultInResultRegion,
          bool overwriteResultRegion,
          bool resultInTableView,
          string tableViewName,
          bool tableViewIsModel, bool includeSubelementsRecommended, Type vocl, bool exactVocl, string stereotypeName, string stereotypeUuid, string text, bool isCase, bool matchWord, CommonTypeFilters category)
          : base(FindMode.NameSearch, useSelection, recursive, resultInResultRegion, overwriteResultRegion,
          resultInTableView, tableViewName, tableViewIsModel, includeSubelementsRecommended, vocl, exactVocl, stereotypeName, stereotypeUuid, text, isCase, matchWord)
        {
            Category = category;
        }

        public override int GetHashCode()
        {
            // Adds the category's hash to the base hash.
            return base.GetHashCode() + Category.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            var other = obj as FindNameNode;
            if (other == null)
                return false;
            return GetHashCode() == other.GetHashCode();
        }
    }
}
