/*
 * Walks the XML of one fixed page and builds a graphics tree under a GfxPage. Canvas elements
 * become nested containers, Path elements become image, pattern or plain paths, and Glyphs become
 * text, each constructed with its parent and not stored here. Image and visual brushes from
 * resource sections are collected in Store as they are read, and a path whose Fill is a resource
 * reference looks its brush up there by key. Read sets the converter and page that ReadChildNodes
 * relies on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Xps.Packaging;
using System.Xml;

namespace RenmeNia.Util.XpsToSvg
{
    internal class XpsXmlParser
    {
        internal Xps2SvgConverter Converter;
        private readonly XmlElement Root;
        internal readonly ImageBrushStore Store;
        private const string RsrcStartString = "{StaticResource ";
        private const string RsrcEndString = "}";

        /// <summary>
        /// Example: "{StaticResource ib1}" passes and yields the key "ib1" once both markers are
        /// removed; null or a plain colour value does not.
        /// </summary>
        internal static bool IsResourceRef(string val) => val != null && val.StartsWith(RsrcStartString) && val.EndsWith(RsrcEndString);

        private GfxPage Page;
        private double _pageWidth;
        private double _pageHeight;
        /// <summary>
        /// Stays true until one page-sized path has been dropped, so at most one such path is
        /// skipped.
        /// </summary>
        private bool _isFirstPath = true;

        internal XpsXmlParser(XmlElement root) {
            this.Root = root;
            this.Store = new ImageBrushStore();
        }

        /// <summary>
        /// Has an empty body; calls to it change nothing.
        /// </summary>
        internal static void XmlParseError() {
        }
        internal GfxPage Read(Xps2SvgConverter cv, IEnumerable<XpsFont> fonts, IEnumerable<XpsImage> images)
        {
            Converter = cv;
            // Page width and height come from the root element and are kept for the page-sized
            // path check.
            XmlRootInfo info = new XmlRootInfo(Root);
            //
            _pageWidth = info.Width;
            _pageHeight = info.Height;
            Page = new GfxPage(cv, info, fonts, images);
            ReadChildNodes(Page, Root.ChildNodes);
            return Page;
        }
        /// <summary>
        /// Nested ResourceDictionary elements are read recursively; anything other than image or
        /// visual brushes is ignored.
        /// </summary>
        internal void ReadResources(XmlNodeList childNodes)
        {
            if (childNodes == null) return;
            //
            foreach (XmlNode cn in childNodes)
            {
                if (!(cn is XmlElement el)) continue;
                //
                var name = el.Name;
                switch (name)
                {
                    case "ResourceDictionary":
                        ReadResources(el.ChildNodes);
                        break;

                    case "ImageBrush":
                        var ib = new ImageBrushInfo(el);
                        Store.Add(ib);
                        break;

                    case "VisualBrush":
                        var vb = new VisualBrushInfo(el);
                        Store.Add(vb);
                        break;

                    default:
                        // ignore messages
                        XmlParseError();
                        break;
                }
            }
        }
        /// <summary>
        /// Non-element nodes such as text or comments are skipped.
        /// </summary>
        internal void ReadChildNodes(GfxContainer parent, XmlNodeList childNodes)
        {
            if (childNodes == null) return;
            //
            foreach (var cb in childNodes)
            {
                if (!(cb is XmlElement cn))
                {
                    XmlParseError();
                    continue;
                }
                //
                var name = cn.Name;
                switch (name)
                {
                    case "FixedPage.Resources":
                        ReadResources(cn.ChildNodes);
                        break;

                    case "Canvas":
                        var cvsInfo = new XmlCanvasInfo(cn);
                        var cvs = GfxCanvas.Create(Converter, cvsInfo, parent);
                        // When Create returns null the canvas is flattened: its children are
                        // attached to the current parent instead.
                        ReadChildNodes(cvs == null ? parent : cvs, cn.ChildNodes);
                        break;

                    // A Path with neither a resource fill nor a parsed path object produces
                    // nothing.
                    case "Path":
                        var pathInfo = new XmlPathInfo(cn);
                        var pathFill = cn.GetAttribute("Fill");
                        if (IsResourceRef(pathFill))
                        {
                            // Strips both markers to get the key; a brush that is neither image
                            // nor visual brush info creates nothing.
                            var k = pathFill.Replace(RsrcStartString, "").Replace(RsrcEndString, "");
                            var brushInfo = Store.GetBrushInfo(k);
                            if (brushInfo is ImageBrushInfo imgBrushInfo)
                            {
                                var src = imgBrushInfo.ImageSource;
                                // The image data is fetched from the page by the brush's image
                                // source.
                                var dataUri = Page.GetImage(src);
                                var img = new GfxImage(Converter, pathInfo.PathObject, parent, imgBrushInfo, dataUri);
                            }
                            else if (brushInfo is VisualBrushInfo visBrushInfo)
                            {
                                var visPath = new GfxPatternPath(Converter, pathInfo.PathObject, parent, visBrushInfo);
                            }
                        }
                        else if (pathInfo.PathObject != null)
                        {
                            //
                            if (_isFirstPath)
                            {
                                // Every plain path is checked until one matches: a path whose
                                // bounds lie within 1 unit of the page size in both directions,
                                // e.g. 816.4 by 1055.7 on an 816 by 1056 page, is dropped, and
                                // later ones are kept.
                                var data = pathInfo.PathObject.Data;
                                Rect? bounds = data?.Bounds;
                                if (bounds != null && Math.Abs(bounds.Value.Width - _pageWidth) < 1 && Math.Abs(bounds.Value.Height - _pageHeight) < 1)
                                {
                                    _isFirstPath = false;
                                    continue;
                                }
                            }
                            //
                            var path = new GfxPath(Converter, pathInfo.PathObject, parent, 
                                0.75, 0.75, 0, 0);
                        }

                        break;

                    case "Glyphs":
                        var glyphInfo = new XmlGlyphInfo(cn);
                        // Text is resolved against the page's font collection.
                        var txt = new GfxText(Converter, glyphInfo, parent, Page._fonts);
                        break;

                    // Any other element is dropped together with its children.
                    default:
                        // drop messages
                        break;
                }
            }
        }
    }
}
