/*
 * Extends the value-based search settings of FindValueNode with a label name and a list of label
 * objects. The XML constructor reads only the Label attribute, so LabelList stays null on that
 * path. The code constructor fixes the mode to LabelSearch and passes the value settings on to the
 * base. Only Label is added to the base hash, so LabelList never affects hashing or equality.
 */
using System.Collections.Generic;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Find.Classes
{

    public class FindLabelNode : FindValueNode
    {
        public string Label { get; set; }
        public List<MMLabel> LabelList { get; set; }
        public FindLabelNode(XmlNode queryNode)
          : base(queryNode)
        {
            var labelAtt = XmlHelper.GetXmlAttribute(queryNode, "Label");
            Label = labelAtt != null ? labelAtt.Value : null;
        }

        public FindLabelNode(bool useSelection,
          bool recursive,
          bool resultInResultRegion,
          bool overwriteResultRegion,
          bool resultInTableView,
          string tableViewName,
          bool tableViewIsModel, bool includeSubelementsRecommended, K_M3TYPE km3, K_OPERATOR opi, bool isNot, string value, string label, List<MMLabel> labelList)
          : base(FindMode.LabelSearch, useSelection, recursive, resultInResultRegion, overwriteResultRegion,
          resultInTableView, tableViewName, tableViewIsModel, includeSubelementsRecommended, km3, opi, isNot, value)
        {
            Label = label;
            LabelList = labelList;
        }
        public override int GetHashCode()
        {
            // A null label adds zero to the base hash.
            return base.GetHashCode() + (Label != null ? Label.GetHashCode() : 0);
        }

        public override bool Equals(object obj)
        {
            var other = obj as FindLabelNode;
            if (other == null)
                return false;
            return GetHashCode() == other.GetHashCode();
        }
    }
}
