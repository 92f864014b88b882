/*
 * Element document work area that adds an identifier, an ELElement, a title and DocumentInfo.
 * IMessageHandable also arrives through IWorkArea, so one MessageHandler satisfies both.
 */
using System.Windows;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv.excellence;
using RenmeNia.ApplicationFramework.Find;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface IElemWorkArea : IDocWorkArea, IWorkArea, IMessageHandable
    {
        string DocumentIdentifier { get; }
        ELElement Element { get; }
        string Title { get; }
        DocumentInfo Info { get; }
    }
}
