/*
 * Holds one homepage entry as a record whose constructor stores its five arguments in settable
 * properties, so equality compares all five by value.
 */
namespace RenmeNia.ApplicationFramework.Public
{
    public record HomepageEntry
    {
        #region Properties

        public string Identifier { set; get; }

        public string Name { set; get; }

        public string Description { set; get; }

        public string IconName { set; get; }

        /// <summary>
        /// Compared through its own Equals, so two entries holding separate objects differ unless
        /// that type overrides Equals.
        /// </summary>
        public object AdditionalInfo { set; get; }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// When additionalInfo is omitted it stays null; no argument is checked, so null strings
        /// are stored as given.
        /// </summary>
        public HomepageEntry(string identifier, string name, string description, string iconName, object additionalInfo = null)
        {
            Identifier = identifier;
            Name = name;
            Description = description;
            IconName = iconName;
            AdditionalInfo = additionalInfo;
        }
        #endregion Constructor
    }
}
