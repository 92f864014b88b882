using SOLNONEX.Office.Shared.ApplicationLog;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace SOLNONEX.Office.Shared.FlowDocumentRelated {
    public static class FlowDocumentComparer {

        /// <summary>
        /// Extracts the <seealso cref="FontRepresentation"/> from the given flow document.
        /// </summary>
        /// <param name="docFlow">FlowDocument which be extracted<see cref="FlowDocument"/></param>
        /// <returns>
        /// List of <seealso cref="FontRepresentation"/>
        /// </returns>
        private static List<FontRepresentation> ExtractFormats(FlowDocument docFlow) {
            List<FontRepresentation> ret = new List<FontRepresentation>();

            foreach (Block block in docFlow.Blocks) {                               // iteriere durch jeden paragraph

                if (block is Paragraph) {
                    List<FontRepresentation> paragraphRepresentations = ProcessParagraph(block as Paragraph);
                    ret.AddRange(paragraphRepresentations);
                }
                else if (block is List) {
                    List<FontRepresentation> listRepresentations = ProcessList(block as List);
                    ret.AddRange(listRepresentations);
                }
            }
            return ret;
        }

        /// <summary>
        /// Extracts the <seealso cref="FontRepresentation"/> of the given paragraph of a flow document and returns them in a list.
        /// </summary>
        /// <param name="paragraph">Paragraph to be extracted<see cref="Paragraph"/></param>
        /// <returns>
        /// List of <seealso cref="FontRepresentation"/>
        /// empty List on exception
        /// </returns>
        private static List<FontRepresentation> ProcessParagraph(Paragraph paragraph) {
            List<FontRepresentation> ret = new List<FontRepresentation>();

            try {
                FontRepresentation last = null;
                foreach (var section in paragraph.Inlines) {                    // iteriere durch alle inlines
                    FontRepresentation current = new FontRepresentation(section);

                    if (last == null || last.EqualFont(current)) {
                        if (last == null) {
                            last = current;
                        }
                        else {
                            last.Text += current.Text;
                        }
                    }
                    else {
                        ret.Add(last);
                        last = current;
                    }
                }
                if (last != null) {
                    ret.Add(last);
                }
            }
            catch (Exception ex) {
                ApplicationLogManager.ProcessError(ex);
            }

            return ret;
        }

        /// <summary>
        /// Extracts the <seealso cref="FontRepresentation"/> of the given list of a flow document and returns them in a list.
        /// </summary>
        /// <param name="list">List to be extracted<see cref="List"/></param>
        /// <returns>
        /// List of <seealso cref="FontRepresentation"/>
        /// empty List on exception
        /// </returns>
        private static List<FontRepresentation> ProcessList(List list) {
            List<FontRepresentation> ret = new List<FontRepresentation>();
            try {
                foreach (var item in list.ListItems) {                          // iteriere durch alle listitems
                    foreach (var paragraph in item.Blocks) {                    // iteriere durch jeden paragraph
                        if (paragraph is Paragraph) {                           // wenn paragraph text enthält,
                            List<FontRepresentation> itemParagraphFont = ProcessParagraph(paragraph as Paragraph);

                            if (itemParagraphFont != null && itemParagraphFont.Count > 0) {
                                // list marker adden
                                itemParagraphFont.ForEach(p => { p.Listmarker = item.List.MarkerStyle; });
                                ret.AddRange(itemParagraphFont);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                ApplicationLogManager.ProcessError(ex);
            }

            return ret;
        }

        /// <summary>
        /// Compares the two given Flow Documents in the XAML format.
        /// The parameter is <seealso cref="string"/>
        /// Additional it also compares if the true type is Flow Document saved in XAML format (XML) 
        /// or instead a Plain String Object / Object.
        /// </summary>
        /// <param name="docXaml">Document as XAML<see cref="string"/></param>
        /// <param name="cacheXaml">Cache Document as XAML<see cref="string"/></param>
        /// <returns>
        /// Documents equals = True
        /// Documents not equals = False
        /// or False when an exception occured.
        /// </returns>
        public static bool CompareFlowDocuments(String docXaml, String cacheXaml) {

            try {
                #region [-- NULL/Empty Prüfen --]

                //Fall 1: beide sind leer/NULL -> fertig, gleich
                if (string.IsNullOrEmpty(docXaml) && string.IsNullOrEmpty(cacheXaml)) {
                    return true;
                }
                //Fall 2: doc ist leer aber cache nicht -> nicht gleich
                else if (string.IsNullOrEmpty(docXaml) && !string.IsNullOrEmpty(cacheXaml)) {
                    return false;
                }
                //Fall 3: doc ist nicht leer aber cache schon -> nicht gleich
                else if (!string.IsNullOrEmpty(docXaml) && string.IsNullOrEmpty(cacheXaml)) {
                    return false;
                }
                #endregion
                // Durchlauf nur von Fall 4: beide Strings sind nicht leer/NULL -> zu vergleichen

                #region [-- Flow Document erstellen und Text von beiden Docs auslesen --]
                // erstelle FlowDoucument aus docXml - mittels dieses Objekts kann im Folgenden der Inhalt ausgelesen werden (könnte sein, dass nicht aus xaml erstellbar, da nur String iÜbergeben wird)
                FlowDocument docFlow = FlowDocumentConverter.ExtractFlowDocumentFromXAML(docXaml, true);

                // erstelle FlowDoucument aus docCacheXml
                FlowDocument cacheFlow = FlowDocumentConverter.ExtractFlowDocumentFromXAML(cacheXaml, true);

                // hole beide FlowDocumente als reinen Text und vergleiche diese direkt
                string docText = FlowDocumentConverter.ExtractTextFromFlowDocumentXAML(docFlow, true);
                string cacheText = FlowDocumentConverter.ExtractTextFromFlowDocumentXAML(cacheFlow, true);

                bool hasLineBreaks = false;
                if (docText != null) {
                    hasLineBreaks = docText.EndsWith("\r\n\r\n");
                } 

                #endregion

                #region [-- Prüfung ob Objekt leer --]

                bool nonFlowDocument = false;
                //wenn docXml leer ist / nicht das gültige format hat ist, dann
                if (docFlow == null && !FlowDocumentConverter.IsFlowFormat(docXaml)) {
                    docText = docXaml;
                    nonFlowDocument = true;

                }
                if (cacheFlow == null && !FlowDocumentConverter.IsFlowFormat(cacheXaml)) {
                    cacheText = cacheXaml;
                    nonFlowDocument = true;
                }

                #endregion
                #region [-- Vergleich der Documents --]
                // vergleiche die Texte miteinander
                if (!docText.Equals(cacheText)) {
                    // wenn Dokument mit Zeilenumbruch endet, vergleiche alles bis zum Zeilenumbruch
                    if (hasLineBreaks) {

                        int stringLength = docText.LastIndexOf("\r\n\r\n") + 2;

                        if (!docText.Substring(0, stringLength).Equals(cacheText)) {
                            return false;
                        }
                    }
                    else {
                        return false;
                    }
                }
                //texte sind gleich aber kein Flowdocument (kein unterschied in den formats zu erwarten)
                else if (nonFlowDocument) {
                    return true;
                }

                if (docFlow == null || cacheXaml == null) {
                    return false;
                }

                //liste aus den einzelnen FontRepresentationen füllen
                List<FontRepresentation> formatInfoDoc = ExtractFormats(docFlow);
                List<FontRepresentation> formatInfoCache = ExtractFormats(cacheFlow);


                // ist die Größe der beiden Liste (vieleicht mit illegal characters bereinigt) ungleich -> ungleich
                if (formatInfoDoc.Count != formatInfoCache.Count) {
                    return false;
                }
                for (int i = 0; i < formatInfoDoc.Count; i++) {
                    // letztes Zeichen Zeilenumbruch entfernen, da dieser in Cache und Doc nicht erscheint

                    if (i == formatInfoDoc.Count - 1) {
                        docText = formatInfoDoc[i].Text.Trim(' ');
                        cacheText = formatInfoCache[i].Text.Trim(' ');

                        // Text muss gleich sein
                        if (!docText.Equals(cacheText)) {
                            return false;
                        }
                    }
                    else if (!formatInfoDoc[i].Text.Equals(formatInfoCache[i].Text)) {
                        return false;
                    }

                    // Font Representation muss gleich sein
                    if (!formatInfoDoc[i].EqualFont(formatInfoCache[i])) {
                        return false;
                    }
                }

                // Dokumente sind gleich
                return true;
                #endregion

            }
            catch (Exception ex) {
                ApplicationLogManager.ProcessError(ex);
            }

            return false;
        }
    }
}
