/*
 * Three-valued flag, with None as the zero default, set against DocumentSide and ServerSide.
 */
namespace SOLNONEX.Office.Shared.Classes
{
    public enum MissingCell
    {
        None,
        DocumentSide,
        ServerSide
    }
}
