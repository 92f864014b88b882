namespace RenmeNia.Util.Help
{
    /// <summary>
    /// Gives a project a settable HelpStarter for opening context help.
    /// </summary>
    public interface IDefaultHelpStarter
    {
        #region Properties

        /// <summary>
        /// Der Helpstarter der für das Projekt gewählt werden soll.
        /// </summary>
        HelpStarter HelpStarter { get; set; }

        #endregion Properties
    }
}
