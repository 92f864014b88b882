/*
 * Casts a value to ADClientAble with as, giving null when it does not implement it.
 */
using ICWClient = RenmeNia.API.icw2meta;

namespace SOLNONEX.Office.ApplicationController
{
  internal static class Converters
  {
    public static ICWClient.ADClientAble ToADClientAble<T>(T o)
    {
      return o as ICWClient.ADClientAble;
    }
  }
}
