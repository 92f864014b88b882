namespace SOLNONEX.Office.JanusView
{
    /// <summary>
    /// A class to save the visibility and position of the clumn in the GridEX
    /// </summary>
    public class GridColumnFromFile
    {
        /// <summary>
        /// Identifier of the object
        /// </summary>
        public string Identifier { get; set; }
        /// <summary>
        /// Position of the column in the GridEX
        /// </summary>
        public int Position { get; set; }
        /// <summary>
        /// Visibility of the column in the GridEX
        /// </summary>
        public bool Visibility { get; set; }

        /// <summary>
        /// Width of the column in the GridEX
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="position"></param>
        /// <param name="visibility"></param>
        /// <param name="width"></param>
        public GridColumnFromFile(string identifier, int position, bool visibility, int width)
        {
            // Values are stored as given; nothing here checks that the position or width fits the
            // current grid.
            Identifier = identifier;
            Position = position;
            Visibility = visibility;
            // Width is kept next to position and visibility so one saved entry can restore the
            // whole column layout.
            Width = width;
        }
    }
}
