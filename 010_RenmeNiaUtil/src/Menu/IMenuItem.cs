/*
 * Tree node contract: child items, an attached object, and a leaf flag.
 */
using System.Collections.Generic;

namespace RenmeNia.Util.Menu
{
    public interface IMenuItem
    {
        IList<IMenuItem> Children { get; }
        object Tag { get; }
        bool Isleaf { get; }
    }
}
