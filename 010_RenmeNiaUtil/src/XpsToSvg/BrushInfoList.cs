/*
 * A list of BrushInfo with linear lookups by Key; each returns the first match, so later
 * duplicates are never found, and a miss gives false, -1 or null.
 */
using System.Collections.Generic;

namespace RenmeNia.Util.XpsToSvg
{
  internal class BrushInfoList : List<BrushInfo>
  {
    internal bool Contains(string key)
    {
      foreach (BrushInfo b in this)
        if (b.Key == key)
          return true;
      return false;
    }

    internal int IndexOf(string key)
    {
      foreach (BrushInfo b in this)
        if (b.Key == key)
          return base.IndexOf(b);
      return -1;
    }

    internal BrushInfo GetInfo(string key)
    {
      foreach (BrushInfo b in this)
        if (b.Key == key)
          return b;
      return null;
    }
  }
}
