namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// Defines the <see cref="CancelWindowMessage" /> class
    /// </summary>
    public class CancelWindowMessage : WindowMessage
    {
        #region Fields

        /// <summary>
        /// The cancel
        /// </summary>
        private bool _Cancel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CancelWindowMessage" /> class.
        /// </summary>
        /// <param name="type">The type<see cref="WindowMessageType" /></param>
        protected CancelWindowMessage(WindowMessageType type) : base(type, false)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The sCreateSwitchChangeSetMessage
        /// </summary>
        /// <returns>The <see cref="CancelWindowMessage" /></returns>
        private static CancelWindowMessage sCreateSwitchChangeSetMessage()
        {
            // Each call builds a new instance, so Cancel always starts false and a cancel set
            // during an earlier switch never carries over. The constructor is protected, so
            // outside code can get this message only through the factory.
            return new CancelWindowMessage(WindowMessageType.SwitchChangeSet);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether Cancel
        /// </summary>
        public virtual bool Cancel { get { return this._Cancel; } set { this._Cancel = value; } }

        #endregion

        #region Static Methods

        /// <summary>
        /// The CreateSwitchChangeSetMessage
        /// </summary>
        /// <returns>The <see cref="CancelWindowMessage" /></returns>
        public static CancelWindowMessage CreateSwitchChangeSetMessage()
        {
            // Setting Cancel to true only records the request to stop the switch; whoever sent the
            // message has to check it.
            return sCreateSwitchChangeSetMessage();
        }

        #endregion
    }
}
