/*
 * Static helpers for FlowDocuments: lenient parsing of font names and sizes, conversion between
 * documents and XAML or other TextRange formats, plain-text extraction, a validation round trip,
 * and a builder for a paragraph of separated hyperlinks. There are two load paths. FromString goes
 * through TextRange.Load, while ParseXML accepts only FlowDocument markup and goes through
 * FlowDocXML.Repair and XamlReader. Several entry points log exceptions and return null or their
 * input, unless catchException is false, in which case the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using RenmeNia.Util.Services;
using RenmeNia.Util.FrameworkWrapper;
using System.Windows.Markup;
using RenmeNia.Util.Url;

namespace RenmeNia.Util.Document
{
    public static class FlowDocUtils
    {
        #region Basics

        /// <summary>
        /// After trimming, the string must begin with the FlowDocument element, so a leading XML
        /// declaration or comment makes this false. Null also gives false.
        /// </summary>
        public static bool IsFlowDocument(string s)
        {
            string t = s?.Trim();
            return t != null && t.Trim().StartsWith("<FlowDocument") && (t.EndsWith("</FlowDocument>") || t.EndsWith("/>"));
        }

        /// <summary>
        /// Any name that the FontFamily constructor rejects falls back to Verdana.
        /// </summary>
        public static FontFamily GetFontFamily(String name)
        {
            try {
                return new FontFamily(name);
            }
            catch {
                return new FontFamily("Verdana");
            }
        }

        public static double GetFontSize(String sz)
        {
            try {
                return Convert.ToDouble(sz);
            }
            catch {
                return 11;
            }
        }

        /// <summary>
        /// Same fallback as GetFontSize, but fractional text such as "10.5" fails ToInt32 and gives
        /// 11.
        /// </summary>
        public static Int32 GetFontSize72(String sz)
        {
            try {
                return Convert.ToInt32(sz);
            }
            catch {
                return 11;
            }
        }

        #endregion Basics

        #region RepairFlowDocument

        /// <summary>
        /// Returns null when the repaired XAML of the document parses, and the parser's error
        /// message when it does not. The parsed object is discarded. Errors from saving or
        /// repairing happen outside the try and reach the caller.
        /// </summary>
        public static string TrySave(this FlowDocument doc)
        {
            var xml = FlowDocXML.Repair(doc.GetXMLDescription(), true);
            try {
                XamlReader.Parse(xml);
                return null;
            }
            catch (Exception e) {
                return e.Message;
            }
        }

        #endregion RepairFlowDocument

        #region FlowDocument from/to String

        /// <summary>
        /// Returns null for null, empty or whitespace input. The format defaults to XAML. Loading
        /// into the full range of a new document means the document holds only the loaded content.
        /// </summary>
        public static FlowDocument FromString(string utf8Xml, string format = null, bool catchException = true)
        {
            try {
                if (!string.IsNullOrWhiteSpace(utf8Xml)) {
                    format = format ?? DataFormats.Xaml;
                    var ms = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(utf8Xml));
                    ms.Seek(0, System.IO.SeekOrigin.Begin);

                    var doc = new FlowDocument();
                    var tr = new TextRange(doc.ContentStart, doc.ContentEnd);
                    tr.Load(ms, format);

                    return doc;
                }
            }
            catch (Exception e) {
                // With catchException false, the exception is rethrown without being logged.
                if (!catchException)
                    throw;
                Public.Logger.ExceptionOut(e);
            }
            return null;
        }

        #endregion FlowDocument from/to String

        #region FlowDoc to PlainText

        public static string GetPlainText(FlowDocument doc)
        {
            var tr = new TextRange(doc.ContentStart, doc.ContentEnd);
            // Only carriage returns and line feeds are trimmed at both ends; spaces and tabs there
            // are kept.
            return tr.Text.Trim(new char[] { '\r', '\n' });
        }

        /// <summary>
        /// When no document is produced (blank input, or a load failure that was logged), the input
        /// string is returned unchanged.
        /// </summary>
        public static string GetPlainText(string utf8Xml, string format = null, bool catchException = true)
        {
            try {
                var doc = FromString(utf8Xml, format, catchException);
                if (doc != null) {
                    utf8Xml = GetPlainText(doc);
                }
            }
            catch (Exception e) {
                if (!catchException)
                    throw;
                Public.Logger.ExceptionOut(e);
            }
            return utf8Xml;
        }

        /// <summary>
        /// Unlike GetPlainText, this loads through ParseXML. Input that is not FlowDocument markup
        /// is returned as it is, and markup goes through FlowDocXML.Repair and XamlReader.
        /// </summary>
        public static string GetPlainParsedText(string utf8Xml, bool catchException = true)
        {
            try {
                var doc = ParseXML(utf8Xml);
                if (doc != null) {
                    utf8Xml = GetPlainText(doc);
                }
            }
            catch (Exception e) {
                if (!catchException)
                    throw;
                Public.Logger.ExceptionOut(e);
            }
            return utf8Xml;
        }

        #endregion FlowDoc to PlainText

        #region FlowDoc to/from XML

        /// <summary>
        /// Converts a FlowDocument to XML format.
        /// </summary>
        /// <param name="flowDoc"></param>
        /// <returns></returns>
        public static string GetXMLDescription(this FlowDocument flowDoc)
        {
            var tmp = XamlWriter.Save(flowDoc);

            bool repair = false;
            // Only the first '>'-separated fragment that contains the FlowDocument start tag with
            // attributes is checked. A root written without attributes as <FlowDocument> is never
            // matched and is left alone.
            foreach (var split in tmp.Split('>')) {
                if (split.Contains("<FlowDocument ")) {
                    repair = !split.Contains("xml:space");
                    break;
                }
            }

            // xml:space="preserve" keeps whitespace in runs from being collapsed when the XAML is
            // read back. Replace inserts it into every FlowDocument start tag that has attributes,
            // nested ones included.
            if (repair)
                tmp = tmp.Replace("<FlowDocument ", "<FlowDocument xml:space=\"preserve\" ");

            return tmp;
        }

        /// <summary>
        /// Strings that are not FlowDocument markup give null. XamlReader errors are not caught
        /// here.
        /// </summary>
        public static FlowDocument ParseXML(string s)
        {
            if (IsFlowDocument(s)) {
                s = FlowDocXML.Repair(s, false);
                return (FlowDocument)XamlReader.Parse(s);
            }
            return null;
        }

        #endregion FlowDoc to/from XML

        #region GetHyperlinkSequenceDocument

        /// <summary>
        /// Builds one zero-margin paragraph with a hyperlink for each text and the separator
        /// between neighbours. For example, texts A, B, C with sep ", " give five inlines: three
        /// hyperlinks and two separator runs. urls is read by the text's position, so it needs at
        /// least as many entries as texts. A shorter or null list throws, which is logged and gives
        /// null.
        /// </summary>
        public static FlowDocument GetHyperlinkSequenceDocument(List<String> texts, List<InnoUrl> urls, string sep)
        {
            try {
                FlowDocument doc = new FlowDocument();
                Paragraph para = new Paragraph() { Margin = new Thickness(0) };
                doc.Blocks.Add(para);

                for (int i = 0; i < texts.Count; i++) {
                    Hyperlink tmpHl = new Hyperlink(new Run(texts[i]));
                    tmpHl.SetHyperlinkUri(urls[i].ToString());
                    para.Inlines.Add(tmpHl);

                    if (i < texts.Count - 1) {
                        Run tmpRun = new Run(sep);
                        para.Inlines.Add(tmpRun);
                    }
                }

                return doc;
            }
            catch (Exception e) {
                Public.Logger.ExceptionOut(e);
                return null;
            }
        }

        #endregion GetHyperlinkSequenceDocument
    }
}
