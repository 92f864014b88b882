/*
 * Describes a property search on top of the type and stereotype settings of FindVoclNode: a list
 * of argument conditions joined by one combinator. The XML constructor builds one
 * FindPropertyArgumentNode for each child node of the query element. The code constructor fixes
 * the mode to PropertySearch and passes false where FindNameNode passes exactVocl. It also takes a
 * FindTermList, which the XML path never fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Find.Classes
{

    public class FindPropertiesNode : FindVoclNode
    {
        public SearchCombinator Combinator { get; set; }
        public List<FindPropertyArgumentNode> Arguments { get; set; }
        public List<ARG_XFindTerm> FindTermList { get; set; }

        public FindPropertiesNode(XmlNode queryNode)
          : base(queryNode)
        {
            var combinatorAtt = XmlHelper.GetXmlAttribute(queryNode, "Combinator");
            
            // A missing combinator means And, and an unknown name makes the parse throw.
            Combinator = combinatorAtt != null && combinatorAtt.Value != null ? (SearchCombinator)SearchCombinator.Parse(typeof(SearchCombinator), combinatorAtt.Value) : SearchCombinator.And;

            Arguments = new List<FindPropertyArgumentNode>();
            // Every child node becomes an argument, with no filtering by node type or name.
            foreach (XmlNode childNode in queryNode.ChildNodes )
            {
                  Arguments.Add(new FindPropertyArgumentNode(childNode));
            }

          }

        public FindPropertiesNode(bool useSelection,
          bool recursive,
          bool resultInResultRegion,
          bool overwriteResultRegion,
          bool resultInTableView,
          string tableViewName,
          bool tableViewIsModel, bool includeSubelementsRecommended, Type vocl, string stereotypeName, string stereotypeUuid, SearchCombinator combinator, List<FindPropertyArgumentNode> elements,List<ARG_XFindTerm> findTermList)
          : base(FindMode.PropertySearch, useSelection, recursive, resultInResultRegion, overwriteResultRegion,
          resultInTableView, tableViewName, tableViewIsModel, includeSubelementsRecommended, vocl, false, stereotypeName, stereotypeUuid)
        {
            Combinator = combinator;
            Arguments = elements;
            FindTermList = findTermList;
        }

        public override int GetHashCode()
        {
            // Only the combinator is added to the base hash; Equals compares the arguments
            // separately.
            return base.GetHashCode() + Combinator.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            var other = obj as FindPropertiesNode;
            if (other == null)
                return false;
            // The cheap hash check comes first, then the argument count, then each argument
            // against the one at the same index. The order of arguments therefore matters.
            if (GetHashCode() != other.GetHashCode())
                return false;
            if (Arguments.Count != other.Arguments.Count)
                return false;

            return
              !Arguments.Where((t, i) => !t.Equals(other.Arguments[i])).Any();
          }
    }
}
