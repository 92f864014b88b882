using System;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml;

namespace RenmeNia.Util.Document
{
    /// <summary>
    /// The XAML text of a FlowDocument, with the repairs needed before it is parsed again (e.g. for the clipboard).
    /// </summary>
    public class FlowDocXML
    {
        private const string PresentationNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private readonly XmlDocument _xml = new XmlDocument { PreserveWhitespace = true };

        public FlowDocXML(FlowDocument document)
        {
            _xml.LoadXml(Repair(document.GetXMLDescription(), true));
        }

        /// <summary>
        /// Gives the FlowDocument root the presentation namespace and xml:space="preserve", so that spaces in runs
        /// survive; texts that are no FlowDocument are returned unchanged.
        /// </summary>
        public static string Repair(string xaml, bool save)
        {
            if (!FlowDocUtils.IsFlowDocument(xaml))
                return xaml;
            var start = xaml.IndexOf("<FlowDocument", StringComparison.Ordinal);
            var end = xaml.IndexOf('>', start);
            var head = xaml.Substring(start, end - start);
            var insert = "";
            if (!head.Contains("xmlns=\""))
                insert += " xmlns=\"" + PresentationNamespace + "\"";
            if (!head.Contains("xml:space"))
                insert += " xml:space=\"preserve\"";
            return insert.Length == 0 ? xaml : xaml.Insert(start + "<FlowDocument".Length, insert);
        }

        /// <summary> drops link targets that are no absolute URI (they can't be parsed again) </summary>
        public void RepairInoUri()
        {
            foreach (var link in Elements("Hyperlink"))
            {
                var uri = link.GetAttribute("NavigateUri");
                if (uri.Length > 0 && !Uri.IsWellFormedUriString(uri, UriKind.Absolute))
                    link.RemoveAttribute("NavigateUri");
            }
        }

        /// <summary> removes empty TextDecorations values </summary>
        public void RepairTextDecorations()
        {
            foreach (var el in _xml.SelectNodes("//*[@TextDecorations='']").OfType<XmlElement>().ToList())
                el.RemoveAttribute("TextDecorations");
        }

        /// <summary> removes the image containers </summary>
        public void RemoveImages()
        {
            foreach (var el in Elements("BlockUIContainer").Concat(Elements("InlineUIContainer")))
                el.ParentNode.RemoveChild(el);
        }

        /// <summary> escapes attribute values that begin with '{', which XAML reads as markup extensions </summary>
        public void RepairBracket()
        {
            foreach (XmlAttribute att in _xml.SelectNodes("//@*"))
            {
                if (att.Value.StartsWith("{") && !att.Value.StartsWith("{}"))
                    att.Value = "{}" + att.Value;
            }
        }

        public FlowDocument Parse()
        {
            return (FlowDocument)XamlReader.Parse(ToString());
        }

        public override string ToString()
        {
            return _xml.OuterXml;
        }

        private System.Collections.Generic.List<XmlElement> Elements(string localName)
        {
            return _xml.GetElementsByTagName(localName, PresentationNamespace).OfType<XmlElement>().ToList();
        }
    }
}
