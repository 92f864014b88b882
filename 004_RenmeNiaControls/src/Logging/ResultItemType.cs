namespace RenmeNia.Controls.Logging
{
    /// <summary>
    /// Kind of a logged import message.
    /// </summary>
    public enum ResultItemType
    {
        Info,
        Warning,
        Error,
        Exception
    }
}
