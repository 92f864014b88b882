namespace RenmeNia.Util
{
    /// <summary>
    /// The options whose change is announced to the windows (<see cref="FrameworkWrapper.FrameworkAccess.SendOptionChangedMessage"/>).
    /// </summary>
    public enum OptionType
    {
        SmartIcons,
        DDContent,
        VersionStatusColors,
        BaseLanguage,
        LifeCycle
    }
}
