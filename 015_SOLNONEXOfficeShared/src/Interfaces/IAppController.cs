/*
 * Controller contract over table elements and nodes: combining document and XML sync states,
 * checking against the cache, inserting, deleting, reordering and synchronizing nodes, and listing
 * templates as string pairs. Insert takes a parent node, a template string and a child index, and
 * returns the new node.
 */
using SOLNONEX.Office.Shared.Enums;
using System.Collections.Generic;

namespace SOLNONEX.Office.Shared.Interfaces
{
    public interface IAppController
    {
        SyncronizationStatus GetCombinedSyncStatus(SyncronizationStatus statusInDoc, SyncronizationStatus statusInXML);
        bool? IsSyncronizedWithCache(ITableElement element);
        Dictionary<string, ITableElement> GetSecondLayer(IModel model);
        ITableElementNode Insert(ITableElementNode parentElement, string creationTemplateTouse, int indexInSons);
        void Delete(ITableElement elementToDelete);
        void SetChildsOrder(ITableElementNode parentOfChild);
        /// <summary>
        /// localOnly defaults to false, and C# compiles that default into each call site, so
        /// changing it takes effect only once the callers are rebuilt.
        /// </summary>
        void Syncronize(ITableElementNode element, bool localOnly = false);
        List<KeyValuePair<string, string>> GetTemplates(ITableElement elementOfParent);
    }
}
