using System.Collections.ObjectModel;

namespace RenmeNia.Util.Collections
{
    /// <summary>
    /// Observable collection used as a node list of the trees.
    /// </summary>
    public class ObservableCollectionAdv<T> : ObservableCollection<T>
    {
    }
}
