#region
using System;

#endregion

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    /// <summary>
    /// Implements a CellPoint for the Serializable BBT
    /// </summary>
    [Serializable]
    public class CellPoint
    {

        #region Properties

        /// <summary>
        /// Row of the CellPoint
        /// </summary>
        public int Row { get; set; }
        /// <summary>
        /// Column of the CellPoint
        /// </summary>
        public int Column { get; set; }

        #endregion

        #region Override Operators

        public static CellPoint operator -(CellPoint a, CellPoint b)
        {
            return new CellPoint { Column = a.Column - b.Column, Row = a.Row - b.Row };
        }

        public static CellPoint operator +(CellPoint a, CellPoint b)
        {
            return new CellPoint { Column = a.Column + b.Column, Row = a.Row + b.Row };
        }

        #endregion
    }
}
