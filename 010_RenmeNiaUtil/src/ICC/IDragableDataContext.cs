using RenmeNia.Util.Public;

namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// Zieht man für ein Drag&amp;drop Element den DataContext zusätzlich weiter, kann man hier 
    /// seine Elemente über Elements aus der Quellzeile ziehen 
    /// </summary>
    public interface IDragAbleDataContext
    {
        #region Properties

        /// <summary>
        /// Die Elemente, welche aus einem DatenContext gezogen werden sollen.
        /// </summary>
        ElementSet Elements { get; }

        #endregion Properties
    }
}
