using System.Windows.Documents;
using Excel = Microsoft.Office.Interop.Excel;

namespace SOLNONEX.Office.IR4E.Utils.FlowConversion
{
    /// <summary>
    /// Conversion between a flow document and an Excel range.
    /// </summary>
    internal interface IConvertDocument
    {
        /// <summary>
        /// Writes a flow document into an Excel range.
        /// </summary>
        /// <param name="range">Excel range.</param>
        /// <param name="flowDocument">Flow document to convert.</param>
        /// <param name="wrapText">Whether the text is wrapped.</param>
        void FlowDocumentToWordConversion(Excel.Range range, FlowDocument flowDocument, bool wrapText = false);

        /// <summary>
        /// Reads an Excel range into a flow document.
        /// </summary>
        /// <param name="range">Excel range.</param>
        /// <param name="resultOfConversion">The resulting flow document.</param>
        /// <returns>True if the conversion succeeded.</returns>
        bool WordToFlowDocumentConversion(Excel.Range range, out FlowDocument resultOfConversion);
    }
}
