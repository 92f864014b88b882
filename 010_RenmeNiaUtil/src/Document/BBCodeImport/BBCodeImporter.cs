/*
 * Parses BBCode into a FlowDocument and returns its XML form along with its plain text. GetTags
 * splits the input with GetNextTag into text and keyword tags, Filter turns unbalanced inline tags
 * into text, and GetFlowText builds the document from what remains.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Document.BBCodeImport
{
    public class BBCodeImporter
    {
        public static string Convert(string bbCode, string ffName, string fsize, out string plainText)
        {
            FontFamily ff = FlowDocUtils.GetFontFamily(ffName);
            double fs = FlowDocUtils.GetFontSize(fsize);
            // 96/72 converts points to WPF units: 12 becomes 16.
            fs = fs * 96 / 72; //Documents were loaded in 72dpi;
            BBCodeImporter p = new BBCodeImporter();
            FlowDocument fDoc = p.GetTags(bbCode).GetFlowText(ff, fs);
            RichTextPropertyGetter getter = new RichTextPropertyGetter(fDoc);
            plainText = getter.GetPlainText(true);
            return FlowDocUtils.GetXMLDescription(fDoc);
        }
        /// <summary>
        /// Used only for GetTag, which turns bracket contents into a keyword tag.
        /// </summary>
        private BBcTagCollection _tagCollection;

        public BBCodeImporter()
        {
            _tagCollection = new BBcTagCollection();
        }

        public BBcTagCollection GetTags(string text)
        {
            // Outer whitespace is removed, so it never becomes a text token.
            text = text.Trim(); //clean left/right positive/negative spaces
            BBcTagCollection l = new BBcTagCollection();
            int idx = 0;
            while (true)
            {
                BBcTag t = GetNextTag(text, ref idx);
                if (t == null)
                {
                    break;
                }
                l.Add(t);
            }
            return l.Filter();
        }

        /// <summary>
        /// Returns the next token and moves idx past it, or null at the end. For ab[b]c[x] it
        /// yields text ab, a bold tag, text c, then [x] as text because x is not a keyword. A [
        /// with no later ] makes the rest one text token, and [[b] is text because [b is not a
        /// keyword.
        /// </summary>
        private BBcTag GetNextTag(string text, ref int idx)
        {
            if (idx >= text.Length)
            {
                return null;
            }

            int open = text.IndexOf('[', idx);
            if (open != -1)
            {
                if (open > idx)
                {
                    string temp = text.Substring(idx, open - idx);
                    idx = open;
                    return BBcTag.CreateTextTag(temp);
                }

                int close = text.IndexOf(']', open);
                if (close == -1)
                {
                    string rest = text.Substring(open);
                    idx = text.Length;
                    return BBcTag.CreateTextTag(rest);
                }
                idx = close + 1;
                if (close != -1)
                {
                    BBcTag tag = _tagCollection.GetTag(text.Substring(open + 1, close - open - 1));
                    if (tag != null)
                    {
                        return tag;
                    }
                }
                return BBcTag.CreateTextTag(text.Substring(open, close - open + 1));

            }
            string s = text.Substring(idx, text.Length - idx);
            idx = text.Length;
            return BBcTag.CreateTextTag(s);

        }
    }


}
