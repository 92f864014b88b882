namespace RenmeNia.Util.MVVM
{
    /// <summary>
    /// Base of observable view models
    /// </summary>
    public class ObservableObject : NotifyPropertyChanged
    {
    }
}
