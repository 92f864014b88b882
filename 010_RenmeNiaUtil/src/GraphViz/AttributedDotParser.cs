using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using RenmeNia.Util.InternalDebug;

namespace RenmeNia.Util.GraphViz
{
    /// <summary>
    /// Represents a custom parser for attributed DOT from graphviz
    /// </summary>
    public class AttributedDotParser
    {
        /// <summary>
        /// Plain numeric node ids, e.g. 12 [ ; a node line must begin with the id followed by a tab
        /// or space and an opening bracket.
        /// </summary>
        private const string REGEX_PATTERN_IS_NODE = @"^[0-9]+[\t ]+\[";
        /// <summary>
        /// Quoted percent ids, e.g. "%66228" [ ; both forms are accepted so either output style
        /// parses.
        /// </summary>
        private const string REGEX_PATTERN_IS_NODE244 = @"^""%[0-9]+""[\t ]+\[";  // "%66228 [   <- new graphviz versions (> 3.8)
        /// <summary>
        /// Directed edge between plain numeric ids; exactly one space on each side of the arrow is
        /// required.
        /// </summary>
        private const string REGEX_PATTERN_IS_EDGE = @"^[0-9]+ -> [0-9]+[\t ]+\[";
        private const string REGEX_PATTERN_IS_EDGE244 = @"^""%[0-9]+"" -> ""%[0-9]+""[\t ]+\["; // "%66205" -> "%66228" [ <- new graphviz versions (> 3.8)
        /// <summary>
        /// Undirected edge form, matched so that graphs declared with graph instead of digraph also
        /// yield edges.
        /// </summary>
        private const string REGEX_PATTERN_IS_UNDIRECTED_EDGE = @"^[0-9]+ -- [0-9]+[\t ]+\[";


        private const string TOKEN_LABEL        = @"label=";
        private const string TOKEN_XLABEL       = @"xlabel=";
        private const string TOKEN_HEIGHT       = @"height=";
        private const string TOKEN_WIDTH        = @"width=";
        private const string TOKEN_POSITION     = @"pos=";
        private const string TOKEN_COMMENT      = @"comment=";
        private const string TOKEN_BB           = @"bb=";
        private const string TOKEN_LP = @"lp=";


        /// <summary>
        /// A thread-safe singleton-instance
        /// </summary>
        private static readonly Lazy<AttributedDotParser> INSTANCE_READ_ONLY =
            new Lazy<AttributedDotParser>(() => new AttributedDotParser());

        /// <summary>
        /// Getter for the singleton-instance
        /// </summary>
        public static AttributedDotParser Instance { get { return INSTANCE_READ_ONLY.Value; } }

        /// <summary>
        /// Private constructor from singleton
        /// </summary>
        private AttributedDotParser() { }


