using System;
namespace SOLNONEX.Office.JanusView
{
    /// <summary>
    /// Klasse, um eine Row als Ereignisowerweiterung weiter zugeben
    /// </summary>
    public class RowEventArgs : EventArgs
    {
        /// <summary>
        /// Row als Object (Objekt aud dem basiert)
        /// </summary>
        public Object Row { get; private set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public RowEventArgs(object row)
        {
            // The row is stored as a plain object, so handlers must cast it to the type the grid
            // is bound to.
            Row = row;
        }
    }
}
