/*
 * Error codes: None is 0, and the rest follow as 1 to 3.
 */
using RenmeNia.API.icw2meta;

namespace RenmeNia.Util
{
   public enum ExecuteExtensionCommandError
   {
      None = 0
      , NotFound
      , EmptyArg
      , UnexpectedArgSyntax
   }
}
