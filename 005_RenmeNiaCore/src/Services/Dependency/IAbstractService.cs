namespace RenmeNia.Core.Services.Dependency
{
    /// <summary>
    /// Kennzeichnet einen Dienst, der im <see cref="IDependencyService"/> registriert wird.
    /// </summary>
    public interface IAbstractService
    {
    }
}
