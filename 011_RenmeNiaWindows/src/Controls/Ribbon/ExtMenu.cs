/*
 * Provides a ribbon Menu whose items default to the large variant size and which can tell whether
 * it already holds an equivalent ExtMenuCommand.
 */
using System.Collections.Generic;
using RenmeNia.Util.Public;
using System.Windows;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

namespace RenmeNia.Windows.Controls.Ribbon
{
    public class ExtMenu : Menu
    {
        public ExtMenu()
        {
            ItemVariantSize = VariantSize.Large;
        }

        /// <summary>
        /// Two commands match when their labels are equal and both parameters are
        /// List&lt;string&gt; with equal first and second entries. Items that aren't
        /// ExtMenuCommand, or that have other parameter types, never match. Indices 0 and 1 are
        /// read, so each list needs at least two entries.
        /// </summary>
        public bool Contains(ExtMenuCommand cmd)
        {
            foreach(var _item in Items)
            {
                var item = _item as ExtMenuCommand;
                if (item != null
                    && item.Label == cmd.Label)
                {
                    var itemParam = item.CommandParameter as List<string>;
                    var cmdParam = cmd.CommandParameter as List<string>;
                    if (itemParam != null
                        && cmdParam != null
                        && itemParam[0] == cmdParam[0]
                        && itemParam[1] == cmdParam[1])
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
