/*
 * Declares a parameterless callback delegate with no return value.
 */
using System.Security.Cryptography.X509Certificates;

namespace RenmeNia.Util
{
   public delegate void CallbackAction();
}
