/*
 * One token of parsed BBCode: a keyword with an optional value; literal text has the Text keyword
 * and the text as its value.
 */
using System.Windows.Media;

namespace RenmeNia.Util.Document.BBCodeImport
{
    public class BBcTag
    {
        internal string Keyword { get; private set; }
        internal string Value { get; private set; }

        internal BBcTag(string keyword, string value)
            : this(keyword)
        {
            this.Value = value;
        }

        internal BBcTag(string keyword)
        {
            this.Keyword = keyword;
        }

        /// <summary>
        /// For color the value must parse with ColorConverter, such as #ff0000 or Red; otherwise
        /// null is returned and the bracket is kept as text.
        /// </summary>
        internal BBcTag Clone(string value = null)
        {
            BBcTag t = new BBcTag(this.Keyword);
            t.Value = value;

            if (t.Keyword == BBKey.OpenFgColor)
            {
                try
                {
                    ColorConverter.ConvertFromString(value);//Test assignment.
                    return t;
                }
                catch
                { }
                return null;
            }

            return t;
        }

        internal static BBcTag CreateTextTag(string text)
        {
            return new BBcTag(BBKey.Text) { Value = text };
        }


        internal void ChangeToText()
        {
            // Any value is dropped: [url=x] becomes the text [url], and the close tag /b becomes
            // [/b].
            this.Value = "[" + this.Keyword + "]";
            this.Keyword = BBKey.Text;
        }

        internal void ChangeToIgnore()
        {
            // Value is kept; only the keyword changes.
            this.Keyword = BBKey.Ignore;
        }

        internal void ChangeKeyword(string key)
        {
            this.Keyword = key;
        }

    }
}
