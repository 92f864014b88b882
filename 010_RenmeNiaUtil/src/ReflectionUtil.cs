/*
 * Reads a non-public instance property of o by exact name, looking it up on type t; returns null
 * when o is null or no property matches.
 */
using System;

namespace RenmeNia.Util
{
  public static class ReflectionUtil
  {
    public static object GetNonPublicProperty (Type t, object o, string name)
    {
      if (o == null) return null;
      var props = t.GetProperties(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
      foreach (var prop in props)
        if (prop.Name == name)
          return prop.GetValue(o, null);
      return null;
    }
  }
}
