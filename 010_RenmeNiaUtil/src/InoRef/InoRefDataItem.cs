/*
 * Holds the display name and type text for one search result row.
 */
namespace RenmeNia.Util.InoRef
{
    public class InoRefDataItem
    {
        public string DisplayType { get; set; }
        public string DisplayName { get; set; }
    }
}
