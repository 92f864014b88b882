namespace RenmeNia.Util.MVVM.MediatorLib
{
    /// <summary>
    /// Mediator shared by mediatable view models
    /// </summary>
    public class Mediator
    {
    }
}
