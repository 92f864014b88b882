using System.Diagnostics;
using System.Windows;

namespace RenmeNia.Util.GraphViz
{
    /// <summary>
    /// Represents a node in a dot-code
    /// </summary>
    [DebuggerDisplay("{Id}:{Label} {Position.X}, {Position.Y} [{Width}x{Height}]")]
    public class DottedNode
    {
        #region Properties

        /// <summary>
        /// Gets Label of DottedNode
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// Gets Height of DottedNode
        /// </summary>
        public double Height { get; }

        /// <summary>
        /// Gets Width of DottedNode
        /// </summary>
        public double Width { get; }

        /// <summary>
        /// Gets Position of DottedNode
        /// </summary>
        public Point Position { get; }

        /// <summary>
        /// Gets global id of DottedNode
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets Size of DottedNode in Pt
        /// </summary>
        public Size Size {  get { return new Size(Width, Height); } }


        #endregion

        #region Methods Public

        /// <summary>
        /// Inititalizes an instance of DottedNode
        /// </summary>
        /// <param name="id">Global node id</param>
        /// <param name="position">Central postition</param>
        /// <param name="height">Height of node</param>
        /// <param name="width">Width of node</param>
        /// <param name="label">Label of node</param>
        public DottedNode(string id, double height, double width, Point position, string label = "")
        {
            // The id is the node's comment or leading text as parsed, used to resolve edge
            // endpoints.
            Id = id;
            Height = height;
            Width = width;
            // Position is copied from the parsed center point given by the pos attribute.
            Position = new Point(position.X, position.Y);
            Label = label;
        }

        /// <summary>
        /// Convert dotted component to string.
        /// </summary>
        /// <returns>Text version of DottedNode</returns>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Label))
            {
                return Label;
            }

            if (!string.IsNullOrEmpty(Id))
            {
                return Id;
            }

            return base.ToString();
        }
        #endregion
    }
}
