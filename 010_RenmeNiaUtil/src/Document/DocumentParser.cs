using RenmeNia.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace RenmeNia.Util.Document
{
    public static class DocumentParser
    {
        public static void Parse(FlowDocument doc, ParsingCallback cb, Object cbData)
        {
            ParseBlocks(doc.Blocks, cb, cbData, true);
        }

        public static void ParseAll(FlowDocument doc, ParsingCallback cb, Object cbData)
        {
            ParseBlocks(doc.Blocks, cb, cbData, true, ParseInlines3);
        }

        private static void sParseFlowDocument(FlowDocument doc, ParsingCallback cb, Object cbData)
        {
            ParseBlocks(doc.Blocks, cb, cbData, false);
        }

        public static void ParseBlocks(IEnumerable<Block> col, ParsingCallback cb, Object cbData, bool withContainer)
        {
            ParseBlocks(col, cb, cbData, withContainer, null);
        }

        private static void ParseBlocks(IEnumerable<Block> col, ParsingCallback cb, Object cbData, bool withContainer, InlinesParsingCallback icb)
        {
            icb = icb ?? ParseInlines;

            foreach (var blObj in col) {
                if (blObj is BlockUIContainer) continue;

                if (blObj is List) {
                    List l = (List)blObj;
                    if (withContainer) cb.Invoke(blObj, cbData);

                    foreach (var li in l.ListItems)
                        ParseBlocks(li.Blocks, cb, cbData, withContainer, icb);

                    continue;
                }

                if (blObj is Paragraph) {
                    if (withContainer) cb.Invoke(blObj, cbData);
                    icb.Invoke(((Paragraph)blObj).Inlines, cb, cbData, withContainer);
                    continue;
                }

                if (blObj is Section) {
                    if (withContainer) cb.Invoke(blObj, cbData);
                    ParseBlocks(((Section)blObj).Blocks, cb, cbData, withContainer, icb);
                    continue;
                }

                if (blObj is Table) {
                    Table t = (Table)blObj;
                    if (withContainer) cb.Invoke(blObj, cbData);

                    foreach (var rg in t.RowGroups) {
                        if (withContainer) cb.Invoke(rg, cbData);
                        foreach (var r in rg.Rows) {
                            if (withContainer) cb.Invoke(r, cbData);
                            foreach (var c in r.Cells)
                                ParseBlocks(c.Blocks, cb, cbData, withContainer, icb);
                        }
                    }
                }
            }
        }

        public static void ParseInline(Inline inl, ParsingCallback cb, Object cbData, bool withContainer, bool withLineBreak = false)
        {
            if (!withLineBreak && inl is LineBreak || inl is InlineUIContainer)
                return;

            if (inl is Run || inl is LineBreak) {
                cb.Invoke(inl, cbData);
                return;
            }

            if (inl is Span) {
                if (inl is Hyperlink)
                    cb.Invoke(inl, cbData);
                else if (withContainer)
                    cb.Invoke(inl, cbData);
                ParseInlines(((Span)inl).Inlines, cb, cbData, withContainer);
                return;
            }

            if (inl is AnchoredBlock) {
                ParseBlocks(((AnchoredBlock)inl).Blocks, cb, cbData, withContainer);
                return;
            }
        }

        private static void ParseInlines(InlineCollection col, ParsingCallback cb, Object cbData, bool withContainer)
        {
            foreach (var inlObj in col)
                ParseInline(inlObj, cb, cbData, withContainer);
        }

        private static void ParseInlines3(InlineCollection col, ParsingCallback cb, Object cbData, bool withContainer)
        {
            foreach (var inlObj in col) {
                if (inlObj is LineBreak || inlObj is InlineUIContainer) {
                    //skip;
                } else if (inlObj is Run) {
                    cb.Invoke(inlObj, cbData);
                } else if (inlObj is Span) {
                    cb.Invoke(inlObj, cbData);
                    ParseInlines(((Span)inlObj).Inlines, cb, cbData, withContainer);
                } else if (inlObj is AnchoredBlock) {
                    ParseBlocks(((AnchoredBlock)inlObj).Blocks, cb, cbData, withContainer);
                }
            }
        }

        public static void ParseTextRange(FlowDocument doc, TextRange tr, ParsingCallback cb, Object cbData)
        {
            Tuple<TextRange, Object> param = new Tuple<TextRange, Object>(tr, cbData);
            ParseBlocks(doc.Blocks, cb, param, false, ParseInlines2);
        }

        private static bool Intersects(this TextRange sel, TextRange el)
        {
            int start2elStart = el.Start.GetOffsetToPosition(sel.Start);
            int end2elStart = el.Start.GetOffsetToPosition(sel.End);
            int elStart2elEnd = el.Start.GetOffsetToPosition(el.End);
            return !(start2elStart > elStart2elEnd || end2elStart < 0);
        }

        private static void ParseInlines2(InlineCollection col, ParsingCallback cb, Object cbData, bool unused)
        {
            Tuple<TextRange, Object> param = (Tuple<TextRange, Object>)cbData;

            foreach (var inlObj in col) {
                if (inlObj is LineBreak || inlObj is InlineUIContainer) {
                    //skip;
                } else if (inlObj is Run) {
                    if (param.Item1.Intersects(new TextRange(inlObj.ContentStart, inlObj.ContentEnd)))
                        cb.Invoke(inlObj, param.Item2);
                } else if (inlObj is Span) {
                    if (param.Item1.Intersects(new TextRange(inlObj.ContentStart, inlObj.ContentEnd)))
                        cb.Invoke(inlObj, param.Item2);
                    ParseInlines2(((Span)inlObj).Inlines, cb, cbData, false);
                } else if (inlObj is AnchoredBlock) {
                    ParseBlocks(((AnchoredBlock)inlObj).Blocks, cb, cbData, false, ParseInlines2);
                }
            }
        }

        //-----------------------------------------------------------

        private static void sParseParagraphsInFlowDocument(FlowDocument doc, ParagraphParsingCallback cb, Object cbData)
        {
            try {
                ParseParagraphs(doc.Blocks, cb, cbData);
            }
            catch (Exception e) {
                Public.Logger.ExceptionOut(e);
            }
        }

        public static void ParseParagraphsInFlowDocument(FlowDocDescription doc, ParagraphParsingCallback cb, Object cbData)
        {
            try {
                var blocks = doc.Blocks;
                if (blocks != null)
                    ParseParagraphs(blocks, cb, cbData);
            }
            catch (Exception e) {
                Public.Logger.ExceptionOut(e);
            }
        }

        private static void ParseParagraphs(IEnumerable<Block> blockCollection, ParagraphParsingCallback cb, Object cbData)
        {
            foreach (var blObj in blockCollection) {
                if (blObj is BlockUIContainer) continue;

                if (blObj is List) {
                    foreach (var li in ((List)blObj).ListItems)
                        ParseParagraphs(li.Blocks, cb, cbData);
                    continue;
                }

                if (blObj is Paragraph) {
                    cb.Invoke((Paragraph)blObj, cbData);
                    continue;
                }

                if (blObj is Section) {
                    ParseParagraphs(((Section)blObj).Blocks, cb, cbData);
                    continue;
                }

                if (blObj is Table) {
                    foreach (var rg in ((Table)blObj).RowGroups) {
                        foreach (var r in rg.Rows) {
                            foreach (var c in r.Cells)
                                ParseParagraphs(c.Blocks, cb, cbData);
                        }
                    }
                    continue;
                }
            }
        }

        private static List<Paragraph> sGetParagraphs(FlowDocument doc)
        {
            var tmp = new List<Paragraph>();
            ParseParagraphsInFlowDocument(doc, GetParagraphsParsingCallback, tmp);
            return tmp;
        }

        private static void GetParagraphsParsingCallback(Paragraph para, Object data)
        {
            var lst = data as List<Paragraph>;
            if (lst != null)
                lst.Add(para);
        }

        private static List<Run> sGetRuns(Paragraph p)
        {
            var tmp = new List<Run>();
            ParseInlines(p.Inlines, GetRunsParsingCallback, tmp, false);
            return tmp;
        }

        private static void GetRunsParsingCallback(TextElement el, Object data)
        {
            var lst = data as List<Run>;
            if (lst != null && el is Run)
                lst.Add((Run)el);
        }

        public static List<Inline> GetInlines(Paragraph p)
        {
            var tmp = new List<Inline>();
            foreach(var iObj in p.Inlines)
                ParseInline(iObj, GetInlinesParsingCallback, tmp, false, true);
            return tmp;
        }

        private static void GetInlinesParsingCallback(TextElement el, Object data)
        {
            var lst = data as List<Inline>;
            if (lst != null) {
                if (el is Run || el is LineBreak)
                    lst.Add((Inline)el);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), global::System.Diagnostics.DebuggerNonUserCode()]
        public static void ParseFlowDocument(FlowDocument doc, ParsingCallback cb, Object cbData)
        {
            sParseFlowDocument(doc, cb, cbData);
        }

        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), global::System.Diagnostics.DebuggerNonUserCode()]
        public static void ParseParagraphsInFlowDocument(FlowDocument doc, ParagraphParsingCallback cb, Object cbData)
        {
            sParseParagraphsInFlowDocument(doc, cb, cbData);
        }

        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), global::System.Diagnostics.DebuggerNonUserCode()]
        public static List<Paragraph> GetParagraphs(FlowDocument doc)
        {
            return sGetParagraphs(doc);
        }

        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), global::System.Diagnostics.DebuggerNonUserCode()]
        public static List<Run> GetRuns(Paragraph paragraph)
        {
            return sGetRuns(paragraph);
        }
    }
}
