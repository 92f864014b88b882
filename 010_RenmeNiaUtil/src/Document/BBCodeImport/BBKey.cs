/*
 * Names the BBCode keywords shared by the importer and both exporters. Each Open constant is a
 * keyword as written in brackets, and its Close constant is the same keyword with a leading /.
 * Text, Ignore and MetaData are markers that IsTag does not accept. IsValueTag is used by the
 * token listing to decide which tags show a value.
 */
namespace RenmeNia.Util.Document.BBCodeImport
{
    internal static class BBKey
    {
        internal const string OpenUrl = "url";
        internal const string OpenEMail = "email";
        internal const string OpenBold = "b";
        internal const string OpenItalics = "i";
        internal const string OpenUnderline = "u";
        internal const string OpenStrikeThrough = "s";
        internal const string OpenFgColor = "color";
        internal const string OpenFontSize = "size";
        internal const string OpenCenter = "center";
        internal const string OpenLeft = "left";
        internal const string OpenRight = "right";
        internal const string OpenJustify = "justify"; 
        internal const string OpenBulletList = "ul";
        internal const string OpenNumberedList = "ol";
        internal const string OpenListItem = "li";
        internal const string OpenQuote = "quote";
        internal const string OpenTable = "table";
        internal const string OpenRow = "tr";
        internal const string OpenCell = "td";

        internal const string CloseUrl = "/url";
        internal const string CloseEMail = "/email";
        internal const string CloseBold = "/b";
        internal const string CloseItalics = "/i";
        internal const string CloseUnderline = "/u";
        internal const string CloseStrikeThrough = "/s";
        internal const string CloseFgColor = "/color";
        internal const string CloseFontSize = "/size";
        internal const string CloseCenter = "/center";
        internal const string CloseLeft = "/left";
        internal const string CloseRight = "/right";
        internal const string CloseJustify = "/justify";
        internal const string CloseBulletList = "/ul";
        internal const string CloseNumberedList = "/ol";
        internal const string CloseListItem = "/li";
        internal const string CloseQuote = "/quote";

        /// <summary>
        /// Never matched from brackets: Text marks literal text, Ignore marks dropped tokens, and
        /// MetaData is the prefix GetTag turns into Ignore.
        /// </summary>
        internal const string Text = "text";
        internal const string Ignore = "ignore";
        internal const string MetaData = "metadata";

        internal const string CloseTable = "/table";
        internal const string CloseRow = "/tr";
        internal const string CloseCell = "/td";
 

        /// <summary>
        /// True for the 19 opening keywords; matching is exact and case-sensitive, so B or Url is
        /// not a tag.
        /// </summary>
        internal static bool IsOpenTag(string s)
        {
            if (s == OpenUrl || s == OpenEMail || s == OpenBold || s == OpenItalics || s == OpenUnderline || s == OpenStrikeThrough || s == OpenFgColor || s == OpenFontSize
                || s == OpenCenter || s == OpenLeft || s == OpenRight || s == OpenJustify || s == OpenBulletList || s == OpenNumberedList || s == OpenListItem
                || s == OpenQuote || s == OpenTable || s == OpenRow || s == OpenCell)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True for the 19 closing keywords, the table, row and cell closers included.
        /// </summary>
        internal static bool IsCloseTag(string s)
        {
            if (s == CloseUrl || s == CloseEMail || s == CloseBold || s == CloseItalics || s == CloseUnderline || s == CloseStrikeThrough || s == CloseFgColor || s == CloseFontSize
                || s == CloseCenter || s == CloseLeft || s == CloseRight || s == CloseJustify || s == CloseBulletList || s == CloseNumberedList || s == CloseListItem || s == CloseQuote
                || s == CloseTable || s == CloseRow || s == CloseCell)
                return true;
            else
                return false;
        }


        /// <summary>
        /// GetStandardTag accepts a bracket keyword only when this is true.
        /// </summary>
        internal static bool IsTag(string s)
        {
            return IsOpenTag(s) || IsCloseTag(s);
        }

        internal static bool IsIntValueTag(string s)
        {
            // Returns false for every input.
            return false;
        }

        internal static bool IsStringValueTag(string s)
        {
            // url, email and size carry a free string after =.
            return s == OpenUrl || s == OpenEMail || s == OpenFontSize;
        }

        internal static bool IsColorValueTag(string s)
        {
            // Only color; BBcTag.Clone checks its value with ColorConverter.
            return s == OpenFgColor;
        }

        internal static bool IsValueTag(string s)
        {
            return IsIntValueTag(s) || IsStringValueTag(s) || IsColorValueTag(s);
        }

    }
}
