/*
 * Reformats XML text with indentation. It parses the string into an XmlDocument, writes it through
 * an indented XmlTextWriter into a UTF-16 memory stream, and reads the stream back as a string. On
 * any parse or write error, the message is shown and the input is returned unchanged.
 */
using SD = RenmeNia.Windows.StandardDialog;
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace RenmeNia.Controls.AvalonTextEditor.Helper.Folding
{
    public class XmlFoldingStrategy : ICSharpCode.AvalonEdit.Folding.XmlFoldingStrategy
    {
        /// <summary>
        /// Beautify Xml
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="indent"></param>
        /// <returns></returns>
        public string Beautify(string xml, string indent = "  ")
        {
            string newXml = "";
            MemoryStream msXML = new MemoryStream();
            XmlTextWriter xtw = new XmlTextWriter(msXML, Encoding.Unicode);
            XmlDocument xd = new XmlDocument();
            try
            {
                xd.LoadXml(xml);
                xtw.Formatting = Formatting.Indented;
                xd.WriteContentTo(xtw);
                xtw.Flush();
                msXML.Flush();
                // Rewinding is needed because writing leaves the position at the end, where
                // ReadToEnd would return nothing.
                msXML.Position = 0;

                StreamReader sr = new StreamReader(msXML);
                newXml = sr.ReadToEnd();

                xtw.Close();
            }
            catch (Exception ex)
            {
                SD.Msg.Error(ex.Message);
                newXml = xml;
            }
            msXML.Close();
            return newXml;
        }
    }
}
