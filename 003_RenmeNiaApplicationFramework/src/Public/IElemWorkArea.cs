using System.Windows;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv.excellence;
using RenmeNia.API.srv.file;
using RenmeNia.API.srv.res;
using RenmeNia.ApplicationFramework.Documentation;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.ApplicationFramework.Public.BrowsingControl;
using RenmeNia.Util.Debugger;
using RenmeNia.Util.LegalTopics;

namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// IMessageHandable already comes in through IWorkArea, so listing it again adds no members.
    /// </summary>
    public interface IElemWorkArea : IDocWorkArea, IWorkArea, IMessageHandable
    {
        string DocumentIdentifier { get; }
        ELElement Element { get; }
        string Title { get; }
        DocumentInfo Info { get; }
    }
}
