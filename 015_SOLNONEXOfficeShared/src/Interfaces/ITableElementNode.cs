/*
 * Tree node contract that wraps one ITableElement, with a settable Parent and a get-only
 * observable Sons collection, so children change through that collection, which raises change
 * notifications. Each node holds its current and last repository sync status, a pending sync
 * action, flags for server updates, display and server deletion, its stereotype, a read-only
 * requirement status and a ValueUpdated event.
 */
using SOLNONEX.Office.Shared.EventArgs;
using SOLNONEX.Office.Shared.Enums;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SOLNONEX.Office.Shared.Interfaces
{
    public interface ITableElementNode : INotifyPropertyChanged, ICloneable<ITableElementNode>
    {
        ObservableCollection<ITableElementNode> Sons { get; }
        ITableElementNode Parent { get; set; }
        ITableElement Element { get; set; }
        bool IsDisplayed { get; set; }
        SyncronizationStatus Status { get; set; }
        SyncronizationStatus LastRepositoryStatus { get; set; }
        SyncronizationAction SyncrAction { get; set; }
        bool UpdateFromServer { get; set; }
        bool IsElementSupported { get; }
        event EventHandler<ValueUpdatedEventArgs> ValueUpdated;
        IStereotype ElementStereotype { get; set; }
        RequirementStatus ReqStatus { get; }
        bool DeletedFromServer { get; set; }
    }
}
