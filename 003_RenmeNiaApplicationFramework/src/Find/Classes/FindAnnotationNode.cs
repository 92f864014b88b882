/*
 * Holds the settings of an annotation search on top of the shared query settings of FindBaseNode:
 * the text to look for, case, whole-word and regular-expression switches, and a user. One
 * constructor reads these from the attributes of a saved query element. The other takes them as
 * arguments and fixes the mode to FindMode.AnnoSearch. Hashing and equality fold these fields into
 * the base hash.
 */
using System.Xml;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Find.Classes
{

    public class FindAnnotationNode : FindBaseNode
    {
        public string Text { get; set; }
        public bool IsRegExpr { get; set; }
        public string User { get; set; }

        public bool IsCase { get; set; }

        public bool MatchWord { get; set; }


        public FindAnnotationNode(XmlNode queryNode)
          : base(queryNode)
        {
            // A missing Text or User attribute leaves the property null. A flag attribute that is
            // missing or not exactly "true" gives false, because BoolFromAttribute accepts only
            // the lowercase string.
            var textAtt = XmlHelper.GetXmlAttribute(queryNode, "Text");
          var isCaseAtt = XmlHelper.GetXmlAttribute(queryNode, "IsCase");
          var isMatchesWordAtt = XmlHelper.GetXmlAttribute(queryNode, "MatchWord");
          var isRegExprAtt = XmlHelper.GetXmlAttribute(queryNode, "IsRegExpr");
          var isUserAtt = XmlHelper.GetXmlAttribute(queryNode, "User");

          Text = textAtt != null ? textAtt.Value : null;
          IsCase = BoolFromAttribute(isCaseAtt);
          MatchWord = BoolFromAttribute(isMatchesWordAtt);
          IsRegExpr = BoolFromAttribute(isRegExprAtt);

            User = isUserAtt != null ? isUserAtt.Value : null;
        }

        public FindAnnotationNode(bool useSelection,
          bool recursive,
          bool resultInResultRegion,
          bool overwriteResultRegion,
          bool resultInTableView,
          string tableViewName,
          bool tableViewIsModel,bool includeSubelementsRecommended,
          string text,
          bool isCase,
          bool matchWord,
          bool isRegExpr,
          string user)
          : base(FindMode.AnnoSearch, useSelection, recursive, resultInResultRegion, overwriteResultRegion,
            resultInTableView, tableViewName, tableViewIsModel, includeSubelementsRecommended)
        {
            // Name stays null on this path because the base constructor used here sets it so.
            Text = text;
            IsCase = isCase;
            MatchWord = matchWord;
            IsRegExpr = isRegExpr;
            User = user;
        }

        public override int GetHashCode()
        {
            // Adds the base hash to the hash of one string built from the five fields. For
            // example, Text "x", flags False, True and False, and User null give
            // "xFalseTrueFalse", since concatenating null adds nothing.
            return base.GetHashCode() +
                   (Text + IsCase.ToString() + MatchWord.ToString() + IsRegExpr.ToString() + User).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as FindAnnotationNode;
            if (other == null)
                return false;
            // Two annotation nodes count as equal when these combined hash values match. An object
            // of another type, or null, gives false.
            return GetHashCode() == other.GetHashCode();
        }
    }
}
