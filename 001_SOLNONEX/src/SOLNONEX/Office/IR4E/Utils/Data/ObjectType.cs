namespace SOLNONEX.Office.IR4E.Utils.Data
{
    /// <summary>
    /// Object type.
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Managed object.
        /// </summary>
        ManagedObject,

        /// <summary>
        /// Anchor object.
        /// </summary>
        AnchorObject
    }
}
