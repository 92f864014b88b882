namespace SOLNONEX.Office.IR4E.Utils
{
    /// <summary>
    /// Properties in the interface for table name value, etc.
    /// </summary>
    public enum IndexXML
    {
        /// <summary>
        /// Name.
        /// </summary>
        Name = 1,

        /// <summary>
        /// Host.
        /// </summary>
        Host,

        /// <summary>
        /// Port.
        /// </summary>
        Port,

        /// <summary>
        /// Repository.
        /// </summary>
        Repository,

        /// <summary>
        /// Model.
        /// </summary>
        Model,

        /// <summary>
        /// Role.
        /// </summary>
        Role,

        /// <summary>
        /// Model type.
        /// </summary>
        ModelType
    }
}
