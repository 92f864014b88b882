namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    /// <summary>
    /// Request body that binds a machine to a user's login; the service hands the value back as
    /// <see cref="AccountHost.host"/>.
    /// </summary>
    public class HostId<T>
    {
        public T host { get; }

        public HostId(T host)
        {
            this.host = host;
        }
    }
}
