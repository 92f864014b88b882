/*
 * Adds a second property-change event alongside the standard INotifyPropertyChanged
 * PropertyChanged event.
 */
using System.ComponentModel;

namespace RenmeNia.Util.ViewModelHelper
{
    public interface IPersistentPropertyChanged : INotifyPropertyChanged
    {
        event PropertyChangedEventHandler PersistentPropertyChanged;
    }
}
