namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    /// <summary>
    /// The area of the selection control that gets the focus and the initial selection.
    /// </summary>
    public class SelectElementControlForced
    {
        public SelectElementControlForced(SelectElementControlArea area)
        {
            Area = area;
        }

        public SelectElementControlArea Area { get; }
    }
}