        /// <summary>
        /// Parses a structure with attributedDot informations
        /// </summary>
        /// <param name="attributedDotCode">The attributed dot string</param>
        /// <returns>Structure with defined nodes and edges</returns>
        public DottedComponents Parse(String attributedDotCode)
        {
            // Null or empty input yields null rather than an empty structure, so callers must
            // check for null.
            if (String.IsNullOrEmpty(attributedDotCode))
            {
                return null;
            }

            // Avoid LineBreakes in graphviz    (Concat strings)
            attributedDotCode = Regex.Replace(attributedDotCode, @"\\\r\n", "");


            // Create result structure
            DottedComponents result = new DottedComponents();

            // Split given content in sections
            List<String> sections = Split(attributedDotCode, ";\r\n");
            List<String> sections2 = new List<string>();

            foreach (string section in sections)
            {
                // A closing brace of a subgraph can end a statement without a semicolon, so each
                // piece is split again on it.
                List<String> newSections = Split(section, "}\r\n");
                sections2.AddRange(newSections);
            }
            sections.Clear();
            sections.AddRange(sections2);

            //first pars graph items
            foreach (String section in sections)
            {
                String text = section.Trim();

                // Graph attributes are read first so the bounding box is available regardless of
                // where the graph line appears.
                if (IsGraph(text))
                {
                    foreach (KeyValuePair<String, String> attrib in GetAttributes(text))
                    {
                        // Later graph statements overwrite earlier values for the same key.
                        result.Attributes[attrib.Key] = attrib.Value;
                    }
                }
            }

            //then create nodes
            foreach (String section in sections)
            {
                String text = section.Trim();

                // Any node that fails to parse aborts the whole parse with an exception instead of
                // being skipped.
                if (IsNode(text))                         
                {                
                    DottedNode node = CreateNode(text);

                    if (node != null)
                    {
                        result.Nodes.Add(node);
                    }
                    else
                    {
                        InternalTracer.Diagram.Print("ParserError: Node is null : " + text);
                        throw new InvalidDataException("ParserError: Node is null");
                    }
                }
            }

            //sort nodes by label
            result.Nodes.Sort(CompareByLabelIndex);

            //then create subgraphs
            foreach (String section in sections)
            {
                String text = section.Trim();

                if (IsSubgraph(text))
                {
                    DottedSubgraph subgraph = CreateSubgraph(text);

                    if (subgraph != null)
                    {
                        result.Subgraphs.Add(subgraph);
                    }
                    else
                    {
                        InternalTracer.Diagram.Print("ParserError: Subgraph is null : " + text);
                        throw new InvalidDataException("ParserError: Subgraph is null");
                    }
                }
            }

            //then create edges (after nodes avaiable, because theIndex ist needed)
            foreach (String section in sections)
            {
                String text = section.Trim();

                if (IsEdge(text))
                {
                    DottedEdge edge = CreateEdge(text, result.Nodes);

                    if (edge != null)
                    {
                        result.Edges.Add(edge);
                    }
                    else
                    {
                        InternalTracer.Diagram.Print("ParserError: Edge is null : " + text);
                        throw new InvalidDataException("ParserError: Edge is null");
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Parses bounding box etc. 
        /// </summary>
        /// <param name="text">The source text</param>
        /// <returns>Attributes dictionary</returns>
        private static Dictionary<String, String> GetAttributes(String text)
        {
            Dictionary <String, String> attributes = new Dictionary<string, string>();
            // A missing bb attribute is stored as an empty string, so the "bb" key is always
            // present after a graph line.
            String bb = GetItem(GetItemList(text), TOKEN_BB) ?? "";
            attributes["bb"] = bb;

            return attributes;
        }

        /// <summary>
        /// Compares two nodes by label index (to get unique index for lookup table)
        /// </summary>
        /// <param name="first">First node for comparison.</param>
        /// <param name="second">Second node for comparison.</param>
        /// <returns>Compare result</returns>
        private static int CompareByLabelIndex(DottedNode first, DottedNode second)
        {
            int index1 = GetLabelIndex(first);
            int index2 = GetLabelIndex(second);

            // Subtraction is used as the comparison result; label indexes are expected to be small
            // non-negative numbers.
            return index1 - index2;
        }

        /// <summary>
        /// Parses Index from label
        /// </summary>
        /// <param name="node">The node</param>
        /// <returns></returns>
        private static int GetLabelIndex(DottedNode node)
        {
            // Nodes without a label or without a colon get -1 and sort before all indexed nodes.
            if (String.IsNullOrEmpty(node?.Label))
            {
                return -1;
            }


            int pos = node.Label.IndexOf(':');
            if (pos < 0)
            {
                return -1;
            }

            // A non-numeric prefix leaves index at 0, so such nodes sort with index 0.
            int.TryParse(node.Label.Substring(0, pos), out int index);
            return index;
        }

        /// <summary>
        /// Creates a formatted node from its unformatted textual information
        /// </summary>
        /// <param name="text">The unformatted informations</param>
        /// <returns>The formatted node</returns>
        private static DottedNode CreateNode(string text)
        {
            List<String> itemList = GetItemList(text);

            String label = GetItem(itemList, TOKEN_LABEL) ?? "";
            String sHeight = GetItem(itemList, TOKEN_HEIGHT);
            if (sHeight == null)
            {
                return null;
            }

            double height;
            // Numbers use a period as decimal separator whatever the machine culture; without
            // AllowLeadingSign a negative size fails and the node is dropped.
            if (!double.TryParse(sHeight, NumberStyles.AllowDecimalPoint, CultureInfo.CreateSpecificCulture("en-GB"), out height))
            {
                return null;
            }

            String sWidth = GetItem(itemList, TOKEN_WIDTH);
            if (sWidth == null)
            {
                return null;
            }

            double width;
            if (!double.TryParse(sWidth, NumberStyles.AllowDecimalPoint, CultureInfo.CreateSpecificCulture("en-GB"), out width))
            {
                return null;
            }

            String sCenter = GetItem(itemList, TOKEN_POSITION);

            Point position ;
            if (!ParsePoint(sCenter, out position))
            {
                return null;
            }

            // The comment attribute carries the node id; without it the id falls back to the text
            // before the first tab, e.g. "\"%66228\"" from a quoted id.
            String comment = GetItem(itemList, TOKEN_COMMENT);
            if (comment == null)
            {
                int pos = text.IndexOf('\t');
                if (pos == -1)
                {
                    return null;
                }
                comment = text.Substring(0, pos);
            }

            return new DottedNode(comment, height, width, position, label);
        }


        /// <summary>
        /// Creates a formatted edge from its unformatted textual information
        /// </summary>
        /// <param name="text">The unformatted informations</param>
        /// <param name="nodes">The nodes that are used in the edge</param>
        /// <returns>The formatted edge</returns>
        private static DottedEdge CreateEdge(string text, List<DottedNode> nodes)
        {
            List<String> itemList = GetItemList(text);

            // An edge needs a comment attribute; without it the edge is rejected and Parse throws.
            String comment = GetItem(itemList, TOKEN_COMMENT);
            if (comment == null)
            {
                return null;
            }

            String label = GetItem(itemList, TOKEN_LABEL);
            String xlabel = GetItem(itemList, TOKEN_XLABEL);
            // An xlabel is used only when there is no non-empty label.
            if (String.IsNullOrEmpty(label) && !String.IsNullOrEmpty(xlabel))
            {
                label = xlabel;
            }

            String lp = GetItem(itemList, TOKEN_LP);


            DottedNode source = null;
            DottedNode target = null;


            // The preferred way: the comment holds "source->target", possibly with the reversed
            // marker, which is removed before lookup.
            if (comment.Contains("->"))
            {
                // Example: "12 -> 34_IS_REVERSED" becomes "12 34", giving source 12 and target 34.
                String cleanComment = Regex.Replace(Regex.Replace(comment, " ", ""), "->", " ").Replace(DottedEdge.ReversedId, "");
                String[] splittedText = cleanComment.Split(' ');

                if (splittedText.Length != 2)
                {
                    return null;
                }

                source = GetNode(splittedText[0], nodes);
                target = GetNode(splittedText[1], nodes);
            }
            else if (text.Contains("->"))
            {
                // Fallback: endpoints are taken from the text before the first bracket, which
                // yields graph ids, not comment ids.
                int comPos = text.IndexOf('[');
                List<String> splittedText = Split(text.Substring(0, comPos), "->");
                if (splittedText.Count < 2)
                {
                    return null;
                }

                source = GetNode(splittedText[0], nodes);
                target = GetNode(splittedText[1], nodes);
            }
            else if (text.Contains("--"))
            {
                int comPos = text.IndexOf('[');
                List<String> splittedText = Split(text.Substring(0, comPos), "--");
                if (splittedText.Count < 2)
                {
                    return null;
                }

                source = GetNode(splittedText[0], nodes);
                target = GetNode(splittedText[1], nodes);
            }

            if (source == null)
            {
                return null;
            }

            if (target == null)
            {
                return null;
            }


            String linePositionString = GetItem(itemList, TOKEN_POSITION);
            if (linePositionString == null)
            {
                return null;
            }

            // Spline start and end markers (s, and e,) are dropped; only control points remain.
            List<Point> points = GetPoints(linePositionString);
            if (points == null)
            {
                return null;
            }

            return new DottedEdge(comment, source, target, points, label, lp, linePositionString);
        }

        /// <summary>
        /// Creates a formatted subgraph from its unformatted textual information
        /// </summary>
        /// <param name="text">The unformatted informations (e.g. subgraph cluster_2 [bb="26,430,606,430"];)</param>
        /// <returns>The formatted subgraph</returns>
        private static DottedSubgraph CreateSubgraph(string text)
        {
            List<String> itemList = GetItemList(text);

            String label = GetItem(itemList, TOKEN_LABEL) ?? "";
            double left = 0;
            double top = 0;
            double right = 0;
            double bottom = 0;

            // Values that fail to parse leave the box at 0,0,0,0 instead of rejecting the
            // subgraph.
            String bb = GetItem(itemList, TOKEN_BB) ?? "";
            if (!String.IsNullOrEmpty(bb))
            {
                String[] coords = bb.Split(',');
                if (coords.Length == 4)
                {
                    try
                    {
                        left = Double.Parse(coords[0], CultureInfo.CreateSpecificCulture("en-GB"));
                        top = Double.Parse(coords[1], CultureInfo.CreateSpecificCulture("en-GB"));
                        right = Double.Parse(coords[2], CultureInfo.CreateSpecificCulture("en-GB"));
                        bottom = Double.Parse(coords[3], CultureInfo.CreateSpecificCulture("en-GB"));
                    }
                    // ReSharper disable once EmptyGeneralCatchClause
                    catch { }
                }
            }

            String comment = GetItem(itemList, TOKEN_COMMENT);
            if (comment == null)
            {
                // Without a comment the id is the second word, e.g. "subgraph cluster_2 [" gives
                // cluster_2.
                int pos = text.IndexOf(' ');
                if (pos == -1)
                {
                    return null;
                }

                int pos2 = text.IndexOf(' ', pos + 1);
                if (pos2 == -1)
                {
                    return null;
                }

                comment = text.Substring(pos + 1, pos2 - pos - 1);
            }

            return new DottedSubgraph(comment, left, top, right, bottom, label);
        }

        /// <summary>
        /// Parses out a single item from a preparsed list
        /// </summary>
        /// <param name="itemList">The list of items</param>
        /// <param name="token">The token that es searched (will be removed from return value)</param>
        /// <returns>Found item or null</returns>
        private static String GetItem(List<String> itemList, String token)
        {
            foreach (String item in itemList)
            {
                // Matching is by prefix, so the first item starting with the token wins; "label="
                // does not match "xlabel=", but the order of items matters for other overlaps.
                if (item.StartsWith(token))
                {
                    // Replace removes every occurrence of the token, not just the prefix, and
                    // surrounding quotes are stripped.
                    return item.Replace(token, "").Trim('"');
                }
            }

            return null;
        }

        /// <summary>
        /// Parses out the contained points
        /// </summary>
        /// <param name="text">The text containing the points</param>
        /// <returns>The found points</returns>
        private static List<Point> GetPoints(String text)
        {
            List<Point> points = new List<Point>();

            string[] items = text.Split(' ');

            foreach (String item in items)
            {
                Point pt;
                if (!item.StartsWith("s,") && !item.StartsWith("e,"))
                {
                    if (ParsePoint(item, out pt))
                    {
                        points.Add(pt);
                    }
                } 
            }

            return points;
        }
        
        /// <summary>
        /// Checks if given text contains node-informations
        /// </summary>
        /// <param name="text">The text to check</param>
        /// <returns>True, if node-informations were found</returns>
        private static bool IsNode(string text)
        {
            return Regex.IsMatch(text, REGEX_PATTERN_IS_NODE) || Regex.IsMatch(text,REGEX_PATTERN_IS_NODE244);
        }


        /// <summary>
        /// Checks if given text contains global graph-informations
        /// </summary>
        /// <param name="text">The text to check</param>
        /// <returns>True, if graph-informations were found</returns>
        private static bool IsGraph(string text)
        {
            // "graph" also matches lines starting with "graph" as part of a longer word; digraph
            // is checked explicitly since it does not start with "graph".
            return text.StartsWith("digraph" ) || text.StartsWith("graph");
        }

        /// <summary>
        /// Checks if given text contains edge-informations
        /// </summary>
        /// <param name="text">The text to check</param>
        /// <returns>True, if edge-informations were found</returns>
        private static bool IsEdge(string text)
        {
            return  Regex.IsMatch(text, REGEX_PATTERN_IS_EDGE)
                ||  Regex.IsMatch(text, REGEX_PATTERN_IS_EDGE244) // "%66205" -> "%66228"
                ||  Regex.IsMatch(text, REGEX_PATTERN_IS_UNDIRECTED_EDGE);
        }
        
        /// <summary>
        /// Checks if given text contains subgraph-informations
        /// </summary>
        /// <param name="text">The text to check</param>
        /// <returns>True, if subgraph-informations were found</returns>
        private static bool IsSubgraph(string text)
        {
            return text.StartsWith("subgraph");
        }


        /// <summary>
        /// Splits a string into its items
        /// </summary>
        /// <param name="text">The text containing the items</param>
        /// <returns>List of items</returns>
        private static List<String> GetItemList(string text)
        {
            try
            {
                // Attributes between the first [ and the last ] are taken; each attribute is
                // expected on its own line.
                string items = text.Remove(0, text.IndexOf('[') + 1);
                items = items.Substring(0, items.LastIndexOf(']'));

                items = items.Replace("\r\n", "\r");

                List<String> resultList = items.Split('\r').ToList();

                for (int i = 0; i < resultList.Count; i++)
                {
                    resultList[i] = resultList[i].Trim();
                    resultList[i] = resultList[i].TrimEnd(',');         //remove last ,

                }

                return resultList;
            }
            catch (Exception e)
            {
                InternalTracer.Diagram.Print("getItemList(" + text + "): " + e.Message);
                return new List<string>();
            }
        }

        /// <summary>
        /// Returns a DottedNode of a given Id
        /// </summary>
        /// <param name="nodeId">Id to search for</param>
        /// <param name="nodes">List to search in</param>
        /// <returns>The found node or null</returns>
        private static DottedNode GetNode(string nodeId, List<DottedNode> nodes)
        {
            foreach (DottedNode node in nodes)
            {
                // Ids are compared after trimming, so quoted percent ids must match the node's
                // stored id including quotes.
                if (Equals(nodeId.Trim(), node.Id.Trim()))
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Splits a text in multiple items
        /// </summary>
        /// <param name="text">The text to split</param>
        /// <param name="sep">The seperator</param>
        /// <returns>List with items</returns>
        private static List<string> Split(String text, String sep)
        {
            List<string> result = new List<string>();

            if (String.IsNullOrEmpty(sep))
            {
                result.Add(text);
                return result;
            }

            String remaining = text;

            int pos = remaining.IndexOf(sep, StringComparison.InvariantCulture);
            while (pos >= 0)
            {
                // Empty pieces between consecutive separators are dropped, e.g. "a;;b" split on
                // ";" gives a and b.
                if (pos > 0)
                {
                    result.Add(remaining.Substring(0, pos));
                }
                remaining = remaining.Substring(pos + sep.Length);
                pos = remaining.IndexOf(sep, StringComparison.InvariantCulture);
            }

            if (!String.IsNullOrEmpty(remaining))
            {
                result.Add(remaining);
            }

            return result;
        }

        /// <summary>
        /// Parse Point from text
        /// </summary>
        /// <param name="str">The text to parse from</param>
        /// <param name="pt">The parserd point</param>
        /// <returns>True, if the text is parsable</returns>
        private static bool ParsePoint(string str, out Point pt)
        {
            pt = new Point();

            if (String.IsNullOrEmpty(str))
            {
                return false;
            }

            try
            {
                // A space separates the coordinates when present, otherwise a comma, e.g. "27,18"
                // gives (27, 18).
                int comPos = str.IndexOf(' ');
                if (comPos == -1)
                {
                    comPos = str.IndexOf(',');
                }

                // A separator at position 0 or none at all means no point.
                if (comPos <= 0)
                {
                    return false;
                }

                String item1 = str.Substring(0, comPos);
                String item2 = str.Substring(comPos + 1);

                double left = Double.Parse(item1, CultureInfo.CreateSpecificCulture("en-GB"));
                double top = Double.Parse(item2, CultureInfo.CreateSpecificCulture("en-GB"));

                pt = new Point(left, top);

            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
