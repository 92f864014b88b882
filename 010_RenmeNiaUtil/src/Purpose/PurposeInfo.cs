namespace RenmeNia.Util.Purpose
{
    /// <summary>
    /// Describes how text with a given purpose is shown and edited. By default there is no editor,
    /// editing is allowed when broken, and the text is writable.
    /// </summary>
    public class PurposeInfo
    {
// ReSharper disable once MemberCanBePrivate.Global
        public string BitmapName { get; set; }
// ReSharper disable once MemberCanBePrivate.Global
        public PurposeFormat Format { get; set; }
// ReSharper disable once MemberCanBePrivate.Global
        public bool HasEditor { get; set; }
// ReSharper disable once MemberCanBePrivate.Global
        public bool CanEditWhenBroken { get; set; }
// ReSharper disable once MemberCanBePrivate.Global
        public bool ReadOnly { get; set; }

        public PurposeInfo(string bitmapName, PurposeFormat format, bool hasEditor=false, bool canEditWhenBroken=true, bool readOnly=false)
        {
            BitmapName = bitmapName;
            Format = format;
            HasEditor = hasEditor;
            CanEditWhenBroken = canEditWhenBroken;
            ReadOnly = readOnly;
        }
    }; 
}
