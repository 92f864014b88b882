namespace SOLNONEX.Office.IR4E.Utils.Data
{
    /// <summary>
    /// A cell type in the managed object.
    /// </summary>
    public enum ManagedObjectCellType
    {
        /// <summary>
        /// The cell is not relevant for a property.
        /// </summary>
        Ignorable = 0,
        /// <summary>
        /// This cell type represents a property name.
        /// </summary>
        PropertyName = 1,

        /// <summary>
        /// This cell type represents a property value.
        /// </summary>
        PropertyValue = 2
    }
}
