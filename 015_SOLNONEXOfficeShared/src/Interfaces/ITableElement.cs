/*
 * Table element contract that keeps cells in a string-keyed dictionary, reachable by indexer,
 * GetCell or GetValue, alongside possible-value lists, display and namespace strings, UUID, model,
 * a free Tag object and a bitmap. It raises property change notifications, clones itself, and
 * UpdateFromSource takes data from another element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SOLNONEX.Office.Shared.Interfaces
{
    public interface ITableElement : INotifyPropertyChanged, ICloneable<ITableElement>
    {
        Dictionary<string, ITableCell> Cells { get; set; }
        string GetValue(string cellName);
        ITableCell GetCell(string identifier);
        bool CellExists(string identifier);
        List<string> GetPossibleValues(string cellName);
        string StrDisplayBitmap { get; set; }
        string StrDisplayType { get; set; }
        string StrInfoCreate { get; set; }
        string StrInfoModify { get; set; }
        string StrName { get; set; }
        string StrNameNamespace { get; set; }
        string StrQualifiedNamespace { get; set; }
        string UUID { get; set; }
        ITableCell this[string cellName] { get; set; }
        bool HasChanged { get; set; }
        IModel Model { get; set; }
        object Tag { get; set; }
        void UpdateFromSource(ITableElement element);
        /// <summary>
        /// Bitmap is fully qualified because the file has no System.Drawing using directive.
        /// </summary>
        System.Drawing.Bitmap Image { get; set; }
    }
}
