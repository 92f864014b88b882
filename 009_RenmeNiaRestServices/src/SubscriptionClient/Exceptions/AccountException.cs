/*
 * Serializable exception with a message and optional inner exception; only its own assembly can
 * construct it.
 */
using System;

namespace RenmeNia.RestServices.SubscriptionClient.Exceptions
{
  [Serializable]
  public class AccountException : Exception
  {
    internal AccountException(string message) : base(message)
    { }

    /// <summary>
    /// Wraps a lower-level failure, keeping it as InnerException.
    /// </summary>
    internal AccountException(string message, Exception innerException) : base(message, innerException)
    { }
  }
}
