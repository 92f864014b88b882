/*
 * Areas of a select element control: tree, list, breadcrumb, search, list-all.
 */
namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    public enum SelectElementControlArea
    {
        Tree,
        List,
        Breadcrumb,
        Search,
        ListAll,
    }
}
