using System;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;

namespace RenmeNia.ApplicationFramework.Find
{
    /// <summary>
    /// Element categories a search by name can be limited to (stored by name in a saved query's
    /// Category attribute).
    /// </summary>
    public enum CommonTypeFilters
    {
        All,
    }

    /// <summary>
    /// The element types of each <see cref="CommonTypeFilters"/> category.
    /// </summary>
    public class CommonTypeFilterManager
    {
        public static CommonTypeFilterManager Instance { get; } = new CommonTypeFilterManager();

        public List<Type> GetTypeList(CommonTypeFilters filter)
        {
            return new List<Type> { typeof(ELElement) };
        }
    }
}
