using System.Diagnostics;
using System.Windows;

namespace RenmeNia.Util.GraphViz
{
    /// <summary>
    /// Represents a subgraph in a dot-code
    /// </summary>
    [DebuggerDisplay("{Id}:{Label} t:{Top} b:{Bottom} l:{Left} r:{Right}")]
    public class DottedSubgraph
    {
        #region Properties

        /// <summary>
        /// Gets Label of DottedSubgraph
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// Gets top of DottedSubgraph
        /// </summary>
        public double Top{ get; }

        /// <summary>
        /// Gets bottom of DottedSubgraph
        /// </summary>
        public double Bottom { get; }

        /// <summary>
        /// Gets left of DottedSubgraph
        /// </summary>
        public double Left { get; }

        /// <summary>
        /// Gets right of DottedSubgraph
        /// </summary>
        public double Right { get; }

        /// <summary>
        /// Gets id of Subgraph
        /// </summary>
        public string Id { get; private set; }

        #endregion

        #region Methods Public

        /// <summary>
        /// Inititalizes an instance of DottedSubgraph assining the different values
        /// </summary>
        /// <param name="id">Global dotted diagram id (e.g. 1)</param>
        /// <param name="x1">Left x value of the subgraph bounding box</param>
        /// <param name="y1">Top y vlaue of the subgraph bounding box</param>
        /// <param name="x2">Right x vlaue of the subgraph bounding box</param>
        /// <param name="y2">Bottom y value of the subgraph bounding box</param>
        /// <param name="label">Label of the subgraph</param>
        public DottedSubgraph(string id, double x1, double y1, double x2, double y2, string label = "")
        {
            // The id is the comment or the word after "subgraph".
            Id = id;
            // Top and Bottom take the second and fourth bb values unchanged; with y pointing up in
            // the layout output, Top is the lower value.
            Top = y1;
            Bottom = y2;
            Left = x1;
            Right = x2;

            Label = label;
        }

        /// <summary>
        /// Convert dotted component to string
        /// </summary>
        /// <returns>Text version of DottedSubgraph Label | ID</returns>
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
