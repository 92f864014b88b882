using System.Drawing;

namespace SOLNONEX.Office.IR4W.Properties
{
    /// <summary>
    /// The add-in's own resources: the ribbon's images.
    /// No image files ship with the add-in: each image is a blank placeholder of the size its name
    /// gives (32 pixels for the large buttons, else 16).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Anchor1 => Blank(16);
        internal static Bitmap BulkConvert => Blank(16);
        internal static Bitmap InsertAfter32 => Blank(32);
        internal static Bitmap InsertAsName => Blank(16);
        internal static Bitmap InsertAsText => Blank(16);
        internal static Bitmap InsertBefore => Blank(16);
        internal static Bitmap InsertWithin => Blank(16);
        internal static Bitmap Login16 => Blank(16);
        internal static Bitmap Refresh => Blank(16);
        internal static Bitmap RequirementDelete32 => Blank(32);
        internal static Bitmap Settings => Blank(16);
        internal static Bitmap SortAdapt => Blank(16);
        internal static Bitmap Template => Blank(16);
        internal static Bitmap TemplateEdit => Blank(16);
        internal static Bitmap TemplateNew => Blank(16);

        private static Bitmap Blank(int size)
        {
            return new Bitmap(size, size);
        }
    }
}
