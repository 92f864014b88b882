namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// Content of a document window (ExtDocumentWindow); IElemWorkArea extends it for documents that
    /// show one model element.
    /// </summary>
    public interface IDocWorkArea : IWorkArea
    {
    }
}
