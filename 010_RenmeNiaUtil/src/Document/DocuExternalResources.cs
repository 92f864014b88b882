/*
 * Declares parsing callbacks for WPF text elements and paragraphs, each with a caller data object,
 * plus an internal inline-collection callback that takes a ParsingCallback and its data.
 */
namespace RenmeNia.Util.Document
{
   /// <summary> Document/publishing </summary>
   public delegate void ParsingCallback( System.Windows.Documents.TextElement el, object data );
   public delegate void ParagraphParsingCallback( System.Windows.Documents.Paragraph para, object data );
   
   internal delegate void InlinesParsingCallback( System.Windows.Documents.InlineCollection col, ParsingCallback cb, object cbData, bool withContainer );
}
