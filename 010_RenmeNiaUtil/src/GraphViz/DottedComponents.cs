using System.Collections.Generic;

namespace RenmeNia.Util.GraphViz
{
    /// <summary>
    /// Represents class with sets of nodes from an attributed dot code
    /// </summary>
    public class DottedComponents
    {
        /// <summary>
        /// Gets or sets total amount of all nodes in the dot-code
        /// </summary>
        public List<DottedNode> Nodes { get; } = new List<DottedNode>();

        /// <summary>
        /// Gets or sets total amount of all edges in the dot-code
        /// </summary>
        public List<DottedEdge> Edges { get; set; } = new List<DottedEdge>();

        /// <summary>
        /// Gets or sets the total amount of all subgraphs in the dot-code
        /// </summary>
        public List<DottedSubgraph> Subgraphs { get; set; } = new List<DottedSubgraph>();

        /// <summary>
        /// Gets attributes according to http://graphviz.org/content/attrs-alpha
        /// </summary>
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();
    }
}
