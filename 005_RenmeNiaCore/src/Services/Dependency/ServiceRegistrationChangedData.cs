using System;

namespace RenmeNia.Core.Services.Dependency
{
  /// <summary>
  /// Event payload naming which type's registration was replaced.
  /// </summary>
  public class ServiceRegistrationChangedData
  {
    public ServiceRegistrationChangedData(Type changedRegistration)
    {
      ChangedRegistration = changedRegistration;
    }

    /// <summary>
    /// Der Type, der geändert hat.<br/>
    /// Dies bezieht sich auf den ersten generischen Typparameter.
    /// </summary>
    public Type ChangedRegistration { get; }
  }
}
