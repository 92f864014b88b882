/*
 * Keeps one FindSql IntelliSense argument object per model. The object is built by
 * ADFindAbleHelper.GetFindSqlIntelliSense on the first Get for that model and returned as is on
 * later calls, until Clear empties the whole cache.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
  public static class FSQLArgCache
  {
    static readonly Dictionary<Model, ARG_FindSqlIntelliSense> _data = new Dictionary<Model, ARG_FindSqlIntelliSense>();
    /// <summary>
    /// The count of one lets only one caller at a time run the check-and-add in Get, so two threads
    /// can't both build the same model and then make Dictionary.Add throw on the duplicate key.
    /// </summary>
    static System.Threading.Semaphore _sem = new System.Threading.Semaphore(1,1);
    internal static ARG_FindSqlIntelliSense Get(Model mdl)
    {
      _sem.WaitOne();
      try
      {
      if (!_data.ContainsKey(mdl))
      {
        var inOrStrExpr = ADFindAbleHelper.GetFindSqlIntelliSense(mdl, null, true, false, true, null);
        _data.Add(mdl, inOrStrExpr);
      }
      }
      finally
      {
        _sem.Release();
      }
      return _data[mdl];
    }
    public static void Clear()
    {
      _data.Clear();
    }
  }

     

}
