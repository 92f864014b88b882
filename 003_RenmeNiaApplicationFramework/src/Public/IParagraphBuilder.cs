/*
 * Builds word-processing content with the Open XML SDK. It creates styled paragraphs, indexes,
 * cross references, embedded graphics and OLE links, and looks up style IDs by heading level or by
 * style name. The paragraph and parent arguments, and the graphic and OLE results, are typed as
 * object, so mismatched arguments are not caught at compile time. Only CreateParagraph returns a
 * concrete Paragraph.
 */
using RenmeNia.API.icw2elem;
using DocumentFormat.OpenXml.Wordprocessing;
using Style = DocumentFormat.OpenXml.Wordprocessing.Style;
using RenmeNia.Util.Public;
using RenmeNia.API.icw2meta;
using System.Xml.XPath;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.API.srv.excellence;
using RenmeNia.ApplicationFramework.Local;
using RenmeNia.ApplicationFramework.ContentManager;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface IParagraphBuilder
    {
        void CreateIndex(object paragraphObj, string heading);
        object InsertEmbeddedGraphic(object father, string fileName, bool rotate, bool hasHeading, bool hasCaption);
        void InsertCrossReference(object paragraphObj, string refId);
        string GetHeadingStyleID(int level, bool isNumbered);
        DocumentFormat.OpenXml.Wordprocessing.Paragraph CreateParagraph(string paragraphText, string styleId, bool isBold, bool isItalic);
        object InsertOLELink(object father, string fileName);
        string GetStyleIdByName(string styleName);
    }
}
