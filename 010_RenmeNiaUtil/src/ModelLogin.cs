namespace RenmeNia.Util
{
    /// <summary>
    /// The login of the user in the open model: whether all roles of the user are used together, and whether the
    /// model is opened for translation.
    /// </summary>
    public class ModelLogin
    {
        /// <summary> true while the model is opened for translation; then every element counts as accessible </summary>
        public static bool InTranslation { get; set; }

        /// <summary> access to an element as the server grants it (see <see cref="InTranslation"/>) </summary>
        public static bool HasAccess(bool serverAccess)
        {
            return serverAccess || InTranslation;
        }

        /// <summary> the rights of all roles of the user apply, not only those of the login role </summary>
        public bool UseAllRoles { get; private set; }

        /// <summary> sets <see cref="UseAllRoles"/>; byUser tells a choice of the user from one read from the user's file </summary>
        public void SetUseAllRoles(bool useAllRoles, bool byUser)
        {
            UseAllRoles = useAllRoles;
        }
    }
}
