namespace RenmeNia.Core.Services.Dependency
{
    /// <summary>
    /// Signature for a factory method to create instances of a service
    /// </summary>
    /// <param name="context">the context in which to retrieve the service</param>
    /// <param name="receiver">Object that requests the service</param>
    /// <returns>new service instance</returns>
    public delegate object ServiceFactory(object context, object receiver);

    /// <summary>
    /// Raised for registration changes; IgnoreRegistrations runs a change without notifying
    /// subscribers.
    /// </summary>
    public delegate void ServiceRegistrationChanged(IDependencyService sender, ServiceRegistrationChangedData changedRegistration);

    /// <summary>
    /// Dependency container interface
    /// </summary>
    public interface IDependencyService
    {
        /// <summary>
        /// Subscribers receive the container and the changed registration.
        /// </summary>
        event ServiceRegistrationChanged RegistrationChanged;

        /// <summary>
        /// Checked if one or more Services haven been changed
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// After each change to the registration a <c>cntRegistrationChange</c> 
        /// is set to the new value > 1.
        /// </remarks>
        bool HasChanged { get; }

        /// <summary>
        /// Access functions to reset <c>cntRegistrationChange</c>
        /// </summary>
        void ResetHasChanged();

        /// <summary>
        /// Register a global singleton service
        /// </summary>
        /// <typeparam name="T">Service type</typeparam>
        /// <param name="service">Instance to be reused on each request</param>
        /// <param name="context">The service is only returned for this context</param>
        void RegisterSingleton<T>(T service, object context = null);

        /// <summary>
        /// Register a factory method to build a service
        /// </summary>
        /// <param name="factory">Method to create the service</param>
        /// <param name="context">The service is only returned for this context</param>
        /// <typeparam name="T">Service type</typeparam>
        void RegisterFactory<T>(ServiceFactory factory, object context = null);

        /// <summary>
        /// Retrieve a registered service
        /// </summary>
        /// <typeparam name="T">Service type</typeparam>
        /// <param name="context">The service will only be retrieved for this context. If the requested service is not registered for the given context try null.</param>
        /// <param name="receiver">Object that requests the service. This might be used by the instance factory or registered dependency resolver</param>
        /// <returns>Instance of the requested service if registered</returns>
        /// <exception cref="KeyNotFoundException">Thrown if the service has not been registered for the given context</exception>
        /// <exception cref="InvalidCastException">Thrown if received instance type cannot be cast into T</exception>
        /// <exception cref="MissingMethodException">Thrown if no empty constructor of the service type or factory method exists</exception>
        T GetDependency<T>(object context = null, object receiver = null);

        /// <summary>
        /// Checks if a receiver can be instanciated.
        /// </summary>
        /// <typeparam name="T">Service type</typeparam>
        /// <param name="context">The service will only be tested for this context if a new instance is to be created. If the requested service is not registered for the given context try null.</param>
        /// <param name="onlyFactory">Does the method only have to check a factory can be used to instanciate without creating one.</param>
        /// <returns>Is an instance can be retrieved with log being issued.</returns>
        bool ExistsDependency<T>(object context = null, bool onlyFactory = false, bool forceContext = false);

        /// <summary>
        /// sets a flag that any changes done to dependency service's container are not informing its subscribers.
        /// </summary>
        /// <param name="func">function to execute without subscriber notification</param>
        /// <returns></returns>
        void IgnoreRegistrations(System.Action func);
    }
}
