/*
 * Converts a one-page XPS document into an SVG file and returns the page size, or Size.Empty when
 * conversion fails. Start opens the package with WPF's XpsDocument to get the page's fonts, images
 * and dimensions, while GetXmlParser reads the same page's raw markup straight from the zip. The
 * parser builds a graphics page, which is optionally optimized, has its shape groups resolved, may
 * have plugin elements reordered, and is then written out as SVG text. Problems are reported as
 * warnings tagged with the element name given to Execute.
 */
using RenmeNia.Core.Registry;
using RenmeNia.Nls;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.Public;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;

namespace RenmeNia.Util.XpsToSvg
{
    public class Xps2SvgConverter
    {
        private readonly string _xpsPath;
        private readonly string _svgPath;
        internal string ObjectName { get; private set; }
        internal bool IsPdf { get; }
        internal List<string> HandledUUIDs = new List<string>();

        /// <summary>
        /// Converts XPS data in the specified XPS document to SVG [Scalable Vector Graphic].
        /// </summary>
        public static Size Execute(string xpsPath, string svgPath, bool isPdf = false, bool isPluginExport = false, string objectName = null)
        {
            // Each call builds a fresh converter; instances are only created here.
            var xps2Svg = new Xps2SvgConverter(xpsPath, svgPath, isPdf, objectName);
            return xps2Svg.Start(isPluginExport);
        }

        private Xps2SvgConverter(string xpsPath, string svgPath, bool isPdf, string objectName)
        { 
            _xpsPath = xpsPath;
            _svgPath = svgPath;
            IsPdf = isPdf;
            ObjectName = objectName;
        }
        
        /// <summary>
        /// Opens the XPS file as a plain zip and looks only for the entry
        /// Documents/1/Pages/1.fpage, which is extracted to a temporary file and loaded with
        /// FixedPage as its root element. Returns null when that entry is missing or anything
        /// throws; Start then fails on the null parser and its catch returns Size.Empty.
        /// </summary>
        private XpsXmlParser GetXmlParser()
        {
            try
            {
                var xps = Zip.ZipStorer.Open(_xpsPath, FileAccess.Read);
                //
                var dir = xps.ReadCentralDir();
                foreach (Zip.ZipFileEntry entry in dir)
                {
                    if (entry.FilenameInZip == "Documents/1/Pages/1.fpage")
                    {
                        var tempName = FileHelper.GetInoTmpFileName(InoTmpSubDir.XpsToSvg);
                        xps.ExtractFile(entry, tempName);
                        //
                        ConfigurationFile.ConfigFile cfg = new ConfigurationFile.ConfigFile(tempName, true, "FixedPage");
                        XpsXmlParser reader = new XpsXmlParser(cfg.Root);
                        //
                        xps.Close();
                        return reader;
                    }
                }
                //
                LogError(GetType(), "GetImageBrushes", "page content not found");
                xps.Close();
                return null;
            }
            catch (Exception ex)
            {
                LogError(GetType(), "GetImageBrushes", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Both readers must agree on a single page: a document with no page or several pages is
        /// logged and gives Size.Empty.
        /// </summary>
        private Size Start(bool isPluginExport)
        {
            XpsDocument doc = null;
            TextWriter tw = null;
            try
            {
                var result = Size.Empty;
                //
                doc = new XpsDocument(_xpsPath, FileAccess.Read);
                tw = new StreamWriter(_svgPath, false, Encoding.GetEncoding("utf-8"));
                //
                var seqRdr = doc.FixedDocumentSequenceReader;
                // Only the first fixed document of the sequence is read.
                var docRdr = seqRdr == null ? null : seqRdr.FixedDocuments[0];
                var pageRdr = docRdr?.FixedPages != null && docRdr.FixedPages.Count == 1 ? docRdr.FixedPages[0]
                    : null;
                if (pageRdr == null)
                {
                    LogError(GetType(), nameof(Start), "page reader not found");
                    return result;
                }
                //
                var seq = doc.GetFixedDocumentSequence();
                // The single-page check is repeated on the document sequence to reach the
                // FixedPage root, whose Width and Height become the result.
                var docRef = seq?.References != null && seq.References.Count == 1 ? seq.References[0] : null;
                var fDoc = docRef?.GetDocument(false);
                var pageCont = fDoc?.Pages != null && fDoc.Pages.Count == 1 ? fDoc.Pages[0] : null;
                var fixPage = pageCont?.GetPageRoot(false);
                if (fixPage == null)
                {
                    LogError(GetType(), nameof(Start), "page content not found");
                    return result;
                }
                //
                var reader = GetXmlParser();
                var p = reader.Read(this, pageRdr.Fonts, pageRdr.Images);
                // When the Half_tone registry value is set, optimization is skipped; a failure
                // during optimization is logged and conversion continues without it.
                if (!RegistryManager.RegistryManager.GetBoolValue(RegistryEntry.Half_tone))
                {
                    try
                    {
                        p.Optimize();
                    }
                    catch (Exception ex)
                    {
                        LogError(GetType(), nameof(Start), "Optimization: " + ex.Message);
                    }
                }

                // Shape groups are resolved in every case, after the optional optimization and
                // before any plugin reordering.
                p.ResolveShapeGroups();

                InternalTracer.Framework.Print("SVG Export (PluginExport: " + isPluginExport + ")", false); 
                if (isPluginExport) {
                    // Correct drawOrder for elements on pertain to plugins
                    // Move such elements to last container in processContainer so they are rendered at the end
                    try {
                        // Nothing moves when there is no process container or no field canvases
                        // are found; a failure is logged and conversion goes on in the existing
                        // order.
                        GfxCanvas processContainer = p.GetProcessContainer();
                        if (processContainer != null) {
                            List<GfxCanvas> fieldCanvases = new List<GfxCanvas>();
                            p.GetProcesses(processContainer, fieldCanvases);
                            if (fieldCanvases.Count > 0)
                            {
                                p.MoveProcesses(processContainer, fieldCanvases);
                            }
                        }
                    } catch(Exception ex)
                    {
                        LogError(GetType(), nameof(Start), "Reordering: " + ex.Message);
                    }
                }

                var sb = new StringBuilder();
                // The size is taken from the page root before generation, and the same width and
                // height are passed to Generate.
                result = new Size(fixPage.Width, fixPage.Height);
                p.Generate(sb, fixPage.Width, fixPage.Height);
                // Free is called only after the SVG text is in the builder.
                p.Free();
                //
                var s = sb.ToString();
                // The writer and document are closed here on the success path. The early returns
                // and exceptions above are closed in the finally block.
                tw.Write(s);
                tw.Close();
                doc.Close();
                //
                return result;
            }
            catch (Exception ex)
            {
                // Unexpected failures, such as a null parser or an I/O error, go to the logger and
                // give Size.Empty.
                Logger.ExceptionOut(NlsErr.Xps2SvgError, ex, false);
                return Size.Empty;
            }
            finally
            {
                tw?.Close();
                doc?.Close();
            }
        }

        /// <summary>
        /// Builds a warning made of the error text, the element name when known, then type.method
        /// and the optional detail in parentheses; without ObjectName or text those parts are left
        /// out.
        /// </summary>
        internal void LogError(Type t, string methodName, string text = null)
        {
            var name = ObjectName == null ? "" : $", {NlsDlg.Element} '{ObjectName}'";
            var txt = text == null ? "" : $"({text})";
            Logger.Warning($"{NlsErr.Xps2SvgError}{name} - {t}.{methodName} {txt}", true);
        }
    }
}
