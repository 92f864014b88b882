/*
 * Holds the tokens of one BBCode input and turns them into a FlowDocument. GetTag builds tokens
 * from bracket contents. Filter rewrites tokens in place so unmatched bold, italic, underline,
 * strikethrough and color tags become literal text and whitespace between list tags is ignored.
 * GetFlowText feeds the result in order to a BBcDataHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Document.BBCodeImport
{
    public class BBcTagCollection : List<BBcTag>
    {
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            foreach (BBcTag t in this)
            {
                // Ignore tokens are skipped but still counted, so each number matches the token's
                // list position.
                if (BBKey.IsValueTag(t.Keyword) || t.Keyword == BBKey.Text)
                    sb.AppendLine(string.Format("{0}: {1} - {2}", i, t.Keyword, t.Value.Trim()));
                else if (t.Keyword != BBKey.Ignore)
                    sb.AppendLine(i + ": " + t.Keyword);
                i++;
            }
            return sb.ToString();
        }

        private BBcTag GetStandardTag(string keyword)
        {
            if (BBKey.IsTag(keyword))
            {
                return new BBcTag(keyword);
            }
            return null;
        }

        internal BBcTag GetTag(string text)
        {
            // Any content starting with metadata becomes an Ignore token.
            if (text.StartsWith(BBKey.MetaData))
            {
                return new BBcTag(BBKey.Ignore);
            }
            int eq = text.IndexOf('=');
            string keyword = text.Substring(0, eq == -1 ? text.Length : eq);
            BBcTag keyTag = GetStandardTag(keyword);
            // An unknown keyword gives null, and GetNextTag keeps the whole bracket as text.
            if (keyTag == null)
            {
                return null;
            }
            if (eq == -1)
            {
                return keyTag.Clone(null);
            }
            string val = text.Substring(eq + 1, text.Length - eq - 1);
            return keyTag.Clone(val);
        }

        internal BBcTagCollection Filter()
        {
            // One stack of indexes per inline kind; each close pops the latest open of its kind
            // and becomes text when nothing is left. Kinds match separately, so [b][i][/b][/i]
            // keeps all four tags.
            IntStack iB = new IntStack();
            IntStack iI = new IntStack();
            IntStack iU = new IntStack();
            IntStack iS = new IntStack();
            IntStack iC = new IntStack();
            // True directly inside ul or ol but outside any li. For [ul]\n[li]a[/li]\n[/ul], both
            // \n tokens become Ignore and a stays text.
            bool inList = false;
            int listBlockDepth = 0;
            int listItemDepth = 0;

            for (int i = 0; i < this.Count; i++)
            {
                BBcTag t = this[i];
                switch (t.Keyword)
                {
                    case BBKey.OpenBold: iB.Push(i); break;
                    case BBKey.OpenItalics: iI.Push(i); break;
                    case BBKey.OpenUnderline: iU.Push(i); break;
                    case BBKey.OpenStrikeThrough: iS.Push(i); break;
                    case BBKey.OpenFgColor: iC.Push(i); break;
                    case BBKey.CloseBold: if (iB.Pop() == -1) t.ChangeToText(); break;
                    case BBKey.CloseItalics: if (iI.Pop() == -1) t.ChangeToText(); break;
                    case BBKey.CloseUnderline: if (iU.Pop() == -1) t.ChangeToText(); break;
                    case BBKey.CloseStrikeThrough: if (iS.Pop() == -1) t.ChangeToText(); break;
                    case BBKey.CloseFgColor: if (iC.Pop() == -1) t.ChangeToText(); break;

                    case BBKey.OpenBulletList:
                    case BBKey.OpenNumberedList:
                        inList = true;
                        listBlockDepth++;
                        break;

                    case BBKey.CloseBulletList:
                    case BBKey.CloseNumberedList:
                        listBlockDepth--;
                        inList = listBlockDepth > 0 && listItemDepth == 0;
                        break;

                    case BBKey.OpenListItem:
                        listItemDepth++;
                        inList = false;
                        break;

                    case BBKey.CloseListItem:
                        listItemDepth--;
                        inList = listItemDepth == 0;
                        break;

                    case BBKey.Text:
                        {
                            string trimmedText = t.Value.Trim();
                            if (inList && string.IsNullOrEmpty(trimmedText))
                            {
                                t.ChangeToIgnore();
                            }
                            break;
                        }
                }
            }
            // Opens left on a stack had no closer and become text too: [i]x gives the literal text
            // [i] then x.
            iB.Apply(ChangeToText);
            iI.Apply(ChangeToText);
            iU.Apply(ChangeToText);
            iS.Apply(ChangeToText);
            iC.Apply(ChangeToText);
            return this;
        }


        private int GetLinkEnd(int startIndex, string uuid)
        {
            for (int i = startIndex; i < this.Count; i++)
            {
                switch (this[i].Keyword)
                {
                    case BBKey.Text:
                        if (this[i].Value.Contains("\n")) return -1;
                        break;

                    case BBKey.OpenUrl:
                    case BBKey.OpenEMail:
                    case BBKey.OpenBulletList:
                    case BBKey.OpenNumberedList:
                    case BBKey.OpenListItem:

                    case BBKey.OpenTable:
                    case BBKey.OpenRow:
                    case BBKey.OpenCell:

                    case BBKey.OpenLeft:
                    case BBKey.OpenCenter:
                    case BBKey.OpenRight:
                    case BBKey.OpenJustify:

                    case BBKey.CloseUrl:
                    case BBKey.CloseEMail:
                    case BBKey.CloseBulletList:
                    case BBKey.CloseNumberedList:
                    case BBKey.CloseListItem:

                    case BBKey.CloseTable:
                    case BBKey.CloseRow:
                    case BBKey.CloseCell:

                    case BBKey.CloseLeft:
                    case BBKey.CloseCenter:
                    case BBKey.CloseRight:
                    case BBKey.CloseJustify:
                        return -1;

                }
            }
            return -1;
        }


        /// <summary>
        /// Passed to IntStack.Apply by Filter.
        /// </summary>
        internal void ChangeToText(int i)
        {
            this[i].ChangeToText();
        }

        public FlowDocument GetFlowText(FontFamily ff, double fs)
        {
            // Tags are applied strictly in list order, then RemoveNewlines runs once on the
            // finished document.
            BBcDataHandler exporter = new BBcDataHandler(ff, fs);

            foreach (BBcTag t in this)
            {
                exporter.AddTag(t);
            }
            exporter.RemoveNewlines();
            return exporter.Document;
        }



    }
}
