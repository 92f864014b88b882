using RenmeNia.Nls;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

namespace RenmeNia.Dialog.Public.FindAdvanced.Util {
    /// <summary>
    /// Hilfsmethoden für intellisense-Argumente (Elements, Properties, AppendixProperties, Metaproperties)
    /// </summary>
    internal static class ArgExtensions {
        /// <summary>
        /// Namensvergleich von FSQL-Parser 'element/metaclass/stereotype/profile' mit Intellisense-Argumenten.
        /// </summary>
        internal static bool IsName3(this ARG_XFindSqlIntelliSenseElement el, string name) {
            // Matches when the name equals either the API name or the model name.
            return name == el.NameApi || name == el.NameModel;
        }

        /// <summary>
        /// Name für Intellisense aufbereiten 
        /// (Backslashes vor "/>"" und ">" in "«..»" werden escaped)
        /// </summary>
        /// <param name="el"></param>
        /// <param name="escChar1">1. escape char im Name (normal ">")</param>
        /// <param name="escChar2">2. escape char im Name (normal "«»")</param>
        /// <returns>escaped name</returns>
        internal static string GetName(this ARG_XFindSqlIntelliSenseElement el, string escChar1 = null, string escChar2 = null) {
            string s = el.NameModel;
            // Backslashes are doubled first so the escapes added next are not escaped again; a
            // name a>b with escChar1 ">" becomes a\>b.
            s = s.Replace("\\", @"\\");
            if (escChar1 != null) s = s.Replace(escChar1, @"\" + escChar1);
            if (escChar2 != null) s = s.Replace(escChar2, @"\" + escChar2);
            return s;
        }

        /// <summary>
        /// Vergleich für MetaProperties, Properties, AppendixProperties
        /// </summary>
        internal static bool IsSame(this ARG_XFindSqlIntelliSenseProperty p1,ARG_XFindSqlIntelliSenseProperty p2) {
            // Values of different types never match; matching types other than meta or profile
            // property also return false.
            if (p1.GetType() != p2.GetType()) return false;

            ARG_XFindSqlIntelliSenseMetaProperty ms1 = p1 as ARG_XFindSqlIntelliSenseMetaProperty; // special icon
            if (ms1 != null) return ms1.Vattr == ((ARG_XFindSqlIntelliSenseMetaProperty)p2).Vattr;

            ARG_XFindSqlIntelliSenseProfileProperty ms2 = p1 as ARG_XFindSqlIntelliSenseProfileProperty;
            if (ms2 != null) return ms2.Item.Equals(((ARG_XFindSqlIntelliSenseProfileProperty)p2).Item);
            return false;
        }

        /// <summary>
        /// Icon für intellisense-Argumente (Elements, Properties, AppendixProperties, Metaproperties)
        /// </summary>
        internal static string GetBmpName(this ARG_XFindSqlIntelliSenseElement el) {
            // Profile properties take their icon from the item type; an item of another type falls
            // through to the checks below.
            ARG_XFindSqlIntelliSenseProfileProperty qp = el as ARG_XFindSqlIntelliSenseProfileProperty;
            if (qp != null) {
                MM2TypedElement item = qp.Item;
                if (item is MMLabel) return "cmnu_label";
                if (item is MMText) return "cmnu_text";
                if (item is MMStereotypeProperty) return "ewsd_operation";
                if (item is MMStereotypeTSOption) return "cknf_tsostring";
            }

            if (el is ARG_XFindSqlIntelliSenseMetaProperty) return "ewsd_operation"; // special icon: Operation, Strukturen aus Metaproperties.zip
            if (el is ARG_XFindSqlIntelliSenseView) return "obhv_async1";
            // Null makes the caller use its default icon.
            return null;
        }
    }
}
