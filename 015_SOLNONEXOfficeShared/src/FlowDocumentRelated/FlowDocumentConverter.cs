using SOLNONEX.Office.Shared.ApplicationLog;
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml;

namespace SOLNONEX.Office.Shared.FlowDocumentRelated {
    public static class FlowDocumentConverter {

        /// <summary>
        /// Converts a given string into a Flow Document, if the string is a valid Flow Document.
        /// Use parameter <i>useRichTextBoxConverter</i> to convert String to RichTextBox and return attribute Document 
        /// from RichTextBox. (Need of equal modifications like RichTextBox makes)
        /// </summary>
        public static FlowDocument ExtractFlowDocumentFromXAML(string xaml, bool useRichTextBox) {

            if (string.IsNullOrEmpty(xaml) || !IsFlowFormat(xaml)) {
                return null;
            }

            try {
                // lade Text in Reader und luade Objekt aus Reader in FlowDocument
                var flowdoc = XamlReader.Load(XmlReader.Create(new StringReader(xaml))) as FlowDocument;

                if (useRichTextBox) {
                    var newFlowDoc = new RichTextBox(flowdoc);
                    return newFlowDoc.Document;
                }
                else {
                    return flowdoc;
                }
            }
            catch (Exception ex) {
               ApplicationLogManager.ProcessError(ex);
            }
            
            return null;
        }

        /// <summary>
        /// Extracts the plain text from the given argument <see cref="string"/>.
        /// If the given object is indeed no valid Flow Document, the object will
        /// be just returned.
        /// </summary>
        /// <param name="xaml">xaml as string that might be a FlowDocument in XAML format</param>
        /// <param name="executeTrim">Passed on, not evaluated</param>
        /// <returns>
        /// Null value if the <i>string</i> is null or empty,
        /// the given string if the text could not be extracted
        /// or extracted Plaintext as String
        /// </returns>
        public static string ExtractTextFromFlowDocumentXAML(string xaml, bool executeTrim) {
            //// wenn Strings leer sind, gebe - falls nötig - String zurück
            if (string.IsNullOrEmpty(xaml)) {
                return null;
            }

            if (!IsFlowFormat(xaml)) {
                return xaml;
            }

            try {
                var stringText = ExtractTextFromFlowDocumentXAML(
                                    XamlReader.Load(XmlReader.Create(new StringReader(xaml))) as FlowDocument, executeTrim);

                if (stringText != null) {
                    return stringText;
                }
            }
            catch (Exception ex) {
                ApplicationLogManager.ProcessError(ex);
            }

            return xaml;
        }



        /// <summary>
        /// Extracts the plain text from the given argument <see cref="FlowDocument"/>.
        /// </summary>
        /// <param name="document">Flow Document to be extracted</param>
        /// <param name="executeTrim">Not evaluated</param>
        /// <returns>
        /// Null value on any exception
        /// or extracted Plaintext as String
        /// </returns>
        public static string ExtractTextFromFlowDocumentXAML(FlowDocument document, bool executeTrim) {
            if (document == null) {
                return null;
            }

            try {
                var mflowText = new TextRange(document.ContentStart, document.ContentEnd);

                var stringText = mflowText.Text.Clone() as string;

                return stringText;
            }
            catch (Exception ex) {
                ApplicationLogManager.ProcessError(ex);
            }

            return null;
        }

        /// <summary>
        /// Extracts the XAML format from the given argument <see cref="FlowDocument"/>.
        /// </summary>
        /// <param name="document">Flow Document to be extracted<see cref="FlowDocument"/></param>
        /// <param name="removeExtraLine">Removes the empty paragraphs at the end.</param>
        /// <returns>
        /// The flow document in XAML format
        /// <i>null</i> when the parameter is missing value or the document could not be saved
        /// </returns>
        public static string ExtractXAMLFromFlowDocument(FlowDocument document, bool removeExtraLine) {
            if (document == null) {
                return null;
            }

            string flowxaml = null;
            try {
                flowxaml = XamlWriter.Save(document);

                flowxaml = AddSpacePreservation(flowxaml);

                string orginalValue1 = "<Paragraph /></FlowDocument>";
                string orginalValue2 = "<Paragraph/></FlowDocument>";
                string formattedValue = "</FlowDocument>";
                
                if (removeExtraLine) {
                    //entferne letzten paragraphen wenn leer
                    while (!string.IsNullOrEmpty(flowxaml) && (flowxaml.EndsWith(orginalValue1) || flowxaml.EndsWith(orginalValue2))) {
                        flowxaml = flowxaml.Replace((flowxaml.EndsWith(orginalValue1) ? orginalValue1 : orginalValue2), formattedValue);
                    }
                }

                return flowxaml;
            }
            catch (Exception ex) {
                ApplicationLogManager.ProcessError(ex);
            }
            return flowxaml;

        }

        public static bool IsFlowFormat(string value) {
            return !string.IsNullOrEmpty(value) && value.StartsWith("<FlowDocument") && value.EndsWith("</FlowDocument>");
        }

        /// <summary>
        /// Adds xml:space="preserve" to every Span Tag which does not have such.
        /// </summary>
        /// <param name="flowDocument">A given Flow Document in XAML format<see cref="string"/></param>
        /// <returns>the Flow Document with xml:space="preserve" in every Span Tag.</returns>
        private static string AddSpacePreservation(string flowDocument) {
            string tempString = flowDocument;
            for (int i = 0; i < flowDocument.Length;) {

                int indexStart = -1;
                int indexEnd = -1;
                //ersten Span Tag extrahieren
                if (tempString.Contains("<Span ")) {
                    indexStart = tempString.IndexOf("<Span ");
                }
                else {
                    break;
                }
                if (tempString.Substring(indexStart).Contains(">")) {
                    indexEnd = tempString.Substring(indexStart).IndexOf(">") + indexStart;
                }
                else {
                    break;
                }
                string spanTag = tempString.Substring(indexStart, (indexEnd - indexStart + 1));

                //Erweitere den Span Tag wenn nicht vorhanden
                if (!spanTag.Contains("xml:space=\"preserve\"")) {
                    spanTag = spanTag.Replace("<Span ", "<Span xml:space=\"preserve\" ");
                    flowDocument = flowDocument.Substring(0, i + indexStart) + spanTag + flowDocument.Substring(i + indexEnd + 1);

                    // wenn ein Span Tag erweitert wurde, so muss der Index erweitert werden
                    indexEnd += "xml:space=\"preserve\" ".Length;
                }
                i = i + indexEnd + 1;
                tempString = flowDocument.Substring(i);
            }

            return flowDocument;
        }
    }
}
