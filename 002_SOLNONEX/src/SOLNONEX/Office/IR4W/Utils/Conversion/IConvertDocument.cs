using System.Windows.Documents;
using Range = Microsoft.Office.Interop.Word.Range;

namespace SOLNONEX.Office.IR4W.Utils.Conversion
{
    /// <summary>
    /// Interface to define contract for symetrical mapping between FlowDocument and Word.Document
    /// </summary>
    public interface IConvertDocument
    {
        /// <summary>
        /// Convert a FlowDocument to one or more Word Document sections.
        /// </summary>
        /// <param name="session">The current session. This parameter is required to obtain the stereotype for each element and to obtain Body for element.</param>
        /// <param name="range">The range where the FlowDocument will be inserted.</param>
        /// <param name="flowDocument">The FlowDocument that will be converted.</param>
        void FlowDocumentToWordConversion(PlugInClone session, Range range, FlowDocument flowDocument);

        /// <summary>
        /// Convert a one or more Word Document sections to a FlowDocument.
        /// </summary>
        /// <param name="session">The current session. This parameter is required to obtain the stereotype for each element and to obtain Body for element.</param>
        /// <param name="range">The range from which the FlowDocument will be obtained.</param>
        /// <returns></returns>
        FlowDocument WordToFlowDocumentConversion(PlugInClone session, Range range);
    }
}
