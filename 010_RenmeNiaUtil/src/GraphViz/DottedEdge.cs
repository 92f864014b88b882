using System.Collections.Generic;
using System.Windows;

namespace RenmeNia.Util.GraphViz
{
    /// <summary>
    /// Represents an edge in a dot-code
    /// </summary>
    public class DottedEdge
    {
        #region Properties

        /// <summary>
        /// Gets source of a dotted edge
        /// </summary>
        public DottedNode Source { get; }

        /// <summary>
        /// Gets target of a dotted edge
        /// </summary>
        public DottedNode Target { get; }

        /// <summary>
        /// Gets edge points
        /// </summary>
        public List<Point> Points { get; }

        /// <summary>
        /// Gets edge pos attribute (edge routing points)
        /// </summary>
        public string Pos { get; }

        /// <summary>
        /// Gets global id of dotted edge
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets reverse status
        /// </summary>
        public  bool IsReverse { get { return Id.EndsWith(ReversedId); } }

        /// <summary>
        /// Gets or sets edge label attribute
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets label position
        /// </summary>
        public string Lp { get; set; }


        #endregion

        #region Methods Public

        /// <summary>
        /// Inititalizes an instance of DottedEdge
        /// </summary>
        /// <param name="id">Global edge id</param>
        /// <param name="source">Source of a graphviz edge</param>
        /// <param name="target">Target of a graphviz edge</param>
        /// <param name="points">Points in a dot-code</param>
        /// <param name="label">Label of an edge</param>
        /// <param name="lp">Label position of an edge</param>
        /// <param name="pos">Pos attribute of an edge</param>
        public DottedEdge(string id, DottedNode source, DottedNode target, List<Point> points, string label, string lp, string pos)
        {
            Id = id;
            Source = source;
            Target = target;
            Points = new List<Point>();
            // Points are copied into a new list so later changes to the caller's list do not
            // affect the edge.
            points.ForEach(pt => Points.Add(new Point(pt.X, pt.Y) ));
            Label = label;
            Lp = lp;
            Pos = pos;
        }

        /// <summary>
        /// Removes the reversed marker from the id; after this IsReverse is false.
        /// </summary>
        public void CleanId()
        {
            if (IsReverse)       //edges are reversed in layout
            {
                Id = Id.Replace(ReversedId, "");
            }
        }

        /// <summary>
        /// Convert DottedEdge to string
        /// </summary>
        /// <returns>Text version of DottedEdge</returns>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Label))
            {
                return Label + "[" + Source?.ToString() + "-" + Target?.ToString() + "]";
            }

            if (!string.IsNullOrEmpty(Id))
            {
                return Id + "[" + Source?.ToString() + "-" + Target?.ToString() + "]";
            }

            return base.ToString();
        }
        #endregion

        /// <summary>
        /// Suffix marking an edge drawn against its direction; also stripped from comments when
        /// resolving endpoints.
        /// </summary>
        public static string ReversedId = "_IS_REVERSED";
    }
}
