/*
 * Describes a history search on top of the FindBaseNode settings: a time window, a UseCreation
 * flag and a user. The XML constructor reads the window from two timestamp attributes in a fixed
 * minute-precision pattern and falls back to fixed early and late bounds when they are absent. The
 * code constructor fixes the mode to HistorySearch. Hashing and equality fold these fields into
 * the base hash.
 */
using System;
using System.Globalization;
using System.Xml;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Find.Classes
{
    public class FindHistoryNode : FindBaseNode
    {
        /// <summary>
        /// Pattern for parsing timestamps: four-digit year, month, day, a literal T, then 24-hour
        /// hours and minutes, with no seconds.
        /// </summary>
        private const string InnovatorDateTimeFormat = "yyyy-MM-ddTHH:mm";

        public bool UseCreation { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string User { get; set; }

        public FindHistoryNode(XmlNode queryNode)
          : base(queryNode)
        {
            var useCreationAtt = XmlHelper.GetXmlAttribute(queryNode, "UseCreation");
            var startAtt = XmlHelper.GetXmlAttribute(queryNode, "StartTimestamp");
            var endAtt = XmlHelper.GetXmlAttribute(queryNode, "EndTimestamp");
            var userAtt = XmlHelper.GetXmlAttribute(queryNode, "User");

            UseCreation = BoolFromAttribute(useCreationAtt);
            // An empty or missing start gives a fixed early default, and an empty or missing end
            // gives a fixed late default marked UTC. A value that does not follow the exact
            // pattern makes ParseExact throw FormatException. Parsed values use the invariant
            // culture and have an unspecified kind.
            StartTime = startAtt != null && startAtt.Value != null && !string.IsNullOrEmpty(startAtt.Value)
              ? DateTime.ParseExact(startAtt.Value, InnovatorDateTimeFormat, CultureInfo.InvariantCulture)
              : new DateTime(1970, 1, 3);
            EndTime = endAtt != null && endAtt.Value != null && !string.IsNullOrEmpty(endAtt.Value)
              ? DateTime.ParseExact(endAtt.Value, InnovatorDateTimeFormat, CultureInfo.InvariantCulture)
              : new DateTime(2038, 1, 18, 0, 0, 0, DateTimeKind.Utc);

            User = userAtt != null ? userAtt.Value : null;
        }

        public FindHistoryNode(bool useSelection,
          bool recursive, bool resultInResultRegion,
          bool overwriteResultRegion,
          bool resultInTableView,
          string tableViewName,
          bool tableViewIsModel,bool includeSubelementsRecommended, bool useCreation, DateTime startDate, DateTime endDate, string user)
          : base(FindMode.HistorySearch, useSelection, recursive, resultInResultRegion, overwriteResultRegion,
          resultInTableView, tableViewName, tableViewIsModel, includeSubelementsRecommended)
        {
            UseCreation = useCreation;
            StartTime = startDate;
            EndTime = endDate;
            User = user;
        }

        public override int GetHashCode()
        {
            // StartTime and EndTime enter the hash through the short general "g" format of the
            // current culture. Seconds therefore do not count, and the same node can hash
            // differently under another culture.
            return base.GetHashCode() + (UseCreation.ToString() + StartTime.ToString("g") + EndTime.ToString("g") + User).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as FindHistoryNode;
            if (other == null) return false;
            return GetHashCode() == other.GetHashCode();
        }
    }
}
