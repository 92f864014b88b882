/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
  class PreparserArg
  {
    public PreparserArg()
    {
    }
  }
}
