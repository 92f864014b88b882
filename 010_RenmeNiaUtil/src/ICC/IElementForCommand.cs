namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// A graphic element that is dragged along with the model elements.
    /// </summary>
    public interface IElementForCommand
    {
    }
}
